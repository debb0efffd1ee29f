using UnityEngine;

public class play_btn_main : MonoBehaviour {
	bool isOn;
	// Use this for initialization
	void Start () {
		// Copies isOn once at Start; later changes to btn_core_ngui are not reflected here.
		isOn = gameObject.GetComponent<btn_core_ngui>().isOn;
	}
	
	public void OnClick () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
