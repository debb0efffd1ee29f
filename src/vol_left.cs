using UnityEngine;

//Считывание и изменение громкости трека 1 (левая вертушка)
public class vol_left : MonoBehaviour {
	public AudioSource audio_out;
	// Use this for initialization
	void Start () {
		audio_out = gameObject.GetComponent<AudioSource>();
	}
	void Update () {
	
		}
	public void ChangeVolume ()
		{
		
		// Crossfade: a slider value of 0 gives 2, 0.5 gives 1, and 1 gives 0. Together with
		// vol_right, the two volumes always sum to 2.
		audio_out.volume = 2 - UIProgressBar.current.value*2;//Громкость Трека 1 в диапазоне от 0 до 2.
		}
}
