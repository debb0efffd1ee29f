using UnityEngine;
//Скрипт смены текстуры при нажатиии кнопки
public class btn_core_ngui : MonoBehaviour {
	UIButton btn; //Используется компонент UIButton
	string normalsprite; //Хранение имени текущей текстуры
	public Sprite pressedsprite; //Результирующая текстура
	public bool isOn,DoNotChangeOnClick;  //bool  флаг on/off
	// Use this for initialization
	void Start () {
		btn = GetComponent<UIButton> ();
		// Remembers the original sprite name so btnoff can restore it. The pressed sprite is
		// applied by name only.
		normalsprite = btn.normalSprite; // Получение имени текстуры до изменения
		isOn = false;
	}
	public void OnClick ()
	{
		// With DoNotChangeOnClick set, clicks leave the state alone and only other scripts call
		// btnon or btnoff.
		if (!DoNotChangeOnClick) //Вызывается при срабатывании события OnClick 
		{
		if (isOn) btnoff ();  
		else btnon ();  
		}
	}
	public void btnon ()    // функция обмена текстуры (сихронизация с кнопкой btn_act)
	{
		btn.normalSprite = pressedsprite.name;
		isOn = true;
	}
	public void btnoff()
	{
		btn.normalSprite = normalsprite;
		isOn = false;
}
	
	// Update is called once per frame
	void Update () {
	
	}
}
