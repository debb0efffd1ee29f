using UnityEngine;

/// <summary>
/// Delay and reverb on the turntable's audio. audio_storage sets the fields from the effect knobs;
/// with all of them at 0 the audio passes unchanged.
/// </summary>
public class EffectRack : MonoBehaviour {
	public float del_delay, del_decay, del_mix;	// seconds between echoes, each echo's share of the last, echo level
	public float rev_mix, rev_decay;		// reverb level, each repeat's share of the last
	public float rev_time = 0.05f;			// seconds between reverb repeats
	float[] del_buf = new float[0], rev_buf = new float[0];
	int del_pos, rev_pos;

	void OnAudioFilterRead (float[] data, int channels)
	{
		Resize (ref del_buf, ref del_pos, (int)(del_delay * 44100) * channels);
		Resize (ref rev_buf, ref rev_pos, (int)(rev_time * 44100) * channels);
		for (int i = 0; i < data.Length; i++)
		{
			float x = data [i];
			data [i] = x + del_mix * Echo (del_buf, ref del_pos, x, del_decay) + rev_mix * Echo (rev_buf, ref rev_pos, x, rev_decay);
		}
	}

	// A delay line: gives back the sample of one length ago and feeds it back at decay.
	static float Echo (float[] buf, ref int pos, float x, float decay)
	{
		if (buf.Length == 0) return 0;
		float y = buf [pos];
		buf [pos] = x + y * decay;
		pos = (pos + 1) % buf.Length;
		return y;
	}

	static void Resize (ref float[] buf, ref int pos, int length)
	{
		if (buf.Length != length)
		{
			buf = new float[length];
			pos = 0;
		}
	}
}
