// The host's part of running the game: loads the scene, then passes on a user's taps and drags,
// one command a line from standard input, as NGUI's camera does, with a frame after each.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	const float frame = 0.02f;

	static readonly Dictionary<string, System.Action<GameObject, string>> commands = new Dictionary<string, System.Action<GameObject, string>> {
		["click"] = (go, arg) => go.SendMessage ("OnClick"),
		["doubleclick"] = (go, arg) => go.SendMessage ("OnDoubleClick"),
		["press"] = (go, arg) => go.SendMessage ("OnPress", true),
		["release"] = (go, arg) => go.SendMessage ("OnPress", false),
		["drag"] = (go, arg) => go.SendMessage ("OnDrag", new Vector2 (0, Number (arg))),
		["slide"] = (go, arg) => go.GetComponent<UIProgressBar> ().value = Number (arg),
		["type"] = (go, arg) => go.GetComponent<UILabel> ().text = arg,
		["show"] = (go, arg) => {
			foreach (Component c in go.GetComponents<Component> ()) System.Console.WriteLine (Show (c));
		},
	};

	public static void Main (string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Load (args);
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (System.Exception e) {
				System.Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	// One command, then one frame.
	public static void Command (string line) {
		string[] words = line.Split (' ', 3, System.StringSplitOptions.RemoveEmptyEntries);
		GameObject go = words.Length > 1 ? GameObject.Find (words[1]) : null;
		if (words.Length == 2 && words[0] == "wait")
			for (int i = (int)System.Math.Round (Number (words[1]) / frame); i > 0; i--) Engine.Frame (frame);
		else if (words.Length < 2 || !commands.ContainsKey (words[0]))
			System.Console.WriteLine ("Not a command: " + line);
		else if (go == null)
			System.Console.WriteLine ("Not found: " + words[1]);
		else
			commands[words[0]] (go, words.Length > 2 ? words[2] : "");
		Engine.Frame (frame);
	}

	static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	// A component with its public fields and properties.
	static string Show (Component c) {
		List<string> values = new List<string> ();
		foreach (MemberInfo m in c.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance)) {
			if (m.DeclaringType == typeof (Component) || m.DeclaringType == typeof (Object)) continue;
			if (m is FieldInfo f) values.Add (m.Name + " = " + Text (f.GetValue (c)));
			else if (m is PropertyInfo p && p.GetIndexParameters ().Length == 0) values.Add (m.Name + " = " + Text (p.GetValue (c)));
		}
		return c.GetType ().Name + ": " + string.Join (", ", values);
	}

	// Objects by their name, arrays and lists as lists of names.
	static string Text (object value) {
		if (value is Object o) return o.name;
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join (", ", list.Cast<object> ().Select (Text)) + "]";
		return value == null ? "null" : value.ToString ();
	}
}
