/*
 * Loads the scene, sets tracker1's effect knobs with drag and doubleclick commands, then runs
 * EffectRack's private OnAudioFilterRead by reflection on a mono block and checks its samples;
 * tests never run in parallel because the scene is held in static state.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// EffectRack's rules on a known block, after the effect knobs set it.
public class AudioTests {
	static float[] Filter (string tracker, float[] block) {
		MethodInfo filter = typeof (EffectRack).GetMethod ("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic);
		filter.Invoke (Game.Get<EffectRack> (tracker), new object[] { block, 1 });
		return block;
	}

	[Fact]
	public void DelayKnobEchoesAnImpulseEverySecondAtItsDecay () {
		Game.Load ();
		Game.Run ("drag delay1 60");
		// Index 88200 must exist: through a 44100-sample delay line the impulse comes back as
		// del_mix at 44100 and del_mix × decay at 88200, so 0.5 and 0.15 mean a mix of 0.5 and a
		// decay of 0.3.
		float[] block = new float[2 * 44100 + 1];
		block[0] = 1;
		Filter ("tracker1", block);
		Assert.Equal (1f, block[0]);
		Assert.Equal (0f, block[44099]);
		Assert.Equal (0.5f, block[44100], 5);
		Assert.Equal (0.15f, block[88200], 5);
	}

	[Fact]
	public void ReverbKnobRepeatsAnImpulseFadingByItsDecay () {
		Game.Load ();
		Game.Run ("drag reverb1 100");
		float[] block = new float[4411];
		block[0] = 1;
		Filter ("tracker1", block);
		Assert.Equal (0.5f, block[2205], 5);
		Assert.Equal (0.15f, block[4410], 5);
	}

	[Fact]
	public void KnobsBackAtZeroLeaveTheAudioUnchanged () {
		Game.Load ();
		Game.Run ("drag delay1 100", "drag reverb1 100");
		Filter ("tracker1", new float[44100]);
		Game.Run ("doubleclick delay1", "doubleclick reverb1");
		float[] block = { 0.3f, -0.2f, 0.9f, 0, 0.1f };
		Assert.Equal (new[] { 0.3f, -0.2f, 0.9f, 0, 0.1f }, Filter ("tracker1", block));
	}
}
