using UnityEngine;

public class MicrophoneRecord : MonoBehaviour {

	public int MAX_REC_TIME = 120;
	private AudioClip clip;		
	public bool recording;
	public GameObject trak1,trak2,rec_butt1,rec_butt2;
	
	private bool micIn;
	private string deviceName;	
	private float recordingTime;
	
	public bool Init() {	
		micIn = false;
		recording = false;
		if(Microphone.devices.Length!=0)
			{
				micIn = true;
				deviceName = Microphone.devices[0];
				Debug.Log(deviceName);
			
			}
		 else {
				micIn = false;
				Debug.Log("Microphone not Connected");
			}			
		return micIn;
	}

	// Use this for initialization
	void Start () {
			recording = false;
	}
	
	// Update is called once per frame
	void Update () {
	if (recording) {
			recordingTime += Time.deltaTime;
		}
	}	

	// Method to chop the recorded data to appropriate length.
	void TrimClip() {	
			// Samples per second times seconds recorded. For example, a 120 s buffer at 44100 Hz
			// holds 5,292,000 samples, which is 44100 per second. A 3 s take then keeps 132,300
			// samples, and a take longer than the buffer keeps all of the buffer.
			int sampleSize = Mathf.Min((int)(clip.samples / clip.length * recordingTime), clip.samples);
            float[] data = new float[sampleSize];      
            clip.GetData(data, 0);      
            clip = AudioClip.Create("trackRecordedSound", data.Length, 1, 44100, false, false);      
            clip.SetData(data, 0); 
			SaveClip ();
	}
		
	// Method to make sure the correct clip is recorded to the recording_controller
	void SaveClip() {	
			Debug.Log("1 "+rec_butt1.GetComponent<mic_rec>().trai+"2"+rec_butt2.GetComponent<mic_rec>().trai);
			// Every button whose flag is set gets the same clip. Its flag is then cleared so the
			// next take doesn't overwrite that track too.
			if(rec_butt1.GetComponent<mic_rec>().trai)
				{
				// Replaces the last slot of the track's sample array.
				trak1.GetComponent<audio_storage>().samples[trak1.GetComponent<audio_storage>().samples.Length-1]=clip;
				rec_butt1.GetComponent<btn_core_ngui>().btnoff();
				rec_butt1.GetComponent<mic_rec>().trai = false;
				}
			if(rec_butt2.GetComponent<mic_rec>().trai)
				{
				trak2.GetComponent<audio_storage>().samples[trak2.GetComponent<audio_storage>().samples.Length-1]=clip;
				rec_butt2.GetComponent<btn_core_ngui>().btnoff();
				rec_butt2.GetComponent<mic_rec>().trai = false;
				}		
	}

	// Method to start the recording process.
	public void StartRecording() {
			recording = true;
			// The clip does not loop, so the recording stops filling after MAX_REC_TIME seconds.
			clip = Microphone.Start(deviceName, false, MAX_REC_TIME, 44100);			
			recordingTime = 0;
	}

		// Method to stop the recording process.
	public void StopRecording() {
		// This guard means a stop without a matching start never trims a stale or null clip.
		if (recording) {
			recording = false;
			Microphone.End(deviceName);	
			TrimClip ();
		}
	}
}
