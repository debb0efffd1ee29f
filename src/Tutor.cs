/*
 * Runs a timed walkthrough of the interface on a child UILabel. Update adds frame time and, once
 * it passes timer_max, advances step and hands it to tutorial. tutorial brings the matching widget
 * group forward by raising its NGUI depth, lowers the previous group and sets the text. Steps 4
 * and 5 slide panels through btn_act instead of changing depth. close_tut restores all three
 * groups and both panels, then deactivates the object.
 */
using UnityEngine;

/// <summary>
/// Timed tour. Every timer_max seconds it advances one step, from 1 to 6, and step 6 closes it. A
/// tap jumps step past 6 so stepping stops.
/// </summary>
public class Tutor : MonoBehaviour {
 	UILabel txt;
	float timer;
	public float timer_max;
	int step;
	public GameObject[] top_elem;
	public GameObject btn_act1, btn_act2;
	public GameObject[] right_elem;
	public GameObject[] kross;
	// Use this for initialization
	void Start () {
		timer = 0;
		step = 0;
		txt = GetComponentInChildren<UILabel> ();
		txt.text = "Welcome to Stickman Dj!\n For skip tutorial tap on this window.";
	}
	public void tutorial (int j)
	{
		if (j==1)
			{
			top (top_elem);
			txt.text = "Select the track or record your own with a microphone";
			timer = 0;
			}
		if (j==2)
			{
			down (top_elem);
			top (right_elem);
			txt.text = "Use this buttons to control your own mix";
			timer = 0;
			}
		if (j==3)
			{
			down (right_elem);
			top (kross);
			txt.text = "Tilt the device to mix tracks";
			timer = 0;
			}
		if (j==4)
			{
			down (kross);
			btn_act1.GetComponent<btn_act> ().btnon ();
			txt.text = "10 pads with individual sound settings";
			timer = 0;
			}
		if (j==5)
			{
			btn_act1.GetComponent<btn_act> ().btnoff ();
			btn_act2.GetComponent<btn_act> ().btnon ();
			txt.text = "Use this panel to change the sound effects";
			timer = 0;
			}
		if (j==6)
			{
			btn_act2.GetComponent<btn_act> ().btnoff ();
			close_tut ();
			timer = 0;
			}

	}
	// Update is called once per frame
	void Update () {
		if (step<6) 
			{
					timer = timer + Time.deltaTime;
					if (timer>timer_max)  
						{
						// Pre-increment means the first call gets 1, so with timer_max 3 the first
						// step appears just over 3 seconds after Start.
						tutorial (++step);
						}
			}
	
	}
	void top (GameObject[] group)
	{
		// Adding 4 lifts the whole group above neighbouring widgets, and down subtracts the same 4
		// to undo it.
		foreach (var v in group) v.GetComponent<UIWidget>().depth = v.GetComponent<UIWidget>().depth + 4;
	}
	void down (GameObject[] group)
	{
		// Widgets whose depth is below 5 are left unchanged.
		foreach (var v in group) if (v.GetComponent<UIWidget>().depth >=5) v.GetComponent<UIWidget>().depth = v.GetComponent<UIWidget>().depth - 4;
	}

	void close_tut ()
	{
		down (right_elem);
		down (top_elem);
		down (kross);
		btn_act1.GetComponent<btn_act> ().btnoff ();
		btn_act2.GetComponent<btn_act> ().btnoff ();
		// Deactivating the object also stops Update, so no later step can fire.
		gameObject.SetActive (false);
	}
	void OnClick ()
	{
	step = 7;
	close_tut ();
	}
}
