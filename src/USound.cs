/*
 * Wraps one AndroidNativeAudio sound. load must run first to obtain the id, and play needs a
 * default source set, because that source's mute state gates playback.
 */
using UnityEngine;

public class USound : axMono {
	public AudioClip Clip;
	public string AnaFileName;
	private int AnaId;
	private axAudioSource DefaultSource;
	
	public void load(string rootFolder = null) {
		string dir = rootFolder != null ? rootFolder + "/" : string.Empty;
		AnaId = AndroidNativeAudio.load(dir + AnaFileName, false);
	}
	
	public void setDefaultSource(axAudioSource source) {
		DefaultSource = source;
	}

	public void play (axAudioSource overrideSource = null) {
		if (!DefaultSource.muted())
			AndroidNativeAudio.play(AnaId, 1f, -1f, 1, 0, 1f);
	}
}
