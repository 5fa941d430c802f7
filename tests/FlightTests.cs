/*
 * Drives whole flights through GameRun. takeOff taps a menu button and waits until the wave is
 * under control; the tests then steer with held touches, swipes and arrow keys, run the wave off
 * the track, let obstacles hit it, and go through the continue, restart, pause and home paths.
 * Assertions read the wave (direction, shield, distance), App's counters (score, hi-score, flight
 * number, continues) and whether each dialog is ready. Wave is read anew from SGame on every use,
 * so after the wave dies it yields null, which the tests check with Unity's bool test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
    static XWave Wave => SGame.world.el.Wave;

    /// <summary>Taps Play and waits until the wave is under the player's control.</summary>
    static void takeOff(GameRun game, string button = "ButtonPlay")
    {
        game.Do("tap " + button);
        // Wave && guards the frames before a wave exists.
        Assert.True(game.WaitFor(() => Wave && Wave.controlled(), 5), "the wave flies under control");
    }

    /// <summary>
    /// True when any component of type T lies under FxRoot; this finds debris, explosions and the
    /// hi-score line.
    /// </summary>
    static bool underFx<T>() where T : Component => SGame.go.world.FxRoot.GetComponentsInChildren<T>().Length > 0;

    [Fact]
    public void FirstFlightPlaysTheDemoThenScoresTheDistance()
    {
        using var game = new GameRun();
        takeOff(game);
        // Unity appends "(Clone)" to an instantiated prefab's name, so this names the last-played
        // wave's prefab.
        Assert.Equal(SGame.go.inventory.WavesIndex.item(App.lastPlayedWave()).WavePrefab.name + "(Clone)", Wave.name);
        Assert.True(game.WaitFor(() => SGame.go.waveUI.TutorialInfoTag.Root.gameObject.activeSelf, 2), "the demo's hint shows");
        Assert.Equal(GSequence.TrackType.Demo, SGame.lastSequencePlayed().Type);
        // The first flight is the Demo sequence and starts at a score of 0.
        Assert.Equal(0, App.score());

        // The track ahead holds tiles of several kinds, each in its sequence's activator.
        Assert.True(game.WaitFor(() => SGame.go.world.EnvironmentRoot.GetComponentsInChildren<CellElement>()
            .Select(c => c.GetType()).Distinct().Count() >= 4, 3), "tiles of several kinds");
        // Every tile on the track has a sequence activator.
        Assert.All(SGame.go.world.EnvironmentRoot.GetComponentsInChildren<CellElement>(), c => Assert.NotNull(c.sequenceActivator()));

        Assert.True(game.WaitFor(() => SGame.lastSequenceIdPlayed() == 1, 5), "the next sequence is entered");
        Assert.StartsWith("MarkerCrystalRun", SGame.go.waveUI.SequenceIndicator.MarkerRoot.GetChild(0).name);
        Assert.False(SGame.go.waveUI.TutorialInfoTag.Root.gameObject.activeSelf);
        Assert.True(App.tutorialPlayed());
        // Once sequence 1 is entered, the hint is hidden, the tutorial is marked played and
        // crystals are counted.
        Assert.True(App.hxAmount() > 0, "the demo's crystals are collected");
        // With no earlier flight there is no hi-score to mark.
        Assert.False(underFx<HiScoreLine>(), "no hi-score yet");

        game.Do("wait 1");
        Assert.True(App.score() > 10, "the distance is the score");
        // The score is the wave's flight distance exactly.
        Assert.Equal(Wave.flightDistance(), App.score());
        Assert.True(SGame.go.waveUI.FlightMeter.Root.gameObject.activeSelf);
        // The meter shows the score as 12'05 (a frame behind).
        float shown = float.Parse(SGame.go.waveUI.FlightMeter.Distance.text.Replace("'", "."), System.Globalization.CultureInfo.InvariantCulture);
        // The shown value may lag screenScore by up to 0.05.
        Assert.InRange(shown, App.screenScore() - 0.05f, App.screenScore());
    }

    [Fact]
    public void HeldTouchesSwipesAndKeysSteer()
    {
        using var game = new GameRun();
        takeOff(game);
        game.Do("hold left");
        // A held side moves the direction 60 from the 90 it has on release: 150 for left, 30 for
        // right.
        Assert.Equal(150, Wave.direction());
        game.Do("release");
        Assert.Equal(90, Wave.direction());
        game.Do("hold right");
        Assert.Equal(30, Wave.direction());
        game.Do("release");

        // A flick to the right from the left half: the held touch alone would turn left.
        Input.SetTouch(new Vector2(Screen.width * 0.25f, Screen.height * 0.5f), TouchPhase.Began);
        Engine.Frame();
        for (int i = 1; i <= 3; i++)
        {
            // Three moves of 60 pixels to the right, 180 in all, make a swipe that wins over the
            // held left touch.
            Input.SetTouch(new Vector2(Screen.width * 0.25f + 60 * i, Screen.height * 0.5f), TouchPhase.Moved);
            Engine.Frame();
        }
        Assert.Equal(30, Wave.direction());
        Input.SetTouch(Vector2.zero, TouchPhase.Ended);
        Engine.Frame();
        Assert.Equal(90, Wave.direction());

        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.Frame();
        Engine.Frame();
        // The left key is checked after two frames, the right key after one.
        Assert.Equal(150, Wave.direction());
        Input.SetKey(KeyCode.LeftArrow, false);
        Engine.Frame();
        Assert.Equal(90, Wave.direction());
        Input.SetKey(KeyCode.RightArrow, true);
        Engine.Frame();
        Assert.Equal(30, Wave.direction());
        Input.SetKey(KeyCode.RightArrow, false);
        Engine.Frame();
        Assert.Equal(90, Wave.direction());
    }

    [Fact]
    public void OffTheTrackTheSpaceShieldDrainsUntilTheWaveDies()
    {
        using var game = new GameRun();
        takeOff(game);
        // Something else overlapping the wave on the track is not taken for the track.
        Assert.True(game.WaitFor(() => Wave.onTrack(), 3), "the wave is on the track");
        // A trigger of radius 50 placed on the body's contact point overlaps the wave along with
        // the track.
        CircleCollider2D other = new GameObject("Other").AddComponent<CircleCollider2D>();
        other.isTrigger = true;
        other.radius = 50;
        other.transform.position = Wave.BodyContact.transform.position;
        game.Do("wait 0.1");
        // The collider the body reports is still the one tagged Track.
        Assert.True(Wave.BodyContact.stayCollider().CompareTag("Track"));
        Object.Destroy(other.gameObject);

        game.Do("hold left");
        Assert.True(game.WaitFor(() => !Wave.onTrack(), 3), "the wave leaves the track");
        float shield = Wave.spaceShield();
        game.Do("wait 0.3");
        Assert.True(Wave.spaceShield() < shield, "the space shield drains");
        // A draining shield moves the energy bar left of 0.
        Assert.True(SGame.go.waveUI.EnergyIndicator.Bar.localPosition.x < 0, "the energy indicator shows it");
        Assert.True(game.WaitFor(() => !SGame.inGame(), 5), "the wave dies");
        Assert.True(game.Logged("out of Space Shield"));

        // It died in the demo: no flight counted, no continue offered.
        Assert.Equal(GSequence.TrackType.Demo, SGame.lastSequencePlayed().Type);
        // A death in the demo leaves the flight number at 0 and shows no continue dialog.
        Assert.Equal(0, App.flightNumber());
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 3), "the menu");
        Assert.False(SGame.go.dialog.Continue.gameObject.activeSelf);
    }

    [Fact]
    public void TheStartupShieldAbsorbsAnObstacleAndTheWaveFliesOn()
    {
        using var game = new GameRun();
        SGame.go.bonus.StartupShield.setSaveData(new InventoryBonus.SaveData { FlightsLeft = 1 });
        takeOff(game);
        Assert.Equal(3, Wave.Shield.power());
        Assert.True(game.WaitFor(() => Wave.Shield.power() < 3, 15), "an obstacle is hit");
        // One hit takes the shield from 3 to exactly 2, and the wave survives.
        Assert.Equal(2, Wave.Shield.power());
        Assert.True(underFx<ObstacleDebri>(), "the obstacle explodes");
        Assert.True(Wave.alive());

        Assert.True(game.WaitFor(() => SGame.lastSequenceIdPlayed() == 2, 5), "the wave flies on into Drift");
        game.Do("wait 0.3");
        // Checked to 3 decimal places once the wave has flown 0.3 seconds into sequence 2.
        Assert.Equal(1.2f, Wave.speed(), 3);
    }

    [Fact]
    public void LaterFlightSkipsTheDemoAndMarksTheHiScore()
    {
        using var game = new GameRun();
        game.FlyToEnd();
        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready(), 5), "the continue offer");
        // A restart after a finished flight skips the demo: the first marker is CrystalRun and the
        // hint is hidden.
        takeOff(game, "ButtonRestart");
        Assert.True(game.WaitFor(() => SGame.go.waveUI.SequenceIndicator.MarkerRoot.childCount > 0, 3), "a sequence is entered");
        Assert.StartsWith("MarkerCrystalRun", SGame.go.waveUI.SequenceIndicator.MarkerRoot.GetChild(0).name);
        Assert.False(SGame.go.waveUI.TutorialInfoTag.Root.gameObject.activeSelf);

        HiScoreLine line = SGame.go.world.FxRoot.GetComponentInChildren<HiScoreLine>();
        Assert.NotNull(line);
        float ahead = line.transform.position.y - Wave.Handle.position.y;
        // The line sits ahead of the wave by the hi-score minus the distance flown, within 1; e.g.
        // a hi-score of 40 with 5 flown puts it 34 to 36 ahead.
        Assert.InRange(ahead, App.hiScore() - Wave.flightDistance() - 1, App.hiScore() - Wave.flightDistance() + 1);
    }

    [Fact]
    public void EndOfFlightCountsItKeepsTheHiScoreAndOffersAContinue()
    {
        using var game = new GameRun();
        game.FlyToEnd();
        // The log entry before "Wave died." names the obstacle; with no such entry the index is -2
        // and the lookup throws.
        Assert.StartsWith("Wave hit with: 'Obstacle", game.Log[game.Log.IndexOf("Wave died.") - 1]);
        Assert.True(underFx<Explosion>(), "the wave explodes");
        Assert.Null(Wave);
        Assert.Equal(1, App.flightNumber());
        Assert.True(App.hiScore() > 0);
        Assert.Equal(App.score(), App.hiScore());
        // The last save must come after the first "> Ending the game." line.
        Assert.True(game.Log.FindLastIndex(l => l.Contains("App data saved")) > game.Log.FindIndex(l => l.Contains("> Ending the game.")), "settings saved");

        droid.gp.showLongestFlightLeaderboard();
        // The leaderboard gets the whole part times 100 plus the decimal part; a hi-score of 12
        // with decimal part 5 reports 1205.
        Assert.True(game.Logged("leaderboard " + droid.LeaderboardLongestFlightId + ": " + ((int)App.screenHiScore() * 100 + App.screenHiScoreDecimalPart())));

        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready(), 5), "the continue offer");
        Assert.True(SGame.go.dialog.Tiles.gameObject.activeSelf);
        Assert.Equal(1, SGame.go.dialog.Continue.MarkerRoot.childCount);
        // The continue offer shows the Tiles backdrop and one marker, with the menu hidden.
        Assert.False(SGame.go.dialog.Intro.gameObject.activeSelf);
    }

    [Fact]
    public void ContinueResumesRestartStartsAnewHomeGoesToTheMenu()
    {
        using var game = new GameRun();
        game.FlyToEnd();
        // The distance is kept so the continue can be compared against it.
        float distance = SGame.lastFlightDistance();
        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready() && SCom.ads.rewardedVideoReady(), 5), "the continue offer, an ad ready");
        Assert.True(SGame.go.dialog.Continue.VideoAdTag.gameObject.activeSelf);
        game.Do("tap ButtonContinue");
        // Input is disabled while the rewarded ad plays.
        Assert.False(axUIManager.inputEnabled(), "the ad plays first");
        Assert.True(game.WaitFor(() => Wave && Wave.controlled(), 5), "then the flight resumes");
        Assert.Equal(SGame.set.ContinuesPerFlight - 1, App.continuesLeft());
        // The first activator on the track is the last-played sequence, so the flight resumes
        // where it stopped.
        Assert.Equal(SGame.lastSequencePlayed().name, SGame.go.world.EnvironmentRoot.GetComponentsInChildren<SequenceActivator>()[0].name);
        game.Do("wait 0.5");
        Assert.True(App.score() >= distance, "from the distance reached");

        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready(), 15), "the offer again");
        takeOff(game, "ButtonRestart");
        Assert.Equal(SGame.set.ContinuesPerFlight, App.continuesLeft());
        // Restart restores the full continues and the score starts over.
        Assert.True(App.score() < distance, "from the start");

        Assert.True(game.WaitFor(() => SGame.go.dialog.Continue.ready(), 15), "the offer again");
        game.Do("key Escape");
        // Escape from the continue offer goes home.
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 3), "home: the menu");
        Assert.False(SGame.go.dialog.Continue.gameObject.activeSelf);
        Assert.False(SGame.go.dialog.Tiles.gameObject.activeSelf, "the backdrop is hidden too");
    }

    [Fact]
    public void PauseStopsWorldAndAudioUntilResumeOrHome()
    {
        using var game = new GameRun();
        App.setTutorialPlayed(true); // a counted flight
        takeOff(game);
        AudioSource music = SCom.go.aud.Track.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        game.Do("tap ButtonPause");
        assertPaused(game, music);
        game.Do("tap ButtonResume");
        Assert.True(game.WaitFor(() => !SGame.paused(), 2), "resumed");
        Assert.True(music.isPlaying);
        float y = Wave.Handle.position.y;
        game.Do("wait 0.2");
        Assert.True(Wave.Handle.position.y > y, "the wave flies on");

        // Steered off the track, the wave would die soon: home leaves the flight uncounted.
        game.Do("hold left", "wait 2.3", "release", "background", "foreground");
        // Going to the background pauses the flight as the pause button does.
        assertPaused(game, music);
        float still = Wave.Handle.position.y;
        game.Do("tap ButtonHome");
        // Passes only if the wave is gone without having moved while it still existed.
        Assert.True(game.WaitFor(() => !Wave || Wave.Handle.position.y != still, 3) && !Wave, "the world stays still until the menu clears it");
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 3), "home: the menu");
        Assert.False(SGame.inGame());
        Assert.False(SGame.paused());
        game.Do("wait 2");
        Assert.False(game.Logged("Wave died."));
        // Two more seconds with no death logged and the flight number still 0: home left the
        // flight uncounted.
        Assert.Equal(0, App.flightNumber());
        Assert.False(SGame.go.dialog.Continue.gameObject.activeSelf);
    }

    /// <summary>
    /// Checks the pause screen is ready, the paused flag is set, the music has stopped and the
    /// wave's height holds over 0.2 seconds.
    /// </summary>
    static void assertPaused(GameRun game, AudioSource music)
    {
        Assert.True(game.WaitFor(() => SGame.go.dialog.Pause.ready(), 2), "the pause screen");
        Assert.True(SGame.paused());
        Assert.False(music.isPlaying);
        float y = Wave.Handle.position.y;
        game.Do("wait 0.2");
        Assert.Equal(y, Wave.Handle.position.y);
    }
}
