using System.Collections.Generic;

/// <summary>
/// The stack of back-button actions: each popup pushes its own and drops it when it closes.
/// </summary>
public class BackButton {
	public delegate void Action ();
	public static List<Action> actions = new List<Action> ();

	public static void AddAction (Action action)
	{
		actions.Add (action);
	}

	public static void RemoveLastAction ()
	{
		if (actions.Count > 0) actions.RemoveAt (actions.Count - 1);
	}
}
