using UnityEngine;
//Скрипт смены текстуры в случае, если трек_1 или трек_2 проигрывают звук. Это простая анимация освещения у стикмена.
public class moveit : MonoBehaviour {

	public string next, next1, result, temp; 
	public float time1, change_time;
	public UISprite sprite;
	int frame; //Хранение индекса текущей текстуры
	AudioSource track1, track2;
	// Use this for initialization
	void Start () {
		track1 = GameObject.Find("tracker1").GetComponent<AudioSource> (); //Инициализация трека_1
		track2 = GameObject.Find("tracker2").GetComponent<AudioSource> (); //Инициализация трека_2
		sprite = gameObject.GetComponent<UISprite> (); //Инициализация спрайта
		next = sprite.spriteName; // Начальная текстура
		// Keeps the first ten characters of the sprite name as the base, so the name needs at
		// least ten characters. Frames are named "<base> <frame>".
		next = next.Remove (10); //Отрезание индекса текущей текстуры
		frame = 4; //Индекс первой текстуры в наборе текстур
	}
	
	// Update is called once per frame
	void Update () {
		// The animation advances only while either track plays. When both stop, the last frame
		// stays.
		if (track1.isPlaying | track2.isPlaying) //Если трек_1 || трек_2 играет
			{
			time1 = time1 - Time.deltaTime;  //Изменять текстуру с задержкой
				if (time1 < 0)   //Задержка истекла
					{
						time1 = change_time; //Задержка между срабатыванием
						frame ++ ; //Индекса на один вверх
						// frame is incremented before use, so the first frame shown is 5. After 28 it
						// shows 4, then continues from 5.
						if (frame > 28) frame = 4;  //Если индекс достиг конца набора текстур, вернуться к первому индексу
							temp = frame.ToString (); 
						result = next + " " + temp; //Конкатенация построенного имени
						sprite.spriteName = result; //Установка текстуры
					}
			}
		
	}
}
