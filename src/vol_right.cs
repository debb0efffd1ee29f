using UnityEngine;

//Считывание и изменение громкости трека 2 (правая всторонняя)
public class vol_right : MonoBehaviour {
	public AudioSource audio_out;
	// Use this for initialization
	void Start () {
		audio_out = gameObject.GetComponent<AudioSource>();
	}
	void Update () {
	
		}
	public void ChangeVolume ()
		{
		// A slider value of 0.25 gives 0.5 here and 1.5 on the left track, so the two always sum
		// to 2.
		audio_out.volume = UIProgressBar.current.value*2; //Громкость Трека 2 в диапазоне от 0 до 2.
		}
}
