// A plain stand-in for the Unity engine, not Unity itself: the members the scripts call, plus a
// frame loop (Engine) for a host to run them. Nothing is drawn; audio is mixed mono at 44100 Hz
// into the scripts' OnAudioFilterRead, and the microphone is a stand-in device that hears silence.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// A GameObject goes with its children; a component leaves its object.
		public static void Destroy (Object obj) {
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ()) Destroy (child.gameObject);
				go.transform.parent = null;
				go.destroyed = true;
				Engine.objects.Remove (go);
			} else if (obj is Component c)
				c.gameObject.components.Remove (c);
		}
	}

	public class Component : Object {
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		// The object itself first, then its children in order.
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null) found = child.GetComponentInChildren<T> ();
			return found;
		}
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class AudioListener : Behaviour { }

	public class SphereCollider : Component {
		public float radius;
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default (T);
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// Calls the method, public or private, on each component in the order they were added.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles { get; set; }

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove (this);
				_parent = value;
				if (value != null) value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		// Parents' local positions added up (the stand-in neither scales nor turns them).
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		// Turns in place: the scripts turn a sprite about its own position.
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			eulerAngles = eulerAngles + axis * angle;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// Blank art: a sprite is only its name.
	public class Sprite : Object {
		public Sprite (string name) { this.name = name; }
	}

	[System.AttributeUsage (System.AttributeTargets.Field)]
	public class RangeAttribute : System.Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Mathf {
		public static int Min (int a, int b) { return System.Math.Min (a, b); }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public class AudioClip : Object {
		internal float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		// Interleaved samples from offsetSamples on; what lies past the clip's end is left alone.
		public bool GetData (float[] data, int offsetSamples) {
			int from = offsetSamples * channels;
			System.Array.Copy (this.data, from, data, 0, System.Math.Min (data.Length, this.data.Length - from));
			return true;
		}

		public bool SetData (float[] data, int offsetSamples) {
			int to = offsetSamples * channels;
			System.Array.Copy (data, 0, this.data, to, System.Math.Min (data.Length, this.data.Length - to));
			return true;
		}
	}

	public class AudioSource : Behaviour {
		AudioClip _clip;
		double position;	// in the clip's samples
		bool paused;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public float time { get { return _clip == null ? 0 : (float)(position / _clip.frequency); } }

		public AudioClip clip {
			get { return _clip; }
			set { Stop (); _clip = value; }
		}

		// Resumes after Pause, else starts from the beginning.
		public void Play () {
			if (_clip == null) return;
			if (!paused) position = 0;
			paused = false;
			isPlaying = true;
		}

		public void Pause () {
			if (isPlaying) paused = true;
			isPlaying = false;
		}

		public void Stop () {
			isPlaying = paused = false;
			position = 0;
		}

		// count samples at 44100 Hz, read at pitch speed from channel 0 and scaled by volume.
		internal float[] Read (int count) {
			float[] block = new float[count];
			double step = pitch * _clip.frequency / (double)Engine.sampleRate;
			for (int i = 0; i < count && isPlaying; i++) {
				if (position >= _clip.samples) {
					if (!loop) { Stop (); break; }
					position -= _clip.samples;
				}
				block[i] = _clip.data[(int)position * _clip.channels] * volume;
				position += step;
			}
			return block;
		}
	}

	// A stand-in device: one named microphone that hears silence.
	public static class Microphone {
		public static string[] devices = { "Stand-in microphone" };

		public static AudioClip Start (string deviceName, bool loop, int lengthSec, int frequency) {
			return AudioClip.Create (deviceName ?? devices[0], lengthSec * frequency, 1, frequency, false, false);
		}

		public static void End (string deviceName) { }
	}

	// The host's side of the engine: the loaded scene's objects and the frame loop.
	public static class Engine {
		public const int sampleRate = 44100;
		public static List<GameObject> objects = new List<GameObject> ();
		static double samplesDue;

		// Start once on each component of an active object, then Update on each, then dt of audio.
		public static void Frame (float dt) {
			Time.deltaTime = dt;
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (go.activeInHierarchy && !c.started) {
						c.started = true;
						Call (c, "Start");
					}
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (go.activeInHierarchy && c.started && c.gameObject.components.Contains (c)) Call (c, "Update");
			Mix (dt);
		}

		// Destroys every object, so a scene can be loaded again.
		public static void Clear () {
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear ();
			samplesDue = 0;
		}

		// Each playing source through the filters on its object, summed, then through the listener's.
		static void Mix (float dt) {
			samplesDue += dt * sampleRate;
			int count = (int)samplesDue;
			samplesDue -= count;
			float[] mix = new float[count];
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				foreach (AudioSource source in go.components.OfType<AudioSource> ().ToArray ()) {
					if (!source.isPlaying) continue;
					float[] block = source.Read (count);
					Filter (go, block);
					for (int i = 0; i < count; i++) mix[i] += block[i];
				}
			}
			GameObject listener = objects.FirstOrDefault (o => o.activeInHierarchy && o.GetComponent<AudioListener> () != null);
			if (listener != null) Filter (listener, mix);
		}

		static void Filter (GameObject go, float[] data) {
			foreach (Component c in go.components.ToArray ()) Call (c, "OnAudioFilterRead", data, 1);
		}

		// Calls the method, if the component has it, with args where it takes them; a script's
		// exception comes out as itself.
		internal static void Call (Component c, string methodName, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
