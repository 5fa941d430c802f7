/*
 * Wraps the required AudioSource with muting and timed volume slides. Volume holds the logical
 * level even while muted; the source itself sits at zero, and unmuting restores the stored level.
 * setVolume records a start and a target, and Update eases between them using the counter and
 * com.time.td().
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class axAudioSource : axMono {
	
	AudioSource Source;
	bool Muted;
	float Volume = 1f;
	float InitialVolume = 1f;
	float TargetVolume = 1f;
	float VolumeSlideDuration;
	float VolumeSlideCounter;
	
	public void setClip (AudioClip clip) {
		Source.clip = clip;
	}
	
	public AudioClip clip () {
		return Source.clip;
	}
	
	public void play () {
		if (Source.clip != null) {
			Source.Play ();
		}
		else {
			noClipWarning();
		}
	}

	public void play (AudioClip clip) {
		// PlayOneShot ignores Source.clip, so there is no missing-clip warning here.
		Source.PlayOneShot (clip);
	}

	public void playRandom (AudioClip[] clips) {
		// The integer Range excludes the length, so any index it returns is valid; an empty array
		// leaves index 0 out of range.
		play (clips[Random.Range(0, clips.Length)]);
	}
	
	public void stop () {
		if (Source.clip != null) {
			Source.Stop ();
		}
		else {
			noClipWarning();
		}
	}
	
	public void mute (bool doMute) {
		Muted = doMute;
		if (!doMute) {
			applyVolume (Volume);
		}
		else {
			Source.volume = 0;
		}
	}
	
	public bool muted () {
		return Muted;
	}
	
	public float time () {
		return Source.time;
	}
	
	public float samples () {
		return Source.timeSamples;
	}
	
	public void setVolume (float value, float duration = 0) {
		// The slide starts from the logical Volume, not from the muted zero.
		InitialVolume = Volume;
		TargetVolume = value;
		VolumeSlideDuration = duration;
		VolumeSlideCounter = duration;
		// A zero duration applies at once, and the counter stays zero, so Update does nothing.
		if (duration == 0)
			applyVolume (TargetVolume);
	}
	
	public float volume ()
	{
		return Volume;
	}

	void applyVolume (float volume) {
		Volume = volume;
		if (!Muted) {
			Source.volume = Volume;
		}
	}
	
	public void pause (bool doPause) {
		if (doPause)
			Source.Pause ();
		else
			Source.UnPause ();
	}
	
	private void noClipWarning () {
		Debug.LogWarning ("axAudioSource: " + gameObject.name + " doesn't have any clip set.");
	}
	
	void Awake () {
        Source = GetComponent<AudioSource>();
    }
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (VolumeSlideCounter > 0) {
			VolumeSlideCounter -= com.time.td ();
			if (VolumeSlideCounter <= 0)
				VolumeSlideCounter = 0;
			// Clamping the counter to zero makes the last step hit the target exactly. For
			// example, sliding from 1 to 0 over 2 with the counter at 1.5 gives t = 0.25 and a
			// volume of 0.75.
			applyVolume(Mathf.Lerp(InitialVolume, TargetVolume, 1f - VolumeSlideCounter / VolumeSlideDuration));
		}
	}
}
