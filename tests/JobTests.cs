/*
 * Drives the app end to end through the Game helper. Load builds a fresh scene, optionally with
 * named tracks of given lengths in seconds. Run feeds text commands such as click, drag, slide,
 * wait, type, press and release to objects found by name. Get fetches a component from a named
 * object. Tests then assert on the Unity components themselves. One test skips the scene, builds a
 * single knob by hand and steps frames with Engine directly.
 */
using System.IO;
using System.Linq;
using NAudio.Wave;
using UnityEngine;
using Xunit;

// One test a job, through the scene and the start's commands.
public class JobTests {
	[Fact]
	public void TurntablePlaysStepsThroughTracksStopsLoopsAndMovesOn () {
		// Two 0.1 s tracks, Alpha and Beta; the list also shows a third entry, "Silence 3", and
		// next from there wraps back to Alpha.
		Game.Load (("Alpha", 0.1f), ("Beta", 0.1f));
		AudioSource deck = Game.Get<AudioSource> ("tracker1");
		UILabel label = Game.Get<UILabel> ("label1");
		Assert.Equal ("Alpha", label.text);
		Game.Run ("click next1");
		Assert.Equal ("Beta", label.text);
		Game.Run ("click prev1");
		Assert.Equal ("Alpha", label.text);
		Game.Run ("click next1", "click next1");
		Assert.Equal ("Silence 3", label.text);
		Game.Run ("click next1");
		Assert.Equal ("Alpha", label.text);

		Game.Run ("click play1");
		Assert.True (deck.isPlaying);
		Assert.Equal ("pause", Game.Get<UISprite> ("play1").spriteName);
		Game.Run ("click play1");
		// The position is captured at pause so the test can show that resuming continues past it,
		// unlike stop below, which resets time to 0.
		float paused = deck.time;
		Assert.False (deck.isPlaying);
		Game.Run ("click play1");
		Assert.True (deck.time > paused);
		Game.Run ("click stop1");
		Assert.False (deck.isPlaying);
		Assert.Equal (0, deck.time);
		Assert.Equal ("play1", Game.Get<UISprite> ("play1").spriteName);

		// Alpha lasts only 0.1 s, so after 0.5 s of play the deck has moved on to Beta and is
		// still playing.
		Game.Run ("click play1", "wait 0.5");
		Assert.Equal ("Beta", label.text);
		Assert.True (deck.isPlaying);
		// With loop on, a further 0.6 s leaves Beta playing instead of advancing to the next
		// entry.
		Game.Run ("click loop1", "wait 0.6");
		Assert.True (deck.loop);
		Assert.Equal ("Beta", label.text);
		Assert.True (deck.isPlaying);
	}

	[Fact]
	public void EffectKnobsSetTheirTurntablesEffectsAndPitch () {
		Game.Load ();
		// Delay and reverb knobs are dragged by 100 and pitch by 50. The expected results are
		// delay 1, decay 0.5, mix 0.5, reverb mix 0.5, reverb decay 0.3 and pitch 1.25.
		Game.Run ("drag delay2 100", "drag reverb2 100", "drag pitch2 50");
		EffectRack rack = Game.Get<EffectRack> ("tracker2");
		Assert.Equal (new[] { 1, 0.5f, 0.5f, 0.5f, 0.3f }, new[] { rack.del_delay, rack.del_decay, rack.del_mix, rack.rev_mix, rack.rev_decay });
		Assert.Equal (1.25f, Game.Get<AudioSource> ("tracker2").pitch, 4);
		// Turntable 1 keeps delay mix 0 and pitch 1, so each knob acts only on its own turntable.
		Assert.Equal (0, Game.Get<EffectRack> ("tracker1").del_mix);
		Assert.Equal (1, Game.Get<AudioSource> ("tracker1").pitch);
	}

	[Fact]
	public void CrossfaderSplitsTheVolumeBetweenTurntables () {
		Game.Load ();
		// At 0.25 the volumes are expected to be 1.5 and 0.5, which sum to 2 and favour turntable
		// 1.
		Game.Run ("slide crossfader 0.25");
		Assert.Equal (1.5f, Game.Get<AudioSource> ("tracker1").volume);
		Assert.Equal (0.5f, Game.Get<AudioSource> ("tracker2").volume);
	}

