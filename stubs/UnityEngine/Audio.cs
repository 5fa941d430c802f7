// Stand-in for UnityEngine's AudioSource, AudioClip and AudioSettings: values are kept, nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A clip of lengthSamples samples at frequency per second.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        public int timeSamples;

        [System.NonSerialized] bool playing, paused;

        public bool isPlaying => playing;

        /// <summary>
        /// Time never moves here, so isPlaying stays true until Stop or Pause; in Unity it turns
        /// false when a clip that does not loop reaches its end.
        /// </summary>
        public void Play() { playing = clip != null; paused = false; }
        public void Stop() { playing = paused = false; time = 0; timeSamples = 0; }
        public void Pause() { if (playing) { paused = true; playing = false; } }
        public void UnPause() { if (paused) { playing = true; paused = false; } }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate => 48000;

        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers)
        {
            bufferLength = 1024;
            numBuffers = 4;
        }
    }
}
