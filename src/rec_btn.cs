/*
 * Records and plays back one clip held in this object's AudioSource. It keeps its own toggle
 * sprite and the main play button's sprite in step with that. start_rec toggles recording through
 * AudioListenerRecorder. play_rec stops any running recording before it pauses or plays the clip.
 */
using UnityEngine;

public class rec_btn : MonoBehaviour {
	public GameObject recorder;
	AudioSource record;
	GameObject play_btn;
	GameObject stop_btn;
	public GameObject block;
	// Use this for initialization
	void Start () {
		record = gameObject.GetComponent<AudioSource> ();
		play_btn = GameObject.Find("play_btn_main");
		stop_btn = GameObject.Find("stop_btn_main");
	}
	
	void OnClick () {
	
	}
	public void play_rec ()
	{
		if (gameObject.GetComponent<btn_core_ngui>().isOn)
		{
			stop_rec();
		}
		// When there is no clip, the play button is reset and the message panel shows an
		// empty-record notice.
		if (record.isPlaying) 
			{record.Pause ();
			play_btn.GetComponent<btn_core_ngui> ().btnoff ();
			}
		else if (record.clip!=null) gameObject.GetComponent<AudioSource>().Play();
		else 
		{
			play_btn.GetComponent<btn_core_ngui> ().btnoff ();
			GameObject.Find("pathPanel").GetComponent<UISprite>().depth =20;
			GameObject.Find("Path").GetComponent<UILabel>().depth =21;
			block.SetActive(true);
			GameObject.Find("Path").GetComponent<UILabel>().text = "Record is empty.";
		}
	}
	public void  start_rec ()
	{
		if (gameObject.GetComponent<btn_core_ngui>().isOn)
		{
			stop_rec();
		}
		else
		{
			gameObject.GetComponent<btn_core_ngui>().btnon ();
			recorder.GetComponent<AudioListenerRecorder>().StartRecording();
		}
	}
	public void stop_rec ()
	{
		recorder.GetComponent<AudioListenerRecorder> ().StopRecording ();
		gameObject.GetComponent<btn_core_ngui>().btnoff ();
		record.Stop ();
		play_btn.GetComponent<btn_core_ngui> ().btnoff ();
	}

	void Update () {
		// Returns the play button to its normal sprite once the clip finishes or stops.
		if (play_btn.GetComponent<btn_core_ngui> ().isOn && !record.isPlaying)
						play_btn.GetComponent<btn_core_ngui> ().btnoff ();
	}
}
