// A replacement for the SavWav script, not the script itself: writes a clip as a 16-bit PCM WAV
// file of the given name in the working directory, through NAudio's WaveFileWriter.
using NAudio.Wave;
using UnityEngine;

public static class SavWav {
	public static bool Save (string filename, AudioClip clip) {
		float[] data = new float[clip.samples * clip.channels];
		clip.GetData (data, 0);
		using (WaveFileWriter writer = new WaveFileWriter (filename, new WaveFormat (clip.frequency, 16, clip.channels)))
			writer.WriteSamples (data, 0, data.Length);
		return true;
	}
}
