using UnityEngine;
//Вывод тренировочного сообщения
public class tutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the welcome text on the shared message panel. GameObject.Find skips inactive
		// objects, so pathPanel and Path must be active at scene start.
		GameObject.Find("pathPanel").GetComponent<UISprite>().depth =20;
		GameObject.Find("Path").GetComponent<UILabel>().depth =21;
		GameObject.Find("pathPanel").transform.GetChild (1).gameObject.SetActive (true);
			GameObject.Find("Path").GetComponent<UILabel>().text = "Welcome! В вашем распоряжении две вертушки и все необходимые инструменты для создания своих собственных миксов. Обратите внимание на кнопки вызова дополнительных панелей внизу экрана.";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
