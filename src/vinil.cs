using UnityEngine;
//Скрипт вращательных регуляторов-кнопок
public class vinil : MonoBehaviour {
	public AudioClip[] samples;
	public int number;
	AudioSource audio, tracker;    //Обращения к источнику звука регултора-кнопки и истоиники звука
	public GameObject mytracker;
	UIKnob myknob;
	public float rotate_speed; // Скорость вращения
	bool rotate;
	// Use this for initialization
	void Start () {
		rotate = true;
		audio = GetComponent<AudioSource>();       // Обращение к трекам и истончикам звука
		number = 0;
		tracker = mytracker.GetComponent<AudioSource>();
		myknob = gameObject.GetComponent<UIKnob> ();
	}
	
	public void play () 
		{

		}

	void OnPress (bool isDown) //Функция вызывается при нажатии на спрайт регулятора-кнопки и при отпускании
		{
			if (isDown) 
			{
				// Holding the knob stops its automatic spin until it is released.
				rotate = false;  
				// Random.Range with ints excludes the upper bound, so any index from 0 to Length-1
				// can come up. samples must not be empty.
				number =  Random.Range (0,samples.Length);  //Воспроизведение случайного звучка из набора звуков для соответствующего регулятора-кнопки
					audio.clip = samples[number];
					audio.Play ();
			}
			else 
				{
				audio.Stop (); //Остановка воспроизведения
				rotate = true;
				}
		}

	void Update (){
		// Turns by rotate_speed every frame, so the spin speed depends on the frame rate.
		if (rotate &&  tracker.isPlaying) myknob.value+=rotate_speed; //Вращение регуляторов-кнопок, если один из треков воспроизводится 
		}
}
