/*
 * Static game controller. Awake fetches SGameGo and its settings. Update does nothing until
 * SCom.appInitialized() is true, then runs initializeGame once, and from the next frame on steps
 * the World. start begins a flight. end stops it and records the score, and after a delay either
 * resurrects through the continue dialog or returns to the intro. Both of those paths clear and
 * freeze the world inside a dialog callback. The static flags InGame, InWorld and Paused track the
 * session.
 */
using UnityEngine;

public class SGame : axMono
{
    public SGame()
    {
    }
    public static GSettings set = null;
    public static SGameGo go = null;
    public static World world = new World();

    private static SGame Inst = null;
    private static bool GameInitialized = false;
    private static bool InGame = false;
    private static bool InWorld = false;
    private static bool Paused = false;
    private static int LastSequenceIdPlayed = 0;
    private static float LastFlightDistance = 0.0f;

    /// <summary>
    /// Handed to the screen fader's hide call in initializeGame.
    /// </summary>
    static com.Action showPublisherIntro = () => { go.dialog.PublisherIntro.show(null, null, null); };

    static void initializeGame()
    {
            // The screen stays opaque while the cache groups are built, then hide runs with 0.5.
            go.ui.ScreenFader.showOpaque();
            initializeCacheGroups();
            go.ui.ScreenFader.hide(0.5f, showPublisherIntro);
    }
    static void initializeAccessObjects()
    {
        go = Inst.GetComponent<SGameGo>();
        set = go.Settings;
    }
    static void initializeCacheGroups()
    {
        // Used only for logging: each CacheGroup adds its Capacity after initialize, and each
        // CacheInitializer adds the value its initialize returns.
        int totalCapacity = 0;
        // CacheGroup.
        CacheGroup[] cgs = go.cache.Root.GetComponentsInChildren<CacheGroup>();
        foreach (CacheGroup cg in cgs)
        {
            cg.initialize();
            totalCapacity += cg.Capacity;
        }
        // CacheInitializer.
        CacheInitializer[] ciz = go.cache.Root.GetComponentsInChildren<CacheInitializer>();
        foreach (CacheInitializer ci in ciz)
        {
            totalCapacity += ci.initialize();
        }
        Debug.LogWarning("{ Total cache capacity: " + totalCapacity + " }");
    }
    // World.
    public static void pause(bool doPause)
    {
        // Pausing freezes the world and the Pauseable hierarchies, disables the pause buttons and
        // pauses audio; unpausing reverses each of these.
        Paused = doPause;
        world.pause(doPause);

        Proto.pauseHierarchies(go.Pauseable, doPause);
        // Disable/enable pause buttons.
        com.go.enableArray(go.ui.PauseContext, !doPause);
        // Pause audio.
        SCom.aud.pause(doPause);

        Debug.Log("-------------- Pause (" + Paused + ") --------------");
    }
    public static bool paused()
    {
        return Paused;
    }
    public static void setLastSequenceIdPlayed(int sequenceId)
    {
        LastSequenceIdPlayed = sequenceId;
        // Each played sequence id is also recorded as explored in the app settings.
        App.markSequenceExplored(LastSequenceIdPlayed);
    }
    public static int lastSequenceIdPlayed()
    {
        return LastSequenceIdPlayed;
    }
    public static GSequence lastSequencePlayed()
    {
        return go.world.Generator.Track.sequence(lastSequenceIdPlayed());
    }
    public static float lastFlightDistance()
    {
        return LastFlightDistance;
    }
    public static void setLastFlightDistance(float d)
    {
        LastFlightDistance = d;
    }
    /// <summary>
    /// Demo sequences never continue; otherwise a continue needs continuesLeft above 0, and that
    /// count is refilled to ContinuesPerFlight only by a full restart.
    /// </summary>
    public static bool canContinue()
    {
        if (lastSequencePlayed().Type == GSequence.TrackType.Demo)
        {
            Debug.Log("Will not continue in demo mode");
            return false;
        }
        if (App.continuesLeft() <= 0)
        {
            Debug.LogWarning("Will not continue. No continues left. Continues allowed per flight (" + set.ContinuesPerFlight + ").");
            return false;
        }
        return true;
    }
    public static void updateWaveUIContext()
    {
        go.waveUI.FlightMeter.updateUI();
        go.waveUI.TutorialInfoTag.updateUI();
        // Disable/enable pause buttons.
        com.go.enableArray(go.ui.PauseContext, InGame);
    }
    // Colors.
    public static void resetAndApplyWorldColors()
    {
        resetColors();
        go.cam.Starfield.slideBackgroundColor(go.color.BgWorld, 0);
        go.cam.Starfield.slideSkyColor(go.color.SkyWorld, 0);
    }
    public static void resetAndApplyInventoryColors()
    {
        resetColors();
        go.cam.Starfield.slideBackgroundColor(go.color.BgInventory, 0);
        go.cam.Starfield.slideSkyColor(go.color.SkyInventory, 0);
    }
    private static void resetColors()
    {
        go.lgt.World.slideColor(go.color.WorldColor, 0);
        go.lgt.World.slideIntensity(go.color.WorldIntensity, 0);
        go.lgt.Starfield.slideColor(go.color.StarsColor, 0);
        go.lgt.Obstacles.slideColor(go.color.ObstacleColor, 0);
        go.lgt.Obstacles.slideIntensity(go.color.ObstacleIntensity, 0);
        SCom.go.material.ObstacleKey0.reset(0);
    }
    //-------------- Debug.
    public static void checkCacheConsistency()
    {
        CacheGroup[] cgz = go.cache.Root.gameObject.GetComponentsInChildren<CacheGroup>();
        int warnings = 0;
        foreach (CacheGroup cgi in cgz)
        {
            // A group fails the check when its child count differs from its Capacity; clear() runs
            // this after emptying the world.
            if (cgi.Capacity != cgi.transform.childCount)
            {
                Debug.LogWarning("Cache group '" + cgi.gameObject.name + "' capacity (" + cgi.transform.childCount + ") is not equal to nominal (" + cgi.Capacity + ")");
                ++warnings;
            }
        }
        Debug.Log(cgz.Length + " cache group(s) checked for consistency. " + warnings + " warning(s) found.");
    }
    // Monocallbacks.
    private void Awake()
    {
        Inst = this;
        initializeAccessObjects();
    }
    private void Update()
    {
        // Game setup waits for SCom's app setup; after the frame that runs initializeGame, every
        // later frame updates the world.
        if (GameInitialized)
        {
            world.update();
        }
        else if (SCom.appInitialized())
        {
            initializeGame();
            GameInitialized = true;
        }
    }
    // Interfaces.
    public static void intro()
    {
        Debug.Log("> Intro.");
        // The second argument is the callback that resets the scene: pause(false) unpauses
        // everything, then world.pause(true) keeps only the world frozen behind the intro, with
        // inventory colors applied.
        go.dialog.Intro.show(null, () =>
        {
            clear();
            pause(false);
            world.pause(true);
            updateWaveUIContext();
            go.cam.World.reset();
            resetAndApplyInventoryColors();
        }, null);
        SCom.ads.preload();
    }
    public static void resurrect(bool showContinueAd)
    {
        Debug.Log("> Continue.");
        // Tiles are shown first; their callback opens the continue dialog, telling it whether to
        // use an ad, and then resets the scene as intro() does.
        go.dialog.Tiles.show(null, () =>
        {
            go.dialog.Continue.useAd(showContinueAd);
            go.dialog.Continue.show(null, null, null);
            clear();
            pause(false);
            world.pause(true);
            updateWaveUIContext();
            go.cam.World.reset();
            resetAndApplyInventoryColors();
        }, null);
    }
    public static void start(bool fullRestart = true)
    {
        Debug.Log("> Start. Flight: " + App.flightNumber());
        InWorld = true;
        InGame = true;
        // A full restart refills continues and zeroes the last flight distance, while a continue
        // (false) keeps both; the score is reset in either case.
        if (fullRestart)
        {
            App.setContinuesLeft(set.ContinuesPerFlight);
        }

        App.setLastPlayedTimeNow();
        App.resetScore();
        if (fullRestart)
        {
            setLastFlightDistance(0);
        }

        pause(false);
        go.cam.World.reset();
        resetAndApplyWorldColors();
        world.pause(false);
        go.world.Generator.reset(fullRestart);
        go.world.Generator.enableStartupElements(false);
        go.world.Starfields.gameObject.SetActive(true);

        // The starting wave is the WavesIndex entry for the last played wave, placed
        // WaveStartOffset ahead.
        go.world.Generator.createXWaveWhenStarted(go.inventory.WavesIndex.item(App.lastPlayedWave()).WavePrefab, set.WaveStartOffset);

        SCom.go.sound.SparkPowerup.play(null);
        // The camera jumps to StartupZoom, then returns to DefaultZoom over the length of the
        // power-up sound clip.
        go.cam.World.zoom(set.StartupZoom, 0);
        go.cam.World.zoom(go.cam.World.DefaultZoom, SCom.go.sound.SparkPowerup.Clip.length);

        go.ui.WaveGroupAnimation.Play("Show");
        updateWaveUIContext();
        go.waveUI.SequenceIndicator.resetUI();
        App.saveSettings();
    }
    public static void end(bool natural, float delay = 0)
    {
        InGame = false;
        Debug.Log("> Ending the game.");
        world.pause(true);
        SCom.go.aud.Track.setVolume(0, 0);

        go.waveUI.EnergyIndicator.resetOffset();
        go.waveUI.FlightMeter.hide();
        go.waveUI.TutorialInfoTag.hide();
        updateWaveUIContext();

        // On a natural end, only Default sequences count as a flight, and the hi-score is fixed
        // and submitted; any other end zeroes the score.
        if (natural)
        {
            if (lastSequencePlayed().Type == GSequence.TrackType.Default) // Count only non-demo full flights.
            {
                App.addFlight();
            }
            App.fixHiScore();
            App.submitScore();
        }
        else
        {
            App.setScore(0);
        }
        App.saveSettings();

        // After the delay: with continues allowed on a natural end, the full version resurrects
        // without an ad; online, the continue ad is used only when handleGameEnd returns false;
        // offline, the game returns to the intro.
        Delayed.run(delay, () =>
        {
            if (canContinue() && natural)
            {
                if (App.fullVersion())
                {
                    resurrect(false);
                }
                else if (App.internetPresent())
                {
                    bool showContinueAd = !SCom.ads.handleGameEnd();
                    resurrect(showContinueAd);
                }
                else
                {
                    intro();
                }
            }
            else
            {
                intro();
            }
        });
    }
    public static void clear()
    {
        // InGame is left unchanged here, because end() clears it.
        InWorld = false;
        world.unregisterAllElements();
        world.destroyXWave();
        world.clearEnvironment();
        // Debug.
        checkCacheConsistency();
    }
    public static bool inGame()
    {
        return InGame;
    }
    public static bool inWorld()
    {
        return InWorld;
    }
}
