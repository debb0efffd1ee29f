/*
 * Plays tracks from a fixed set of clip slots on one AudioSource, shows the current clip's name on
 * a label, and maps three knobs onto EffectRack delay, reverb and pitch. insert is the single
 * place that picks a slot. next_track, prev_track and the end-of-clip check in Update call it with
 * number plus or minus one. Start must run first because it fetches the AudioSource, EffectRack
 * and play button.
 */
using UnityEngine;

public class audio_storage : MonoBehaviour {
	public GameObject track_label;
	public int number;
	public AudioClip[] samples = new AudioClip[5];
	public AudioSource audio; 
	GameObject play_btn;
	EffectRack ER;
	public GameObject knob1, knob2, knob3;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		ER = GetComponent<EffectRack> ();
		play_btn = transform.GetChild (3).GetChild (0).gameObject;
		number = 0;
		insert (number);
	}
	public void play ()
	{
		if (audio.isPlaying) audio.Pause ();
		else audio.Play ();
	}
	public void stop ()
	{
		audio.Stop ();
		play_btn.GetComponent<btn_core_ngui> ().btnoff ();
	}
	public void next_track ()
	{
		if (audio.isPlaying) 
		{
			// Play is called again so that a track that was playing continues with the new clip.
			insert (number + 1);
			audio.Play ();
		}
		else insert (number + 1);
	}

	public void prev_track ()
	{
		if (audio.isPlaying) 
		{
			insert (number - 1);
			audio.Play ();
		}
		else insert (number - 1);
	}

	public void loop ()
	{
		if (audio.loop) audio.loop = false;
		else audio.loop = true;
	}
	
	public void insert (int i) 
	{
		// Stepping past the last slot wraps to slot 0.
		if (i > samples.Length - 1) i = 0;
		if (i < 0) 
		{
		// With 5 slots, index -1 becomes 4, or 3 if slot 4 is empty.
		if (samples [samples.Length - 1] != null) i = samples.Length - 1;
		else i = samples.Length - 2;
		}
		if (samples [i] != null) //Проверка наличия сохраненного трека в слоте
		{
			audio.clip = samples [i]; 
			// Remove drops the first five characters, so clip names need at least five.
			track_label.GetComponent<UILabel>().text = samples [i].name.Remove(0,5); 
			number = i;
		} 
		else insert (i + 1);
	}   
	
	
	public void ChangeDelay () 
	{if (ER!=null)
		{
		ER.del_decay = knob1.GetComponent<UIKnob>().norm_val;
		if (ER.del_decay>0) 
			{
				// Any decay above zero switches the delay on at fixed settings, and zero turns it
				// off.
				ER.del_delay = 1;
				ER.del_mix = 0.5f;
			}
			else 
			{
				ER.del_delay = 0;
				ER.del_mix = 0;
			}
		}
	}

	public void ChangeReverb () 
	{
		if (ER!=null)
		{
		ER.rev_mix = knob2.GetComponent<UIKnob>().norm_val;
		if (ER.rev_mix>0) ER.rev_decay = 0.3f;
		else ER.rev_decay = 0;
		}
	}


	public void ChangePitch () 
	{
		// A knob value of 0.5 gives normal pitch 1.0.
		audio.pitch = 0.5f  + knob3.GetComponent<UIKnob>().norm_val;
	}




	// Update is called once per frame
	void Update () {
		// The 0.1 second margin moves on to the next slot shortly before the clip's end.
		if (audio.loop ==false && audio.isPlaying && audio.clip.length < audio.time + 0.1f)  //Автозапуск следующей дорожки при окончании играющей
		{
			audio.Stop ();
			insert (number + 1);
			audio.Play();
		}
	}
}
