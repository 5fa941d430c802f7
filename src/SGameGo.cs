/*
 * Inspector-filled scene references for the game, reached through SGame.go and grouped into
 * serializable nested classes. The groups are the inventory indexes, UI, wave HUD, dialogs,
 * cameras, lights, world roots, startup element sets, bonuses, effects, cache root and color
 * palette. Settings is the GSettings object that SGame exposes as SGame.set.
 */
using System;
using UnityEngine;

public class SGameGo : axMono
{
    // Structs.
    [Serializable]
    public class Inventory
    {
        public InventoryWavesIndex WavesIndex;
        /// <summary>
        /// IAPStore looks up store product ids here to find the InventoryBonus to mark as purchased
        /// or to update with store data.
        /// </summary>
        public InventoryBonusIndex BonusIndex;
        public axShape WaveLockedShape;
    }
    [Serializable]
    public class UI
    {
        public axFader ScreenFader;
        /// <summary>
        /// These transforms are enabled only while a flight runs and the game is not paused;
        /// SGame.pause and updateWaveUIContext toggle them.
        /// </summary>
        public Transform[] PauseContext;
        public Animation WaveGroupAnimation;
    }
    [Serializable]
    public class WaveUI
    {
        public FlightMeter FlightMeter;
        public SequenceIndicator SequenceIndicator;
        public EnergyIndicator EnergyIndicator;
        public TutorialInfoTag TutorialInfoTag;
    }
    [Serializable]
    public class Dialogs
    {
        public DialogIntro Intro;
        public DialogTiles Tiles;
        public DialogContinue Continue;
        public DialogSettings Settings;
        public DialogStatsError StatsError;
        public DialogInventory Inventory;
        public DialogInventoryWaves InventoryWaves;
        public DialogInventoryBonuses InventoryBonuses;
        public DialogBonusTeleport BonusTeleport;
        /// <summary>
        /// IAPStore notifies this dialog of purchase results only when its ready() returns true.
        /// </summary>
        public DialogPurchase Purchase;
        public DialogRestore Restore;
        public DialogPause Pause;
        public DialogPublisherIntro PublisherIntro;
    }
    [Serializable]
    public class Cameras
    {
        public XCamera World;
        public XUI3DCamera UI3D;
        public XStarfieldCamera Starfield;
    }
    [Serializable]
    public class Lights
    {
        public XLight World;
        public XLight Obstacles;
        public XLight Starfield;
    }
    [Serializable]
    public class World
    {
        public Transform WaveRoot;
        public Transform EnvironmentRoot;
        public Transform FxRoot;
        public Transform WaveStartPosition;

        /// <summary>
        /// SGame.start resets the generator, disables its startup elements and has it create the
        /// first wave.
        /// </summary>
        public Generator Generator;
        public Starfields Starfields;
        public HiScoreLine HiScoreLine;
        public SequenceActivator SequenceActivator;
    }
    [Serializable]
    public class StartupElements
    {
        public WorldElementsArray[] Common;
        public WorldElementsArray[] AdOnly;
    }
    [Serializable]
    public class Bonuses
    {
        public InventoryBonusRealNonConsumable FullVersion;
        public InventoryBonusVideo StartupShield;
        public InventoryBonusHxMultiplier Stamina;
        public InventoryBonusHx Balance;
        public InventoryBonusTeleport Teleport;
    }
    [Serializable]
    public class Fx
    {
        // Explosions.
        public Flash Flash;
        public ObstacleDebri ObstacleDebri;
        public ObstacleDebri ButtonDebriSolid;
        public ObstacleDebri ButtonDebriGlow;
        // Comps.
        public Explosion HxTake;
    }
    [Serializable]
    public class Cache
    {
        /// <summary>
        /// All CacheGroup and CacheInitializer components under this root are set up at game start,
        /// and the groups are checked again after each clear.
        /// </summary>
        public Transform Root;
    }
    [Serializable]
    public class Colors
    {
        public Color WaveLockedTitleColor;
        // Background.
        public Color BgWorld;
        /// <summary>
        /// SGame.start applies the World pair of background and sky colors, while intro and
        /// continue apply the Inventory pair.
        /// </summary>
        public Color SkyWorld;
        public Color BgInventory;
        public Color SkyInventory;
        // Lights.
        public Color WorldColor;
        /// <summary>
        /// SGame.resetColors applies these light values at the start of every color reset.
        /// </summary>
        public float WorldIntensity;
        public Color StarsColor;
        public Color ObstacleColor;
        public float ObstacleIntensity;
    }

    // Global settings.
    public GSettings Settings;

    // Global transforms.
    public Transform[] Pauseable;
    // Club.
    public Inventory inventory;
    public UI ui;
    public WaveUI waveUI;
    public Dialogs dialog;
    public Cameras cam;
    public Lights lgt;
    public World world;
    public StartupElements startupElements;
    public Bonuses bonus;
    public Fx fx;
    public Cache cache;
    public Colors color;
}
