// The host's part of loading the scene: builds its objects, their scripts and inspector values in
// code, as the engine does from the scene file. Named sprites and silent clips are its blank art.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;

public static class Scene {

	// Loads the scene with the WAV files in the track slots, then runs its first frame.
	public static void Load (params string[] wavFiles) {
		// Marks every earlier object destroyed and empties the list, so the GameObject.Find calls
		// below see only this scene.
		Engine.Clear ();
		Make ("UI Root").AddComponent<UIRoot> ();
		// Both turntables draw from one queue: deck 1 takes the first three files, deck 2 the next
		// three, and any further files stay unused.
		Queue<string> files = new Queue<string> (wavFiles);
		audio_storage[] decks = { Turntable (1, files), Turntable (2, files) };

		UIProgressBar crossfader = Widget ("crossfader").AddComponent<UIProgressBar> ();
		// Set before the volume callbacks are added, so this change from 0 to 0.5 runs an empty
		// onChange list and ChangeVolume does not run at load.
		crossfader.value = 0.5f;
		EventDelegate.Add (crossfader.onChange, decks[0].GetComponent<vol_left> ().ChangeVolume);
		EventDelegate.Add (crossfader.onChange, decks[1].GetComponent<vol_right> ().ChangeVolume);

		GameObject recorder = Make ("recorder");
		recorder.AddComponent<AudioListener> ();
		MicrophoneRecord mic = recorder.AddComponent<MicrophoneRecord> ();
		mic.trak1 = decks[0].gameObject;
		mic.trak2 = decks[1].gameObject;
		// These lookups succeed only because Turntable has already built mic1 and mic2 under the
		// active tracker objects.
		mic.rec_butt1 = GameObject.Find ("mic1");
		mic.rec_butt2 = GameObject.Find ("mic2");
		mic.rec_butt1.GetComponent<mic_rec> ().recorder = mic.rec_butt2.GetComponent<mic_rec> ().recorder = recorder;
		AudioListenerRecorder listener = recorder.AddComponent<AudioListenerRecorder> ();

		rec_btn rec = null;
		// rec is still null here; the lambda reads it only at click time, after rec is filled in
		// below, whereas the play and stop buttons pass rec's methods directly, which binds them
		// at once and so needs rec set first.
		GameObject recGo = Button (Widget ("rec_btn"), () => rec.start_rec ()).gameObject;
		Core (recGo, "rec_on", true);
		recGo.AddComponent<AudioSource> ();
		rec = recGo.AddComponent<rec_btn> ();
		rec.recorder = recorder;
		listener.rec_btn = recGo;
		GameObject play = Widget ("play_btn_main");
		Core (play, "pause");
		Button (play, rec.play_rec);
		play.AddComponent<play_btn_main> ();
		Button (Widget ("stop_btn_main"), rec.stop_rec);

		save_btn save = Widget ("save").AddComponent<save_btn> ();
		GameObject window = Make ("filename_window");
		UILabel filename = Make ("filename", window).AddComponent<UILabel> ();
		filename.text = "Enter filename";
		filename_ok ok = Widget ("filename_ok", window).AddComponent<filename_ok> ();
		// Deactivated after its children are built, so GameObject.Find cannot reach filename or
		// filename_ok, and the Engine holds back their Start, until something activates the
		// window.
		window.SetActive (false);

		GameObject path = Widget ("pathPanel");
		path.AddComponent<clearscr> ();
		Make ("Path", path).AddComponent<UILabel> ();
		GameObject block = Widget ("block", path);
		block.SetActive (false);
		save.input = ok.input = window;
		save.rec_btn = ok.rec_btn = recGo;
		save.block = rec.block = block;
		ok.label = filename;

		Widget ("confirm_no", Widget ("confirm")).AddComponent<neok> ();

		GameObject pads = Widget ("pads_panel", null, 150);
		GameObject padsBtn = Widget ("pads_btn", pads);
		padsBtn.AddComponent<btn_act> ();
		// Ten pads, pad1 to pad10, each with a 0.5 s silent clip of 22050 samples and a button
		// with no click callback.
		for (int i = 1; i <= 10; i++) {
			GameObject pad = Button (Widget ("pad" + i, pads)).gameObject;
			Core (pad, "pad_on", true);
			pad.AddComponent<AudioSource> ().clip = Silence ("pad" + i, 0.5f);
			pad.AddComponent<pad_scr> ();
		}

		GameObject fx = Widget ("fx_panel", null, 150);
		GameObject fxBtn = Widget ("fx_btn", fx);
		fxBtn.AddComponent<btn_act> ();
		// For each deck this makes delay1, reverb1 and pitch1 or delay2, reverb2 and pitch2 on the
		// shared fx panel, each wired to that deck's own change method; only pitch has a default
		// of 0.5.
		for (int n = 1; n <= 2; n++) {
			audio_storage deck = decks[n - 1];
			deck.knob1 = Knob ("delay" + n, fx, 60, 0, deck.ChangeDelay);
			deck.knob2 = Knob ("reverb" + n, fx, 60, 0, deck.ChangeReverb);
			deck.knob3 = Knob ("pitch" + n, fx, 60, 0.5f, deck.ChangePitch);
		}

		GameObject dancer = Widget ("dancer");
		dancer.GetComponent<UISprite> ().spriteName = "dancer_lit 4";
		dancer.AddComponent<moveit> ().change_time = 0.1f;

		banner ban = Widget ("banner", null, 90).AddComponent<banner> ();
		ban.Banner = Widget ("top_panel");
		ban.ban = Widget ("right_panel");

		Make ("tutorial").AddComponent<tutorial> ();
		GameObject tutorGo = Widget ("tutor");
		Tutor tutor = tutorGo.AddComponent<Tutor> ();
		Make ("tutor_text", tutorGo).AddComponent<UILabel> ();
		tutor.timer_max = 3;
		tutor.top_elem = Find ("prev1", "next1", "prev2", "next2", "mic1", "mic2");
		tutor.right_elem = Find ("rec_btn", "play_btn_main", "stop_btn_main", "save");
		tutor.kross = Find ("crossfader");
		tutor.btn_act1 = padsBtn;
		tutor.btn_act2 = fxBtn;

		GameObject popup = Make ("exit_popup");
		UIExitPopup exit = popup.AddComponent<UIExitPopup> ();
		// If the popup is still active at the frame that ends Load, TweenScale's Start and then
		// its Update run in that frame, scaling the popup to 0.1 at once (0.02 s of 0.2 s).
		TweenScale tween = popup.AddComponent<TweenScale> ();
		tween.from = new Vector3 (0, 0, 0);
		tween.to = new Vector3 (1, 1, 1);
		tween.duration = 0.2f;
		exit.mYes = Button (Widget ("exit_yes", popup));
		exit.mNo = Button (Widget ("exit_no", popup), exit.Close);
		exit.mShowOffer = Make ("exit_offer", popup).AddComponent<UIToggle> ();
		exit.mBackgroud = Button (Widget ("exit_bg", popup));

		// Runs Start on the components of every active object, one Update, and 882 samples (0.02 ×
		// 44100) of audio; the hidden window and block wait.
		Engine.Frame (0.02f);
	}

