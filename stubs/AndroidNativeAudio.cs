// Stand-in for the Android Native Audio plug-in: a pool of loaded sound files; playing one prints its file name.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
    // Loaded files; a sound's id is its index + 1 (0 is never a loaded sound).
    private static readonly List<string> Files = new List<string>();

    public static void makePool(int maxStreams)
    {
        Files.Clear();
        Debug.Log("AndroidNativeAudio: pool of " + maxStreams + " streams.");
    }

    public static int load(string audioFile, bool usePersistentDataPath)
    {
        Files.Add(audioFile);
        return Files.Count;
    }

    public static void play(int fileId, float leftVolume, float rightVolume, int priority, int loop, float rate)
    {
        if (fileId < 1 || fileId > Files.Count)
        {
            Debug.LogWarning("AndroidNativeAudio: no sound loaded with id " + fileId + ".");
            return;
        }
        Debug.Log("AndroidNativeAudio: play " + Files[fileId - 1]);
    }
}
