using UnityEngine;

public class mic_rec : MonoBehaviour {
	public GameObject recorder;
	btn_core_ngui core;
	MicrophoneRecord mic;
	public bool trai;
	// Use this for initialization
	void Start () {
		trai = false;
		core = GetComponent<btn_core_ngui> ();
		mic = recorder.GetComponent<MicrophoneRecord> ();
	}
	void OnClick ()
	{
		// Starts recording when the button state reads on and stops it otherwise. trai records
		// that a stop happened.
		if (core.isOn)  mic.StartRecording ();  //Вызов метода из микрофон-рекордера
		else 
			{
			trai = true;
			mic.StopRecording (); //Отключение записи с микрофона
			}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
