/*
 * Turns a sprite into a rotary knob: vertical drags or a double click set a normalized value,
 * which is clamped or wrapped, mapped onto an angle range, applied as a rotation and sent to
 * listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIKnob : MonoBehaviour {

	public Transform foreground;
	public float min_angle = -135.0f;
	public float max_angle = 135.0f;
	public float drag_amount = 0.005f;
	[Range(0, 1)]
	public float collider_scale = 1.0f;
	[Range(0, 1)]
	public float default_value;
	public List<EventDelegate> OnValueChange = new List<EventDelegate>();
	public bool loop;
	public float norm_val;

	Vector3 pos;
	float _angle;

	// Use this for initialization
	void Start () {
		SphereCollider sc = gameObject.GetComponent< SphereCollider >();
		if( sc == null )
			sc = gameObject.AddComponent< SphereCollider >();
		sc.radius = foreground.GetComponent< UISprite >().width / 2.0f * collider_scale;
		value = default_value;
	}

	public float value {
		get{
			// for now just return the normalized angle
			return (_angle - min_angle) / (max_angle - min_angle);
		}
		set{
			float newVal;
			if( value < 0.0f ){
				if( loop )
					newVal = 1.0f;
				else
					newVal = 0.0f;
			}else if( value > 1.0f ){
				if( loop )
					newVal = 0.0f;
				else
					newVal = 1.0f;
			}else
				newVal = value;
			
			// For example, 0.5 with the default -135 to 135 range gives an angle of 0.
			angle = min_angle + (max_angle - min_angle) * newVal;
			norm_val = newVal;
			Notify();
		}
	}

	float angle {
		get{
			return _angle;
		}
		set{
			// Rotates by the gap between the old and new angle, so going from 0 to 90 turns the
			// sprite by -90 about z.
			foreground.RotateAround(foreground.position, new Vector3(0.0f, 0.0f, 1.0f), _angle - value);
			_angle = value;
		}
	}

	void OnDrag(Vector2 delta){
		value += delta.y * drag_amount;
	}

	void OnDoubleClick(){
		value = default_value;
	}

	void Notify(){
		if(EventDelegate.IsValid(OnValueChange))
			EventDelegate.Execute(OnValueChange);
	}
}
