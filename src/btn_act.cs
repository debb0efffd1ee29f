using UnityEngine;

public class btn_act : MonoBehaviour {
	public float x_chng, y_chng;
	public bool flag;
	// Use this for initialization
	void Start () {
		flag = false;
		// The slide distance is the parent sprite height, so the panel moves by exactly its own
		// height.
		y_chng = transform.parent.gameObject.GetComponent<UISprite> ().height;    //Определение величины для плавного движения панели
	}

	void OnClick () {if (!flag) btnon ();         //Метод отрабатывает при срабатывании триггера
		else btnoff();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The flag guards keep btnon and btnoff paired, so repeated calls never move the panel twice
	/// in one direction.
	/// </summary>
	public void btnon ()
		{ if (!flag) 
			{
				Vector3 temp = transform.parent.localPosition;  
				temp = new Vector3 (temp.x + x_chng, temp.y + y_chng, temp.z); //Установка новой позиции (смещение на величину высоты панели)
				TweenPosition.Begin (transform.parent.gameObject, 0.1f, temp);  // Функция плавного движения объекта 
				flag = true;
			}
		}

	public void btnoff ()
		{
		if (flag) 
			{
				Vector3 temp = transform.parent.localPosition;
				temp = new Vector3 (temp.x - x_chng, temp.y - y_chng, temp.z);  //Установка позиции в стартовую
				TweenPosition.Begin (transform.parent.gameObject, 0.1f, temp);
				flag = false;
			}
		}
}