	[Fact]
	public void MicrophoneTakeGoesToTheLastSlotOfItsTurntable () {
		Game.Load ();
		// The mic button toggles recording on and off around 2 s; the range allows for frame
		// timing.
		Game.Run ("click mic1", "wait 2", "click mic1");
		AudioClip take = Game.Get<audio_storage> ("tracker1").samples[4];
		Assert.InRange (take.length, 1.98f, 2.06f);
		Assert.False (Game.Get<btn_core_ngui> ("mic1").isOn);
		Assert.Equal ("mic1", Game.Get<UISprite> ("mic1").spriteName);
		Assert.Null (Game.Get<audio_storage> ("tracker2").samples[4]);
		// Prev from the first entry wraps to the last slot, which now holds the take.
		Game.Run ("click prev1");
		Assert.Equal ("RecordedSound", Game.Get<UILabel> ("label1").text);
		// A take held past the maximum keeps only what the buffer holds.
		Game.Get<MicrophoneRecord> ("recorder").MAX_REC_TIME = 1;
		Game.Run ("click mic2", "wait 2", "click mic2");
		// With a 1 s maximum, a 2 s hold yields exactly 44100 samples.
		Assert.Equal (44100, Game.Get<audio_storage> ("tracker2").samples[4].samples);
	}

	[Fact]
	public void MixRecordingHoldsTheSummedVolumeScaledMixAndPlaysBack () {
		Game.Load (("A", 0.2f), ("B", 0.2f), ("C", 0.2f), ("D", 0.1f));
		// Playing the mix before anything is recorded only shows the message.
		Game.Run ("click play_btn_main");
		Assert.Equal ("Record is empty.", Game.Get<UILabel> ("Path").text);

		Game.Run ("slide crossfader 0.25", "click rec_btn", "click play1", "click play2", "wait 0.2", "click rec_btn");
		AudioSource record = Game.Get<AudioSource> ("rec_btn");
		float[] take = new float[record.clip.samples];
		record.clip.GetData (take, 0);
		// The take is expected to span 14 blocks of 882 samples. The first block is silent, the
		// next holds 0.3 and the last holds 0.35.
		Assert.Equal (14 * 882, take.Length);
		Assert.Equal (0, take[881]);
		Assert.Equal (0.3f, take[882], 3);
		Assert.Equal (0.35f, take[take.Length - 1], 3);
		Assert.Equal ("rec_btn", Game.Get<UISprite> ("rec_btn").spriteName);

		Game.Run ("click play_btn_main");
		Assert.True (record.isPlaying);
		Assert.Equal ("pause", Game.Get<UISprite> ("play_btn_main").spriteName);
	}

	[Fact]
	public void SaveWritesTheTakeUnderTheTypedNameOrDefault () {
		Game.Load ();
		Game.Run ("click save");
		Assert.Equal ("Record is empty.", Game.Get<UILabel> ("Path").text);
		Assert.Null (GameObject.Find ("filename_window"));

		// Typing an empty name writes default.wav and closes the name window.
		Game.Run ("click rec_btn", "wait 0.2", "click rec_btn", "click save", "type filename", "click filename_ok");
		Assert.Null (GameObject.Find ("filename_window"));
		Game.Run ("click save", "type filename my mix", "click filename_ok");
		int samples = Game.Get<AudioSource> ("rec_btn").clip.samples;
		// Each written file must hold as many samples as the take; the files are deleted
		// afterwards so later runs start clean.
		foreach (string file in new[] { "default.wav", "my mix.wav" }) {
			using (WaveFileReader reader = new WaveFileReader (file))
				Assert.Equal (samples, reader.SampleCount);
			File.Delete (file);
		}
	}

	[Fact]
	public void PadPlaysItsSoundAndLightsUntilItEnds () {
		Game.Load ();
		Game.Run ("click pad3");
		Assert.True (Game.Get<AudioSource> ("pad3").isPlaying);
		Assert.Equal ("pad_on", Game.Get<UISprite> ("pad3").spriteName);
		// The pad sound ends within 0.6 s, and its sprite returns to its unlit name.
		Game.Run ("wait 0.6");
		Assert.False (Game.Get<AudioSource> ("pad3").isPlaying);
		Assert.Equal ("pad3", Game.Get<UISprite> ("pad3").spriteName);
	}

