using UnityEngine;

public class save_btn : MonoBehaviour {
	public GameObject input;			//Окно ввода имени файла
	public GameObject rec_btn, block;
	// Use this for initialization
	void Start () {
	
	}
	void OnClick ()
	{
		// The filename window opens only when a recording exists. Otherwise the shared message
		// panel shows on top with the block enabled.
		if  (rec_btn.GetComponent<AudioSource>().clip!=null)
		{
			input.SetActive(true); //Открыть окно ввода имени файла
		}
		else
		{
			GameObject.Find("pathPanel").GetComponent<UISprite>().depth =20;
			GameObject.Find("Path").GetComponent<UILabel>().depth =21;
			block.SetActive(true);
			GameObject.Find("Path").GetComponent<UILabel>().text = "Record is empty.";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
