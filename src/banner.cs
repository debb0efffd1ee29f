using UnityEngine;
//Скрипт вычисления верхней границы коммерческого баннера.
public class banner : MonoBehaviour {
	public GameObject Banner; //Верхняя панель
	public GameObject ban; //Нижняя правая панель
	float K; //Костыль-переменная. Просто нужно что-то вычислемое, чтобы не попасть в ошибку округления.
	int w, h; // Ширина и высота баннера
	// Use this for initialization
	void Start () {
		// K is the sprite height as a share of the screen height. The banner width is K times the
		// smaller screen side.
		K = 1f * GetComponent<UISprite> ().height / Screen.height; // Костыль-множитель
		w = (int) (K * Mathf.Min (Screen.width, Screen.height));  //Ширина баннера
		float aspect = (float)Screen.width/Screen.height;
		// Above a 1.49 aspect ratio it uses a 320:50 ratio plus 25, otherwise 728:90. For example,
		// w=320 gives h=75 and w=728 gives h=90.
		if (aspect >1.49f) 
		{
			h = w * 50 / 320 +25;
			Debug.Log("iphone");
		}
		else 
		{
			Debug.Log("ipad");
			h = w * 90 / 728;
		}
		// Runs once in Start, shifting both panels' bottom anchors up by h.
		Banner.GetComponent<UIWidget>().bottomAnchor.absolute = Banner.GetComponent<UIWidget>().bottomAnchor.absolute + h;
		ban.GetComponent<UIWidget>().bottomAnchor.absolute = ban.GetComponent<UIWidget>().bottomAnchor.absolute + h;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
