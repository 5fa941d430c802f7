/*
 * Drives the menu buttons of a running game through GameRun and checks App's stored flags, the
 * settings dialog's message text, the save file and the log. Each test starts its own GameRun
 * inside a using, so the run is disposed at the end. Tests that check persistence dispose a first
 * run before opening a second on the same DataFolder, so the second loads what the first wrote. Do
 * takes taps by button name mixed with waits and network switches, and runs them in the order
 * given.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11-13 and 18: settings, leaderboard, the publisher's page and the iOS purchase button.</summary>
public class MenuTests
{
    /// <summary>
    /// Text of the settings dialog's message label, which each toggle below overwrites.
    /// </summary>
    static string Message => SGame.go.dialog.Settings.Message.text;

    /// <summary>
    /// Reads the settings file of run folder "1" under the data folder, so a test can compare its
    /// text before and after a tap.
    /// </summary>
    static string SaveFile(GameRun game) => File.ReadAllText(Path.Combine(game.DataFolder, "1", App.SettingsFileName));

    [Fact]
    public void MusicAndSoundTogglesAreSavedAtOnce()
    {
        string folder;
        using (var game = new GameRun())
        {
            // Kept so the second run below opens the same data.
            folder = game.DataFolder;
            game.Do("tap ButtonSettings", "wait 1");
            // Read after the dialog opens, so a change seen afterwards comes from the toggle tap
            // alone.
            string before = SaveFile(game);
            game.Do("tap ButtonToggleMusic");
            Assert.False(App.musicEnabled());
            Assert.Equal("Music Off", Message);
            Assert.NotEqual(before, SaveFile(game));
            game.Do("tap ButtonToggleSounds");
            Assert.False(App.soundsEnabled());
            Assert.Equal("SFX Off", Message);
        }
        // The first run is disposed by now; this run must find both flags off in what was saved.
        using (var again = new GameRun(folder))
        {
            Assert.False(App.musicEnabled());
            Assert.False(App.soundsEnabled());
            again.Do("tap ButtonSettings", "wait 1", "tap ButtonToggleMusic");
            Assert.True(App.musicEnabled());
            Assert.Equal("Music On", Message);
        }
    }

    [Fact]
    public void TutorialResetPlaysTheTutorialAndTheBonusHintAgain()
    {
        using var game = new GameRun();
        // On a fresh run the reset button first reports the tutorial as played, the "Tutorial Off"
        // state.
        game.Do("tap ButtonSettings", "wait 1", "tap ButtonResetTutorial");
        Assert.True(App.tutorialPlayed());
        Assert.Equal("Tutorial Off", Message);

        // Set beforehand so the second tap can be seen clearing it along with the tutorial flag.
        App.setInventoryBonusDialogUsed(true);
        game.Do("tap ButtonResetTutorial");
        Assert.False(App.tutorialPlayed());
        Assert.False(App.inventoryBonusDialogUsed());
        Assert.Equal("Tutorial On", Message);
    }

    [Fact]
    public void RestorePurchasesNeedsInternetAndALoadedStore()
    {
        using var game = new GameRun();
        // The dialog's message answers before any store check while offline.
        game.Do("tap ButtonSettings", "wait 1", "offline", "tap ButtonRestorePurchases");
        Assert.Equal("No Internet connection!", Message);

        game.Do("online");
        // The store has not answered its initialization yet.
        typeof(IAPStore).GetField("Loaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        game.Do("tap ButtonRestorePurchases");
        Assert.Equal("Store not loaded", Message);
        // Refused with "Store not loaded", so the restore dialog never becomes ready.
        Assert.False(SGame.go.dialog.Restore.ready());

        typeof(IAPStore).GetField("Loaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        game.Do("tap ButtonRestorePurchases", "wait 1");
        Assert.True(SGame.go.dialog.Restore.ready());
        Assert.True(game.Logged("Restore: "));
    }

    [Fact]
    public void StatsReconnectsAndShowsTheScoreSubmittedAtTheFlightsEnd()
    {
        using var game = new GameRun();
        // Offline for the flight; reaching the leaderboard below still needs a connection made by
        // the Stats button.
        game.Do("offline");
        game.FlyToEnd();
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 10));
        // Score as whole hundredths, e.g. 3 and decimal part 72 give 372, the form the leaderboard
        // log line uses.
        long submitted = (int)App.screenHiScore() * 100 + App.screenHiScoreDecimalPart();
        Assert.True(submitted > 0);

        // Disconnected so the first Stats tap has to reconnect; only the second tap opens the
        // leaderboard and logs the score.
        droid.gp.disconnect();
        game.Do("tap ButtonStats", "wait 1");
        Assert.True(droid.gp.connected());
        game.Do("tap ButtonStats");
        Assert.True(game.Logged("leaderboard " + droid.LeaderboardLongestFlightId + ": " + submitted));
    }

    [Fact]
    public void GameCenterCallsRunOnTheStandIn()
    {
        using var game = new GameRun();
        ios.initialize();
        ios.gc.reinitialize();
        game.Do("wait 0.1");
        Assert.True(ios.gc.playerAuthenticated());
        // Score 3.72 must reach the log unchanged, with the ":" and id format checked below.
        ios.gc.submitScore(3.72);
        ios.gc.showLeaderboards();
        Assert.True(game.Logged("Game Center leaderboard " + ios.gc.LeaderboardId + ": 3.72"));
    }

    [Fact]
    public void CMOpensThePublishersPage()
    {
        using var game = new GameRun();
        game.Do("tap ButtonCM");
        Assert.True(game.Logged("OpenURL: http"));
    }

    [Fact]
    public void IOSPurchaseButtonIsAnsweredUnpaid()
    {
        using var game = new GameRun();
        game.Do("tap ButtonSettings", "wait 1", "tap ButtonBuyItem1", "wait 0.1");
        // The purchase is answered as failed, so the full version stays locked.
        Assert.True(game.Logged("iOS store: transaction of inventory.adfree failed"));
        Assert.False(App.fullVersion());
    }
}
