/*
 * Sets up game audio: it logs the DSP settings, creates the native audio pool, then loads the
 * sounds held in SCom.go.sound from the configured subfolder and binds them to the default audio
 * source. It also mutes or pauses both sources according to the app settings.
 */
using UnityEngine;

public class SComAudio : axMono
{
    public SComAudio()
    {
    }
	private static com.rf.ProcessObject<USound> act;

    public void initialize()
    {
        int bufferLength, numBuffers;
        AudioSettings.GetDSPBufferSize(out bufferLength, out numBuffers);
        Debug.Log("Audio > Output Sample Rate: " + AudioSettings.outputSampleRate + ", dspBufferLength: " + bufferLength + ", dspNumBuffers: " + numBuffers);

        AndroidNativeAudio.makePool(SGame.set.ANABufferSize);
		// The delegate is passed to com.rf.processFields together with the Sounds object from
		// SComGo.
		act = delegate(USound s)
		{
			s.load(SGame.set.ANASoundsSubfolder);
			s.setDefaultSource(SCom.go.aud.Default);
		};
        com.rf.processFields(SCom.go.sound, act);
    }
    public void updateStates()
    {
        // Each source is muted when its setting is disabled: music controls Track, and sounds
        // control Default.
        SCom.go.aud.Track.mute(!App.musicEnabled());
        SCom.go.aud.Default.mute(!App.soundsEnabled());
    }
    public void pause(bool doPause)
    {
        SCom.go.aud.Track.pause(doPause);
        SCom.go.aud.Default.pause(doPause);
    }
}
