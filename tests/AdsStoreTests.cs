/*
 * Exercises the game's ad and store code end to end. Each test starts a GameRun, drives it with
 * taps and waits through Do or polls with WaitFor, and then checks the state of Ads, AppLovin,
 * axUIManager and App. The ad tests first wait for both ad kinds to preload. The store test reuses
 * one run's data folder to show that a purchase persists, then starts a fresh run to show a
 * restore.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Jobs 14 and 15: ads and the store.</summary>
public class AdsStoreTests
{
    /// <summary>A run at the menu once the ads it asked for have loaded.</summary>
    static GameRun WithAds()
    {
        var game = new GameRun();
        // Fails at once if the interstitial and the rewarded video are not both ready within the
        // wait limit.
        Assert.True(game.WaitFor(() => SCom.ads.videoReady() && SCom.ads.rewardedVideoReady(), 1), "the ads are preloaded");
        return game;
    }

    /// <summary>
    /// Delivers an event string straight to the listener object's onAppLovinEventReceived handler,
    /// so a test can raise events without any ad playing.
    /// </summary>
    static void AppLovinSends(string e) => GameObject.Find("AppLovinAdListener").SendMessage("onAppLovinEventReceived", e);

    [Fact]
    public void AnInterstitialEndsEveryEighthFlightCountedOnce()
    {
        using var game = WithAds();
        // Flights 1 to 7 must not trigger an ad. The eighth must trigger one, and the ninth starts
        // a new count.
        for (int flight = 1; flight < 8; flight++)
        {
            App.addFlight();
            Assert.False(SCom.ads.handleGameEnd());
            // A second call for the same flight number must not advance the count; otherwise the
            // interstitial would come after four flights.
            Assert.False(SCom.ads.handleGameEnd(), "the same flight counts once");
        }
        App.addFlight();
        Assert.True(SCom.ads.handleGameEnd());
        // The preloaded interstitial being used up is the sign that it was shown.
        Assert.False(AppLovin.HasPreloadedInterstitial(), "the interstitial is shown");
        game.Do("wait 0.5");
        Assert.False(axUIManager.inputEnabled(), "no input while the interstitial shows");
        Assert.True(game.WaitFor(() => axUIManager.inputEnabled(), 3), "input comes back when it closes");

        App.addFlight();
        Assert.False(SCom.ads.handleGameEnd(), "the count starts again");
    }

    [Fact]
    public void ARewardedAdIsForcedAfterTenMinutes()
    {
        using var game = WithAds();
        // Ten minutes of play: the clock Ads reads (DateTime.Now) is set back instead of waited.
        typeof(Ads).GetField("LastTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SCom.ads, DateTime.Now.AddSeconds(-600));
        Assert.True(SCom.ads.handleGameEnd());
        Assert.False(AppLovin.IsIncentInterstitialReady(), "the rewarded ad is shown");
        Assert.False(axUIManager.inputEnabled());
        Assert.True(game.WaitFor(() => axUIManager.inputEnabled(), 3), "input comes back when the video ends");
        // The ad just shown resets the timer, so an immediate next game end shows nothing.
        Assert.False(SCom.ads.handleGameEnd(), "the ten minutes start again");
    }

    [Fact]
    public void AppLovinEventsBecomeVideoAndRewardCalls()
    {
        using var game = WithAds();
        int success = 0, failure = 0;
        // The three arguments are the success callback, an unused middle callback and the failure
        // callback.
        Assert.True(SCom.ads.showRewardedVideoAd(() => success++, null, () => failure++));
        game.Do("wait 0.5");
        Assert.False(axUIManager.inputEnabled(), "no input while the video plays");
        Assert.True(game.WaitFor(() => success == 1, 3), "the approved reward");
        Assert.True(axUIManager.inputEnabled());
        Assert.Equal(0, failure);

        AppLovinSends("REWARDREJECTED");
        AppLovinSends("REWARDTIMEOUT");
        // The two events together bring failure from 0 to 2, while success stays at 1.
        Assert.Equal(2, failure);
        axUIManager.enableInput(false);
        // VIDEOSTOPPED must turn input back on without counting as a failure.
        AppLovinSends("VIDEOSTOPPED");
        Assert.True(axUIManager.inputEnabled());
        Assert.Equal(2, failure);
    }

    [Fact]
    public void AFullVersionPurchaseIsSavedAndRestoredOnANewInstall()
    {
        string folder;
        using (var game = new GameRun())
        {
            folder = game.DataFolder;
            Assert.True(game.Logged("2 product(s) set up { inventory.adfree, inventory.crystals.pack1 }"));
            Assert.True(IAPStore.loaded());
            // The listener is a private static field, so it is read through reflection.
            var listener = (IAPStoreListener)typeof(IAPStore).GetField("Listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(listener.loaded() && !listener.loading(), "the store's listener is loaded too");
            // Switched on before the taps that reach the purchase.
            UnityPurchasing.ApprovePurchases = true;
            game.Do("tap ButtonInventory", "wait 1", "tap ButtonSectionBonuses", "wait 1", "tap BonusButton0", "wait 1", "tap ButtonActivateItem", "wait 1");
            Assert.Equal("Full Version", SGame.go.dialog.Purchase.Title.text);
            Assert.True(App.fullVersion());
            // Buying the full version must also top up continues to the per-flight setting.
            Assert.Equal(SGame.set.ContinuesPerFlight, App.continuesLeft());
        }
        // Passing the first run's folder makes this run read the data it saved.
        using (var again = new GameRun(folder))
            Assert.True(App.fullVersion(), "the purchase is saved");

        // A run without a folder starts without the purchase, which only the restore button brings
        // back.
        using var newInstall = new GameRun();
        Assert.False(App.fullVersion());
        newInstall.Do("tap ButtonSettings", "wait 1", "tap ButtonRestorePurchases", "wait 1");
        Assert.Equal("Restored: Full Version", SGame.go.dialog.Restore.Message.text);
        Assert.True(App.fullVersion());
    }
}
