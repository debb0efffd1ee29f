using System.IO;
using System.Linq;
using UnityEngine;

// Runs the scene as a user would: loads it, then types the start's commands.
static class Game {
	// Loads the scene with a WAV file per name, each a 0.5 s tone of that level.
	public static void Load (params (string name, float level)[] tracks) {
		Scene.Load (tracks.Select (t => Wav (t.name, t.level)).ToArray ());
	}

	public static void Run (params string[] commands) {
		foreach (string command in commands) Program.Command (command);
	}

	public static T Get<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static string Wav (string name, float level) {
		AudioClip clip = AudioClip.Create (name, 22050, 1, 44100, false, false);
		clip.SetData (Enumerable.Repeat (level, 22050).ToArray (), 0);
		string file = Path.Combine (Path.GetTempPath (), name + ".wav");
		SavWav.Save (file, clip);
		return file;
	}
}