	// A turntable: its slots take the next WAV files, or silent placeholders.
	static audio_storage Turntable (int n, Queue<string> files) {
		GameObject tracker = Make ("tracker" + n);
		AudioSource source = tracker.AddComponent<AudioSource> ();
		tracker.AddComponent<EffectRack> ();
		audio_storage deck = tracker.AddComponent<audio_storage> ();
		deck.audio = source;
		for (int i = 0; i < 3; i++)
			deck.samples[i] = files.Count > 0 ? Wav (files.Dequeue ()) : Silence ("trackSilence " + (i + 1), 5);
		// Load looks these up on the two decks to wire the crossfader, so deck 1 must carry
		// vol_left and deck 2 vol_right.
		if (n == 1) tracker.AddComponent<vol_left> ();
		else tracker.AddComponent<vol_right> ();

		deck.track_label = Make ("label" + n, tracker);
		deck.track_label.AddComponent<UILabel> ();
		GameObject vinyl = Knob ("vinyl" + n, tracker, 100, 0, null);
		vinyl.GetComponent<UIKnob> ().loop = true;
		vinyl.AddComponent<AudioSource> ();
		vinil spin = vinyl.AddComponent<vinil> ();
		spin.samples = new[] { Silence ("scratch1", 0.3f), Silence ("scratch2", 0.3f), Silence ("scratch3", 0.3f) };
		spin.mytracker = tracker;
		spin.rotate_speed = 0.01f;
		GameObject mic = Button (Widget ("mic" + n, tracker)).gameObject;
		Core (mic, "mic_on");
		mic.AddComponent<mic_rec> ();

		GameObject buttons = Make ("buttons" + n, tracker);
		Core (Button (Widget ("play" + n, buttons), deck.play).gameObject, "pause");
		Button (Widget ("stop" + n, buttons), deck.stop);
		Button (Widget ("prev" + n, buttons), deck.prev_track);
		Button (Widget ("next" + n, buttons), deck.next_track);
		GameObject loop = Widget ("loop" + n, buttons);
		// Here btn_core_ngui is added before the UIButton, the reverse of the play button, and
		// SendMessage reaches components in the order they were added.
		Core (loop, "loop_on");
		Button (loop, deck.loop);
		return deck;
	}

