/*
 * Confirms the save dialog. If the record button holds a clip, it saves it as a WAV file through
 * SavWav and hides the input window. Otherwise it raises the message panel and shows an
 * empty-record notice.
 */
using UnityEngine;

public class filename_ok : MonoBehaviour {
	public GameObject input, rec_btn;
	public string _filename;
	public UILabel label;
	// Use this for initialization
	void Start () {
		_filename = "default.wav";
	}
	void OnClick () 
		{
			if  (rec_btn.GetComponent<AudioSource>().clip!=null)
			{
				// Label text "take" gives "take.wav". Empty or placeholder text keeps the earlier
				// name, which starts as default.wav.
				if (label.text!=string.Empty && label.text!="Enter filename") _filename = label.text + ".wav";
				SavWav.Save (_filename, rec_btn.GetComponent<AudioSource>().clip); //Сохранение записи в файл
				label.transform.parent.gameObject.SetActive (false); //Выключение окна ввода
			}
			else
			{
					GameObject.Find("pathPanel").GetComponent<UISprite>().depth =20;
					GameObject.Find("Path").GetComponent<UILabel>().depth =21;
					GameObject.Find("pathPanel").transform.GetChild (1).gameObject.SetActive (true);
					GameObject.Find("Path").GetComponent<UILabel>().text = "Record is empty.";
			}
		}
	// Update is called once per frame
	void Update () {
	
	}
}