	[Fact]
	public void VinylScratchesWhileHeldAndSpinsWhileItsTrackPlays () {
		Game.Load ();
		Transform disc = GameObject.Find ("vinyl1_disc").transform;
		AudioSource scratch = Game.Get<AudioSource> ("vinyl1");
		float still = disc.eulerAngles.z;
		// The disc must not turn while nothing plays.
		Game.Run ("wait 0.1");
		Assert.Equal (still, disc.eulerAngles.z);
		Game.Run ("click play1", "wait 0.1");
		Assert.NotEqual (still, disc.eulerAngles.z);

		// While held, the vinyl plays a scratch clip and the disc stops turning.
		Game.Run ("press vinyl1");
		Assert.True (scratch.isPlaying);
		Assert.StartsWith ("scratch", scratch.clip.name);
		float held = disc.eulerAngles.z;
		Game.Run ("wait 0.1");
		Assert.Equal (held, disc.eulerAngles.z);
		// Releasing stops the scratch, and the disc turns again because track 1 is still playing.
		Game.Run ("release vinyl1", "wait 0.1");
		Assert.False (scratch.isPlaying);
		Assert.NotEqual (held, disc.eulerAngles.z);
	}

	[Fact]
	public void KnobsWrapWithLoopClampWithoutAndResetOnDoubleTap () {
		Game.Load ();
		UIKnob vinyl = Game.Get<UIKnob> ("vinyl1"), delay = Game.Get<UIKnob> ("delay1"), pitch = Game.Get<UIKnob> ("pitch1");
		// The vinyl knob wraps: 180 then 40 brings it to 0, and -20 takes it round to 1. The delay
		// knob below clamps at 1 and 0 instead.
		Game.Run ("drag vinyl1 180", "drag vinyl1 40");
		Assert.Equal (0, vinyl.norm_val);
		Game.Run ("drag vinyl1 -20");
		Assert.Equal (1, vinyl.norm_val);
		Game.Run ("drag delay1 300");
		Assert.Equal (1, delay.norm_val);
		Game.Run ("drag delay1 -500");
		Assert.Equal (0, delay.norm_val);
		// A pitch drag of 40 gives 0.7 with the disc at -54 degrees; a double tap restores 0.5 and
		// 0 degrees.
		Game.Run ("drag pitch1 40");
		Assert.Equal (0.7f, pitch.value, 4);
		Assert.Equal (-54, GameObject.Find ("pitch1_disc").transform.eulerAngles.z, 3);
		Game.Run ("doubleclick pitch1");
		Assert.Equal (0.5f, pitch.value, 4);
		Assert.Equal (0, GameObject.Find ("pitch1_disc").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void KnobNormClampsAndResetsToItsDefault () {
		// Builds a bare knob outside the scene, with a 60-wide foreground sprite and default 0.25.
		Engine.Clear ();
		GameObject go = new GameObject ("knob");
		knob_norm knob = go.AddComponent<knob_norm> ();
		GameObject fg = new GameObject ("knob_fg");
		fg.transform.parent = go.transform;
		fg.AddComponent<UISprite> ().width = 60;
		knob.foreground = fg.transform;
		knob.default_value = 0.25f;
		Engine.Frame (0.02f);
		// After one frame the collider radius is half the foreground width, 60 / 2 = 30.
		Assert.Equal (30, go.GetComponent<SphereCollider> ().radius);
		// A drag of 300 clamps to 1, -500 clamps to 0, and a double tap restores the default.
		go.SendMessage ("OnDrag", new Vector2 (0, 300));
		Assert.Equal (1, knob.value, 4);
		go.SendMessage ("OnDrag", new Vector2 (0, -500));
		Assert.Equal (0, knob.value, 4);
		go.SendMessage ("OnDoubleClick");
		Assert.Equal (0.25f, knob.value, 4);
	}

	[Fact]
	public void PanelButtonSlidesItsPanelUpByItsHeightAndBack () {
		Game.Load ();
		Transform pads = GameObject.Find ("pads_panel").transform;
		// Each click slides the pads panel within 0.2 s, up by its height of 150 or back to 0.
		Game.Run ("click pads_btn", "wait 0.2");
		Assert.Equal (150, pads.localPosition.y);
		Game.Run ("click pads_btn", "wait 0.2");
		Assert.Equal (0, pads.localPosition.y);
	}

	[Fact]
	public void TutorialStepsThroughTheGroupsAndPanelsThenCloses () {
		Game.Load ();
		Assert.StartsWith ("Welcome!", Game.Get<UILabel> ("Path").text);
		UIWidget prev = Game.Get<UIWidget> ("prev1"), rec = Game.Get<UIWidget> ("rec_btn"), fader = Game.Get<UIWidget> ("crossfader");
		btn_act pads = Game.Get<btn_act> ("pads_btn"), fx = Game.Get<btn_act> ("fx_btn");
		// Each tutorial step lasts about 3 s. The highlighted group is raised to depth 5 while the
		// rest sit at 1, and the pads and fx panels are then opened in turn before the tutor
		// closes.
		Game.Run ("wait 3.1");
		Assert.Equal ((5, 1), (prev.depth, rec.depth));
		Game.Run ("wait 3.1");
		Assert.Equal ((1, 5), (prev.depth, rec.depth));
		Game.Run ("wait 3.1");
		Assert.Equal ((1, 5), (rec.depth, fader.depth));
		Game.Run ("wait 3.1");
		Assert.Equal ((1, true), (fader.depth, pads.flag));
		Game.Run ("wait 3.1");
		Assert.Equal ((false, true), (pads.flag, fx.flag));
		Assert.NotNull (GameObject.Find ("tutor"));
		Game.Run ("wait 3.1");
		Assert.False (fx.flag);
		Assert.Null (GameObject.Find ("tutor"));

		Game.Load ();
		// Tapping the tutor mid-way closes it and puts the raised group back to depth 1.
		Game.Run ("wait 3.1", "click tutor");
		Assert.Null (GameObject.Find ("tutor"));
		Assert.Equal (1, Game.Get<UIWidget> ("prev1").depth);
	}

	[Fact]
	public void MessageAndConfirmPanelsHideOnATap () {
		Game.Load ();
		// Tapping the path panel hides it at depth -1, and confirm_no removes the block and the
		// confirm window.
		Game.Run ("click pathPanel", "click confirm_no");
		Assert.Equal ((-1, -1), (Game.Get<UISprite> ("pathPanel").depth, Game.Get<UILabel> ("Path").depth));
		Assert.Null (GameObject.Find ("block"));
		Assert.Null (GameObject.Find ("confirm"));
	}

	[Fact]
	public void ExitPopupPlaysBackThenGoesWithItsBackAction () {
		Game.Load ();
		Assert.Same (GameObject.Find ("UI Root").transform, Game.Get<UIWidget> ("exit_bg").bottomAnchor.target);
		// The count is taken first because BackButton.actions is static and may carry entries from
		// earlier loads.
		int actions = BackButton.actions.Count;
		// Choosing no removes one back action and starts the shrink: 0.3 s later the scale is
		// mid-way, and 0.3 s after that the pop-up is gone.
		Game.Run ("wait 0.3", "click exit_no");
		Assert.Equal (actions - 1, BackButton.actions.Count);
		Assert.InRange (GameObject.Find ("exit_popup").transform.localScale.x, 0.01f, 0.99f);
		Game.Run ("wait 0.3");
		Assert.Null (GameObject.Find ("exit_popup"));
		Assert.Null (GameObject.Find ("exit_no"));
	}

	[Theory]
	[InlineData (1280, 720, 39)]
	[InlineData (1024, 768, 11)]
	public void BannerRaisesBothPanelsByItsHeight (int width, int height, int raised) {
		// The screen size must be set before Load and restored right after so other tests see 1280
		// x 720.
		Screen.width = width;
		Screen.height = height;
		Game.Load ();
		Screen.width = 1280;
		Screen.height = 720;
		Assert.Equal (raised, Game.Get<UIWidget> ("top_panel").bottomAnchor.absolute);
		Assert.Equal (raised, Game.Get<UIWidget> ("right_panel").bottomAnchor.absolute);
	}

	[Fact]
	public void DancerMovesOnlyWhileATrackPlays () {
		Game.Load ();
		UISprite dancer = Game.Get<UISprite> ("dancer");
		// While idle, the dancer rests on frame "dancer_lit 4".
		Game.Run ("wait 0.2");
		Assert.Equal ("dancer_lit 4", dancer.spriteName);
		Game.Run ("click play2");
		// Steps 150 frames of 0.02 s, 3 s in all, then collapses repeated names so each entry is
		// one animation step.
		string[] frames = Enumerable.Range (0, 150).Select (i => { Engine.Frame (0.02f); return dancer.spriteName; }).ToArray ();
		string[] steps = frames.Where ((f, i) => i == 0 || f != frames[i - 1]).ToArray ();
		Assert.Equal ("dancer_lit 5", steps[0]);
		// The frames run up to 28 and wrap back to 4, then 5.
		Assert.Equal (new[] { "dancer_lit 28", "dancer_lit 4", "dancer_lit 5" }, steps.Skip (23).Take (3));
		Game.Run ("click stop2");
		// Stopping freezes the dancer on its current frame.
		string stopped = dancer.spriteName;
		Game.Run ("wait 0.5");
		Assert.Equal (stopped, dancer.spriteName);
	}
}
