using UnityEngine;

public class clearscr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void  OnClick() 
	{ 
		// Hides the message by pushing its depths to -1 and disabling the second child instead of
		// deactivating this object.
		GetComponent<UISprite> ().depth = -1;
		transform.GetChild (0).GetComponent<UILabel> ().depth = -1;
		transform.GetChild (1).gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
