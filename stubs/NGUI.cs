// A small replacement for the NGUI members that the scripts call, written from those callers; not
// NGUI itself. Widgets draw nothing: they keep depth, size, anchor, sprite name and text.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public class AnchorPoint {
		public Transform target;
		public int absolute;
	}

	public int depth, width, height;
	public AnchorPoint bottomAnchor = new AnchorPoint ();

	public void SetAnchor (Transform t) { bottomAnchor.target = t; }
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	// The sprite the button shows, kept by the UISprite on its object.
	public string normalSprite {
		get { return GetComponent<UISprite> ().spriteName; }
		set { GetComponent<UISprite> ().spriteName = value; }
	}

	void OnClick () { EventDelegate.Execute (onClick); }
}

public class UIToggle : MonoBehaviour { }

public class UIRoot : MonoBehaviour {
	// The roots in the loaded scene.
	public static List<UIRoot> list {
		get { return Engine.objects.Select (o => o.GetComponent<UIRoot> ()).Where (r => r != null).ToList (); }
	}
}

public class UIProgressBar : MonoBehaviour {
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate> ();
	float _value;

	// 0 to 1; a change runs onChange with current set to this bar.
	public float value {
		get { return _value; }
		set {
			float v = System.Math.Clamp (value, 0f, 1f);
			if (v == _value) return;
			_value = v;
			current = this;
			EventDelegate.Execute (onChange);
		}
	}
}

public class EventDelegate {
	public delegate void Callback ();
	Callback callback;

	public EventDelegate (Callback call) { callback = call; }

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) {
		EventDelegate d = new EventDelegate (callback);
		list.Add (d);
		return d;
	}

	public static bool IsValid (List<EventDelegate> list) {
		return list != null && list.Any (d => d.callback != null);
	}

	public static void Execute (List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray ())
			if (d.callback != null) d.callback ();
	}
}

// Moves its object's localPosition to a point over duration seconds.
public class TweenPosition : MonoBehaviour {
	Vector3 from, to;
	float duration, time;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = go.GetComponent<TweenPosition> () ?? go.AddComponent<TweenPosition> ();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.time = 0;
		return tween;
	}

	void Update () {
		if (time >= duration) return;
		time += Time.deltaTime;
		transform.localPosition = from + (to - from) * System.Math.Min (time / duration, 1f);
	}
}

// Scales its object from `from` to `to` from its Start; PlayReverse plays it back. onFinished runs
// at the end of each play.
public class TweenScale : MonoBehaviour {
	public Vector3 from, to;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	float factor;
	int direction;

	void Start () { direction = 1; }

	public void PlayReverse () { direction = -1; }

	void Update () {
		if (direction == 0) return;
		factor = System.Math.Clamp (factor + direction * Time.deltaTime / duration, 0f, 1f);
		transform.localScale = from + (to - from) * factor;
		if (factor == (direction > 0 ? 1f : 0f)) {
			direction = 0;
			EventDelegate.Execute (onFinished);
		}
	}
}