	static GameObject Make (string name, GameObject parent = null) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// An object with a blank sprite of its own name, drawn at depth 1 above the background.
	static GameObject Widget (string name, GameObject parent = null, int height = 0) {
		GameObject go = Make (name, parent);
		UISprite sprite = go.AddComponent<UISprite> ();
		sprite.spriteName = name;
		sprite.depth = 1;
		sprite.height = height;
		return go;
	}

	static UIButton Button (GameObject go, EventDelegate.Callback onClick = null) {
		UIButton button = go.AddComponent<UIButton> ();
		// Without a callback the button's onClick list stays empty, so a click runs nothing
		// through UIButton.
		if (onClick != null) EventDelegate.Add (button.onClick, onClick);
		return button;
	}

	static void Core (GameObject go, string pressed, bool doNotChangeOnClick = false) {
		btn_core_ngui core = go.AddComponent<btn_core_ngui> ();
		core.pressedsprite = new Sprite (pressed);
		core.DoNotChangeOnClick = doNotChangeOnClick;
	}

	// A knob whose foreground is a child sprite of that width.
	static GameObject Knob (string name, GameObject parent, int width, float value, EventDelegate.Callback change) {
		GameObject go = Widget (name, parent);
		UIKnob knob = go.AddComponent<UIKnob> ();
		GameObject disc = Widget (name + "_disc", go);
		disc.GetComponent<UISprite> ().width = width;
		knob.foreground = disc.transform;
		knob.default_value = value;
		if (change != null) EventDelegate.Add (knob.OnValueChange, change);
		return go;
	}

	static GameObject[] Find (params string[] names) {
		// Each name is looked up on its own; an absent or inactive object leaves null in its
		// place, keeping positions.
		return names.Select (GameObject.Find).ToArray ();
	}

	static AudioClip Silence (string name, float seconds) {
		// Length is seconds × 44100 truncated, e.g. 0.3 s gives 13230 samples, mono;
		// AudioClip.Create zero-fills the data, so it plays silence.
		return AudioClip.Create (name, (int)(seconds * Engine.sampleRate), 1, Engine.sampleRate, false, false);
	}

	// A WAV file as a clip named "track" and the file's name.
	static AudioClip Wav (string file) {
		using (WaveFileReader reader = new WaveFileReader (file)) {
			int channels = reader.WaveFormat.Channels;
			// SampleCount counts frames, so the buffer holds every channel's samples interleaved,
			// as ToSampleProvider reads them as floats.
			float[] data = new float[reader.SampleCount * channels];
			reader.ToSampleProvider ().Read (data, 0, data.Length);
			// The clip keeps the file's own rate and channel count; AudioSource.Read later steps
			// by the clip's frequency and reads channel 0 only.
			AudioClip clip = AudioClip.Create ("track" + Path.GetFileNameWithoutExtension (file), (int)reader.SampleCount, channels, reader.WaveFormat.SampleRate, false, false);
			clip.SetData (data, 0);
			return clip;
		}
	}
}
