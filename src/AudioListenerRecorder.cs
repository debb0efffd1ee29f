using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps what the AudioListener on this object hears while recording. StopRecording puts the take,
/// a 44100 Hz clip, on the AudioSource of rec_btn.
/// </summary>
public class AudioListenerRecorder : MonoBehaviour {
	public GameObject rec_btn;
	public bool recording;
	List<float> take = new List<float> ();
	int channels = 1;

	public void StartRecording ()
	{
		lock (take)
		{
			take.Clear ();
			recording = true;
		}
	}

	// A stop without a start keeps the last take.
	public void StopRecording ()
	{
		if (!recording) return;
		AudioClip clip;
		lock (take)
		{
			recording = false;
			clip = AudioClip.Create ("record", take.Count / channels, channels, 44100, false, false);
			clip.SetData (take.ToArray (), 0);
		}
		rec_btn.GetComponent<AudioSource> ().clip = clip;
	}

	// Runs on the audio thread with each block the listener hears.
	void OnAudioFilterRead (float[] data, int channels)
	{
		lock (take)
		{
			if (!recording) return;
			this.channels = channels;
			take.AddRange (data);
		}
	}
}
