using UnityEngine;
//Скрипт для воспроизведения звука пэда и изменений его спрайта
public class pad_scr : MonoBehaviour {
 	btn_core_ngui core; //Ресурсы btn_core_ngui используются для обмена текстуры кнопки на pressed (отжатая) текстуру
	AudioSource pad;
	// Use this for initialization
	void Start () {
		core = GetComponent<btn_core_ngui> ();
		pad  = GetComponent<AudioSource> ();
	}
	void OnClick ()
	{
	// Tapping again while the pad is pressed restarts the sound without toggling the sprite off.
	if (!core.isOn) {core.btnon (); } //Если нажата на непрожатую кнопку, то обменивает текстуру на прожатую
	pad.Play (); //Воспроизведение звука пэда
	}
	// Update is called once per frame
	void Update () {
		// The pressed look lasts exactly as long as the sound plays.
		if (core.isOn && !pad.isPlaying) core.btnoff (); //Обмен текстуры, когда звук закончил воспроизводится
	}
}
