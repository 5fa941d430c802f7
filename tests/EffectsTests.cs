/*
 * Exercises the game's visual effects and debug tools end to end: each test builds a fresh
 * GameRun, types player commands, then reads the live scene, such as star positions, light
 * colours, trail meshes, camera roll and zoom, log lines and pool children. Each run sits in a
 * using, so its Dispose runs frames and resets the engine before the next test starts. Checks that
 * depend on timing go through WaitFor with a seconds budget, so a slow effect fails with the
 * assertion's message instead of hanging.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16 and 17: background and effects, and the debug tools.</summary>
public class EffectsTests
{
    /// <summary>
    /// Counts by activeSelf, so a child counts even if its parent is inactive; this reads shield
    /// power as lit elements and tells when a pool has no free element left.
    /// </summary>
    static int ActiveChildren(Transform t) => Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).gameObject.activeSelf);

    /// <summary>The height the trail's mesh spans.</summary>
    static float TrailSpan(XTrail trail)
    {
        // The span is the highest vertex y minus the lowest; a flat trail gives 0, and an empty
        // vertex array makes Max throw.
        Vector3[] v = trail.MeshFilter.mesh.vertices;
        return v.Max(p => p.y) - v.Min(p => p.y);
    }

    [Fact]
    public void StarsArePushedByTheWavesDeathAndDriftBack()
    {
        using var game = new GameRun();
        // Opening the inventory and backing out fills the starfields before the stars are
        // collected.
        game.Do("offline", "tap ButtonInventory", "wait 1", "key Escape", "wait 1");
        // StarStreak is a Star too, and it is checked on its own for moving at Play, so it stays
        // out of the set whose drift home is measured.
        Star[] stars = SGame.go.world.Starfields.GetComponentsInChildren<Star>().Where(s => !(s is StarStreak)).ToArray();
        Assert.NotEmpty(stars);
        Vector3[] home = stars.Select(s => s.position()).ToArray();
        // The largest distance of any star from its home slot; the Where uses Unity's bool test to
        // skip destroyed stars.
        float Moved() => Enumerable.Range(0, stars.Length).Where(i => stars[i]).Max(i => (stars[i].position() - home[i]).magnitude);

        StarStreak streak = SGame.go.world.Starfields.GetComponentInChildren<StarStreak>();
        Vector3 streakAt = streak.Body.position;
        game.Do("tap ButtonPlay");
        // The streak's body has already moved by the end of the Play tap.
        Assert.NotEqual(streakAt, streak.Body.position);
        Assert.True(game.WaitFor(() => Moved() > 1, 60), "the wave's death pushes stars away");
        Assert.False(SGame.inGame());
        // A second push while the stars drift back: they still settle at home.
        Star pushed = stars.Where(s => s).OrderByDescending(s => (s.position() - home[System.Array.IndexOf(stars, s)]).magnitude).First();
        SGame.go.world.Starfields.explode(pushed.position() + Vector3.right, 10);
        // Settling means every surviving star is back within 0.01 of home inside 5 seconds.
        Assert.True(game.WaitFor(() => Moved() < 0.01f, 5), "the stars drift back");
    }

    [Fact]
    public void PlayExplodesIntoDebrisAndTheFlightShowsItsFx()
    {
        using var game = new GameRun();
        App.setTutorialPlayed(true);
        // One flight of StartupShield gives the wave its three shield elements, checked below.
        SGame.go.bonus.StartupShield.setSaveData(new InventoryBonus.SaveData { FlightsLeft = 1 });
        Light obstacles = SGame.go.lgt.Obstacles.handle();
        // from is the world's obstacle colour and to is sequence 1's, so the light's slide can be
        // followed.
        Color from = SGame.go.color.ObstacleColor, to = SGame.go.world.Generator.Track.sequence(1).ObstacleColor;
        game.Do("tap ButtonPlay");
        Renderer flash = SGame.go.fx.Flash.Renderer;
        Assert.True(flash.gameObject.activeSelf);
        // On the Play frame the flash is shown, not black, and debris sits under FxRoot.
        Assert.NotEqual(Color.black, flash.material.color);
        Assert.NotEmpty(SGame.go.world.FxRoot.GetComponentsInChildren<ObstacleDebri>());

        Assert.True(game.WaitFor(() => SGame.world.el.Wave, 2));
        XWave wave = SGame.world.el.Wave;
        XShieldHex shield = (XShieldHex)wave.Shield;
        Assert.Equal(3, ActiveChildren(shield.Elements));
        Assert.True(shield.Glow.gameObject.activeSelf);

        // The flight starts in the world's colours; entering the sequence slides them to its own.
        Assert.True(game.WaitFor(() => SGame.inGame() && obstacles.color.Equals(from), 2), "the world's colours");
        Assert.True(game.WaitFor(() => !obstacles.color.Equals(from), 5), "the sequence is entered");
        // Changed yet not at to: the colour slides instead of jumping.
        Assert.NotEqual(to, obstacles.color);

        // Sparks are off while on the track and on 0.2 seconds after leaving it.
        Assert.True(game.WaitFor(() => wave.onTrack() && !wave.Sparks.gameObject.activeSelf, 5), "no sparks on the track");
        Assert.True(game.WaitFor(() => !wave.onTrack(), 5), "the wave flies off the track");
        game.Do("wait 0.2");
        Assert.True(wave.Sparks.gameObject.activeSelf, "sparks off the track");

        game.Do("wait 1");
        // After one more second the slide has reached to, the flash is hidden and the debris
        // cleared.
        Assert.Equal(to, obstacles.color);
        Assert.False(flash.gameObject.activeSelf, "the flash fades out");
        Assert.Empty(SGame.go.world.FxRoot.GetComponentsInChildren<ObstacleDebri>());

        Assert.True(TrailSpan(wave.Trails[0]) > 1, "the trail follows the wave");
        int vertices = wave.Trails[0].MeshFilter.mesh.vertexCount;
        game.Do("hold left", "wait 0.2", "release");
        // A held turn adds vertices to the trail's mesh.
        Assert.True(wave.Trails[0].MeshFilter.mesh.vertexCount > vertices, "a turn bends the trail");

        Assert.True(game.WaitFor(() => shield.power() < 3, 20), "an obstacle hits the shield");
        // After a hit the lit elements match the shield's power, e.g. 2 of 3.
        Assert.Equal(shield.power(), ActiveChildren(shield.Elements));
    }

    [Fact]
    public void TheCameraRocksUnlessBalanceIsOn()
    {
        // How far the camera's roll and zoom wander once the sequence's own camera command is over.
        float Rocking(bool balance)
        {
            using var game = new GameRun();
            // Seeding after the constructor's own seed gives both calls the same draws, so Balance
            // is the only difference between them.
            com.rand.seed(7);
            App.setTutorialPlayed(true);
            if (balance)
                SGame.go.bonus.Balance.setSaveData(new InventoryBonus.SaveData { FlightsLeft = 2 });
            game.Do("tap ButtonPlay");
            Assert.True(game.WaitFor(() => SGame.go.cam.World.mode() == XCamera.Mode.RockNRoll, 5), "the sequence rocks the camera");
            game.Do("wait 0.3");
            XCamera cam = SGame.go.cam.World;
            float roll = cam.getRoll(), zoom = cam.getZoom(), wander = 0;
            game.WaitFor(() =>
            {
                // Wander adds the roll change in degrees, with DeltaAngle so 359 to 1 counts as 2,
                // to the zoom change times 100, and keeps the maximum; e.g. a 0.5 degree roll and
                // a 0.003 zoom change give 0.8.
                wander = System.Math.Max(wander, System.Math.Abs(Mathf.DeltaAngle(roll, cam.getRoll())) + System.Math.Abs(cam.getZoom() - zoom) * 100);
                return !SGame.inGame();
            }, 30);
            return wander;
        }
        Assert.True(Rocking(false) > 1, "rock'n'roll moves the camera");
        Assert.True(Rocking(true) < 0.01f, "no rock'n'roll with Balance");
    }

    [Fact]
    public void OnScreenLogFrameRateAndVersionTag()
    {
        using var game = new GameRun();
        game.Do("wait 1", "tap ButtonCM", "wait 1.1");
        Transform lines = GameObject.Find("DebugLog").transform.Find("Lines");
        Assert.Contains(Enumerable.Range(0, lines.childCount), i => lines.GetChild(i).GetComponent<TextMesh>().text.StartsWith("OpenURL: "));
        // The measured rate must lie within 59 to 61 and the label must start with "FPS 6".
        Assert.InRange(Object.FindObjectOfType<axFrameRateCounter>().rate(), 59f, 61f);
        Assert.StartsWith("FPS 6", GameObject.Find("FrameRateLabel").GetComponent<TextMesh>().text);
        Assert.Equal(Application.version, GameObject.Find("VersionTag").GetComponent<TextMesh>().text);

        // Once the log is gone, a message makes no line.
        Object.Destroy(GameObject.Find("DebugLog"));
        // Object.Destroy takes effect at the end of a frame, so a frame must pass before logging.
        game.Do("wait 0.1");
        int made = Object.FindObjectsOfType<axLogLine>().Length;
        Debug.Log("after the log");
        Assert.Equal(made, Object.FindObjectsOfType<axLogLine>().Length);
    }

    [Fact]
    public void DebugKeysChangeGameSpeedAndRollTheCamera()
    {
        using var game = new GameRun();
        game.Do("key Equals", "key Equals");
        // Two Equals presses give 1.5, a step of 0.25 from 1; Minus takes one step back and Alpha0
        // sets 1.
        Assert.Equal(1.5f, com.time.speed());
        game.Do("key Minus");
        Assert.Equal(1.25f, com.time.speed());
        game.Do("key Alpha0");
        Assert.Equal(1f, com.time.speed());

        game.Do("key Q", "wait 0.1");
        Assert.Equal(15, SGame.go.cam.World.getRoll(), 2);
        game.Do("key E", "key E", "wait 0.1");
        // One Q rolls to 15 and two E presses reach -15, read through DeltaAngle because the roll
        // comes back as 345.
        Assert.Equal(-15, Mathf.DeltaAngle(0, SGame.go.cam.World.getRoll()), 2);
    }

    [Fact]
    public void ButtonSequencePicksTheSequenceToPlay()
    {
        using var game = new GameRun();
        game.Do("tap ButtonSettings", "wait 1", "tap ButtonSequence2", "wait 1");
        Assert.True(SGame.go.dialog.Intro.ready());
        // Picking a sequence in settings returns to the menu and logs its name.
        Assert.True(game.Logged("SequenceDrift"));
        game.Do("tap ButtonPlay");
        Assert.True(game.WaitFor(() => SGame.lastSequenceIdPlayed() == 2, 5), "the flight starts in the picked sequence");
    }

    [Fact]
    public void AudioSourceToggleMutesItsSource()
    {
        using var game = new GameRun();
        game.Do("tap ButtonSettings", "wait 1");
        TextMesh caption = GameObject.Find("ButtonToggleTrack").GetComponentInChildren<TextMesh>();
        Assert.Equal("X Track", caption.text);
        game.Do("tap ButtonToggleTrack");
        Assert.True(SCom.go.aud.Track.muted());
        // The caption's first character shows the state: X while playing, _ while muted.
        Assert.Equal("_ Track", caption.text);
        game.Do("tap ButtonToggleTrack");
        Assert.False(SCom.go.aud.Track.muted());
    }

    [Fact]
    public void EveryPooledElementIsBackAfterAFlight()
    {
        using var game = new GameRun();
        game.Do("offline");
        game.FlyToEnd();
        int checks = game.Log.Count(l => l.Contains("cache group(s) checked"));
        // Earlier check lines are counted first, so only a check made after this flight passes.
        Assert.True(game.WaitFor(() => game.Log.Count(l => l.Contains("cache group(s) checked")) > checks, 10), "the menu checks the caches");
        Assert.EndsWith(" 0 warning(s) found.", game.Log.Last(l => l.Contains("cache group(s) checked")));

        // A pooled element that does not come back is reported.
        CacheGroup pool = SGame.go.cache.Root.GetComponentsInChildren<CacheGroup>()[0];
        // Detaching one child leaves the pool one below its Capacity, which the check reports.
        pool.transform.GetChild(0).SetParent(null);
        SGame.checkCacheConsistency();
        Assert.True(game.Logged("Cache group '" + pool.name + "' capacity (" + (pool.Capacity - 1) + ") is not equal to nominal (" + pool.Capacity + ")"));

        // A pool with no free element left grows by the one it makes.
        while (ActiveChildren(pool.transform) < pool.transform.childCount)
            pool.get();
        Transform made = pool.get().transform;
        Assert.True(game.Logged("increasing capacity"));
        // The element made on growth is parented under the pool like the others.
        Assert.Equal(pool.transform, made.parent);
    }
}
