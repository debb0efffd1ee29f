using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class AudioTests {
	static GameObject Child (string name, GameObject parent) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Knob (string name, EventDelegate.Callback change) {
		GameObject knob = new GameObject (name);
		UIKnob uiKnob = knob.AddComponent<UIKnob> ();
		uiKnob.foreground = Child (name + "_fg", knob).transform;
		uiKnob.foreground.gameObject.AddComponent<UISprite> ().width = 60;
		EventDelegate.Add (uiKnob.OnValueChange, change);
		return knob;
	}

	// A turntable as the scene joins it: AudioSource, EffectRack, audio_storage and its knobs.
	static audio_storage Turntable () {
		Engine.Clear ();
		GameObject tracker = new GameObject ("tracker1");
		tracker.AddComponent<AudioSource> ();
		tracker.AddComponent<EffectRack> ();
		audio_storage storage = tracker.AddComponent<audio_storage> ();
		storage.track_label = Child ("label1", tracker);
		storage.track_label.AddComponent<UILabel> ();
		Child ("vinyl1", tracker);
		Child ("mic1", tracker);
		Child ("play1", Child ("buttons1", tracker));
		storage.samples[0] = AudioClip.Create ("track one", 44100, 1, 44100, false, false);
		storage.knob1 = Knob ("delay1", storage.ChangeDelay);
		storage.knob2 = Knob ("reverb1", storage.ChangeReverb);
		storage.knob3 = Knob ("pitch1", storage.ChangePitch);
		Engine.Frame (0.02f);
		return storage;
	}

	static float[] Filter (audio_storage storage, float[] block) {
		MethodInfo filter = typeof (EffectRack).GetMethod ("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic);
		filter.Invoke (storage.GetComponent<EffectRack> (), new object[] { block, 1 });
		return block;
	}

	[Fact]
	public void DelayKnobEchoesAnImpulseEverySecondAtItsDecay () {
		audio_storage storage = Turntable ();
		storage.knob1.SendMessage ("OnDrag", new Vector2 (0, 100));
		float[] block = new float[2 * 44100 + 1];
		block[0] = 1;
		Filter (storage, block);
		Assert.Equal (1f, block[0]);
		Assert.Equal (0f, block[44099]);
		Assert.Equal (0.5f, block[44100], 5);
		Assert.Equal (0.25f, block[88200], 5);
	}

	[Fact]
	public void ReverbKnobRepeatsAnImpulseFadingByItsDecay () {
		audio_storage storage = Turntable ();
		storage.knob2.SendMessage ("OnDrag", new Vector2 (0, 100));
		float[] block = new float[4411];
		block[0] = 1;
		Filter (storage, block);
		Assert.Equal (0.5f, block[2205], 5);
		Assert.Equal (0.15f, block[4410], 5);
	}

	[Fact]
	public void KnobsBackAtZeroLeaveTheAudioUnchanged () {
		audio_storage storage = Turntable ();
		foreach (GameObject knob in new[] { storage.knob1, storage.knob2 }) {
			knob.SendMessage ("OnDrag", new Vector2 (0, 100));
			knob.SendMessage ("OnDoubleClick");
		}
		Filter (storage, new float[44100]);
		float[] block = { 0.3f, -0.2f, 0.9f, 0, 0.1f };
		Assert.Equal (new[] { 0.3f, -0.2f, 0.9f, 0, 0.1f }, Filter (storage, block));
	}

	[Fact]
	public void RecorderTakesTheSummedVolumeScaledMixWhileRecording () {
		Engine.Clear ();
		GameObject listener = new GameObject ("recorder");
		listener.AddComponent<AudioListener> ();
		AudioListenerRecorder recorder = listener.AddComponent<AudioListenerRecorder> ();
		recorder.rec_btn = new GameObject ("rec_btn");
		recorder.rec_btn.AddComponent<AudioSource> ();
		AudioSource[] sources = new AudioSource[2];
		for (int i = 0; i < 2; i++) {
			sources[i] = new GameObject ("tracker" + i).AddComponent<AudioSource> ();
			sources[i].clip = AudioClip.Create ("track", 44100, 1, 44100, false, false);
			sources[i].clip.SetData (new float[44100].Select (x => 0.1f * (i + 1)).ToArray (), 0);
			sources[i].volume = i == 0 ? 2 : 0.5f;
			sources[i].Play ();
		}
		Engine.Frame (0.1f);
		recorder.StartRecording ();
		Engine.Frame (0.1f);
		Engine.Frame (0.1f);
		recorder.StopRecording ();
		Engine.Frame (0.1f);
		AudioClip take = recorder.rec_btn.GetComponent<AudioSource> ().clip;
		Assert.Equal (8820, take.samples);
		float[] data = new float[take.samples];
		take.GetData (data, 0);
		Assert.All (data, x => Assert.Equal (0.3f, x, 5));
	}
}
