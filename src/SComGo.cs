/*
 * Inspector-assigned references shared across the app, reached through SCom.go. They are grouped
 * into serializable nested classes: the UI camera, the two audio sources, named sound effects,
 * music clips and a shared material.
 */
using System;
using UnityEngine;

public class SComGo : axMono
{
    [Serializable]
    public class Cameras
    {
        public XUICamera UI;
    }
    [Serializable]
    public class AudioSources
    {
        /// <summary>
        /// Default is the source that every loaded USound is bound to in SComAudio.initialize, and
        /// the sounds setting mutes it; Track follows the music setting.
        /// </summary>
        public axAudioSource Default;
        public axAudioSource Track;
    }
    [Serializable]
    public class Sounds
    {
        public USound CrystalCollect;
        public USound BlockerExplodes;
        public USound TilesIntroSound;
        public USound SparkExplosion;
        public USound SparkPowerup;
        public USound BonusCollect;
        public USound ActionDeny;
        public USound ActionSuccess;
        public USound ActionError;
        public USound HiScore;
        public USound BonusActivated;
        public USound WaveUnlocked;

        public USound ButtonPlay;
        public USound ButtonInventory;
    }
    [Serializable]
    public class Tracks
    {
        public AudioClip Intro;
        public AudioClip Inventory;
        // Flight.
        public AudioClip[] Game;
    }
    [Serializable]
    public class Materials
    {
        /// <summary>
        /// Reset by SGame.resetColors together with the light colors.
        /// </summary>
        public SharedMaterial ObstacleKey0;
    }

    public Ads Ads;
    public Cameras cam;
    public AudioSources aud;
    public Sounds sound;
    public Tracks tracks;
    public Materials material;
}
