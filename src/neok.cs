using UnityEngine;
//Кнопка "нет" в окне подтверждения
public class neok : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Скрытие родительского объекта (Панель подтверждения)
	public void OnClick ()
	{
		// Hides the whole confirmation panel, which must be this button's direct parent.
		transform.parent.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
