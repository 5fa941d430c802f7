/*
 * Shows interstitial and rewarded video ads through two ad SDKs and decides at each game end
 * whether one is due. initialize resets the counters and, on Android API 19 or later, registers
 * the MNectar callbacks. handleGameEnd adds finished flights and elapsed wall-clock seconds: once
 * 600 seconds have built up it tries a rewarded video, otherwise it tries an interstitial once 8
 * flights have been counted. Before an ad plays, the current UI input state is saved and input is
 * disabled. The SDK callbacks and AppLovinAdListener then call eventVideoEnded, which restores
 * that state, and the rewarded success and failure events, which run the actions stored by the
 * latest showRewardedVideoAd call. MNectar is used whenever it reports ready, and AppLovin
 * otherwise.
 */
using UnityEngine;
using System;

public class Ads : axMono
{
    [Header("Rate")]
    const int EndgameAdsRate = 8;
    /// <summary>
    /// Seconds of wall-clock time, summed from the gaps between handleGameEnd calls, so time spent
    /// outside a game counts too.
    /// </summary>
    const int TimeBetweenForcedEndgameAd = 600;

    int GamesPlayedSinceLastEndgameAd;
    int SecondsPlayedSinceLastForcedEndgameAd;
    /// <summary>
    /// Time of the last handleGameEnd or initialize call; each call adds the time since then and
    /// moves this forward.
    /// </summary>
    DateTime LastTime;

    /// <summary>
    /// Only one pair of actions is kept: a new showRewardedVideoAd call replaces the pair, and
    /// showVideoAd clears it.
    /// </summary>
    com.Action ActionSuccess;
    com.Action ActionFail;
    /// <summary>
    /// A game is counted only when App.flightNumber() differs from this value, so several
    /// handleGameEnd calls for the same flight count once.
    /// </summary>
    int LastFlightNumber;

    /// <summary>
    /// Saved just before an ad plays so that eventVideoEnded restores the earlier state instead of
    /// always turning input on.
    /// </summary>
    bool InputStatePriorAdPlay;

    [Header("AppLovin")]
    public string AppLovinAdListenerObject = "AppLovinAdListener";

    [Header("MNectar")]
    public string MNectarInterstitialAdUnit = "YOUR_MNECTAR_INTERSTITIAL_AD_UNIT";
    public string MNectarRewardableAdUnit = "YOUR_MNECTAR_REWARDABLE_AD_UNIT";

    public void initialize()
    {
        GamesPlayedSinceLastEndgameAd = 0;
        SecondsPlayedSinceLastForcedEndgameAd = 0;
        LastTime = DateTime.Now;
        ActionSuccess = null;
        ActionFail = null;
        // Taking the current flight number here means the first handleGameEnd counts only flights
        // that start after initialization.
        LastFlightNumber = App.flightNumber();

        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(AppLovinAdListenerObject);

        Debug.Log("AppLovin Ads initialized.");

        // On other platforms or older Android versions none of these callbacks are registered, but
        // the readiness checks, requests and shows below still call MNectar.
        if (Application.platform == RuntimePlatform.Android && com.platform.androidSdkVersion() >= 19)
        {
            // A unit id that is an empty string is not initialized.
            if (MNectarInterstitialAdUnit.Length > 0)
                MNectar.initAdUnit(MNectarInterstitialAdUnit);
            if (MNectarRewardableAdUnit.Length > 0)
                MNectar.initAdUnit(MNectarRewardableAdUnit);
            
            MNectarManager.onInterstitialLoadedEvent += interstitialLoadedCallback;
            MNectarManager.onInterstitialFailedEvent += interstitialFailedCallback;
            MNectarManager.onRewardableLoadedEvent += rewardableLoadedCallback;
            MNectarManager.onRewardableFailedEvent += rewardableFailedCallback;
            
            MNectarManager.onInterstitialWillShowEvent += interstitialWillShowCallback;
            MNectarManager.onInterstitialDidShowEvent += interstitialDidShowCallback;
            MNectarManager.onRewardableWillShowEvent += rewardableWillShowCallback;
            MNectarManager.onRewardableDidShowEvent += rewardableDidShowCallback;
            MNectarManager.onRewardableDidDismissEvent += rewardableDidDismissCallback;
            // The reward type and amount passed to this callback are ignored, so every reward
            // counts as a success.
            MNectarManager.onRewardableShouldRewardUserEvent += rewardableShouldRewardUserCallback;

            Debug.Log("MNectar Ads initialized.");
        }
    }

    void interstitialLoadedCallback(string adUnitId)
    {
        Debug.LogWarning("MNectar interstitial loaded.");
    }

    void interstitialFailedCallback(string adUnitId)
    {
        Debug.LogWarning("MNectar interstitial failed.");
    }

    void rewardableLoadedCallback(string adUnitId)
    {
        Debug.LogWarning("MNectar rewardable loaded.");
    }

    void rewardableFailedCallback(string adUnitId)
    {
        Debug.LogWarning("MNectar rewardable failed.");
    }

    void interstitialWillShowCallback(string adUnitId)
    {
        SCom.ads.eventVideoStarted();
    }

    void interstitialDidShowCallback(string adUnitId)
    {
        SCom.ads.eventVideoEnded();
    }

    void rewardableWillShowCallback(string adUnitId)
    {
        SCom.ads.eventVideoStarted();
    }

    void rewardableDidShowCallback(string adUnitId)
    {
        SCom.ads.eventVideoEnded();
    }

    /// <summary>
    /// Every dismissal of a rewarded ad is reported as a failure.
    /// </summary>
    void rewardableDidDismissCallback(string adUnitId)
    {
        SCom.ads.eventRewardedVideoFailed();
    }

    void rewardableShouldRewardUserCallback(string adUnitId, string rewardType, string rewardAmount)
    {
        SCom.ads.eventRewardedVideoSucceeded();
    }

    public bool handleGameEnd()
    {
        // Example: the last counted flight is 12 and App.flightNumber() is now 13, so the counter
        // goes up by one and 13 is stored.
        if (LastFlightNumber != App.flightNumber())
        {
            GamesPlayedSinceLastEndgameAd++;
            LastFlightNumber = App.flightNumber();
        }

        // Seconds are cut down to whole numbers, and the fraction is lost because LastTime is
        // reset. For example, a gap of 1.8 s adds 1.
        SecondsPlayedSinceLastForcedEndgameAd += (int)(DateTime.Now - LastTime).TotalSeconds;
        LastTime = DateTime.Now;

        // The forced ad is rewarded but has no callbacks, so watching it only resets the game
        // counter. A count is reset only when its ad shows.
        if (SecondsPlayedSinceLastForcedEndgameAd >= TimeBetweenForcedEndgameAd && showRewardedVideoAd(null, null, null))
        {
            SecondsPlayedSinceLastForcedEndgameAd = 0;
            return true;
        }

        // This check runs only if the rewarded branch above did not show an ad. If no interstitial
        // is ready, the counter stays at 8 or more and the ad is tried again at the next game end.
        if (GamesPlayedSinceLastEndgameAd >= EndgameAdsRate && showVideoAd())
        {
            GamesPlayedSinceLastEndgameAd = 0;
            return true;
        }

        return false;
    }

    public bool videoReady()
    {
        // MNectar is checked first; the AppLovin preloaded interstitial is the fallback.
        if (MNectar.isInterstitialReady(MNectarInterstitialAdUnit))
            return true;
        return AppLovin.HasPreloadedInterstitial();
    }

    public bool rewardedVideoReady()
    {
        if (MNectar.isRewardableReady(MNectarRewardableAdUnit))
            return true;
        return AppLovin.IsIncentInterstitialReady();
    }

    /// <summary>
    /// Asks for new ads only for the kinds that neither SDK has ready; each preload call asks both
    /// SDKs.
    /// </summary>
    public void preload()
    {
        if (!videoReady())
            preloadVideo();
        if (!rewardedVideoReady())
            preloadRewardedVideo();
    }

    public void preloadVideo()
    {
        AppLovin.PreloadInterstitial();
        MNectar.requestInterstitial(MNectarInterstitialAdUnit);
    }

    public void preloadRewardedVideo()
    {
        AppLovin.LoadRewardedInterstitial();
        MNectar.requestRewardable(MNectarRewardableAdUnit);
    }

    public bool showVideoAd()
    {
        // Clearing the actions stops a later rewarded event from running actions left over from an
        // earlier rewarded request.
        ActionSuccess = null;
        ActionFail = null;

        if (videoReady())
        {
            playVideo();
            return true;
        }

        Debug.LogWarning("AppLovin ad is not ready.");
        return false;
    }

    public bool showRewardedVideoAd(com.Action actionSuccess, com.Action actionNotReady, com.Action actionFail)
    {
        // The actions are stored before the readiness check, so they stay set even when no ad is
        // ready.
        ActionSuccess = actionSuccess;
        ActionFail = actionFail;

        if (rewardedVideoReady())
        {
            playRewardedVideo();
            return true;
        }

        // actionNotReady is called straight away and is not stored.
        if (actionNotReady != null)
            actionNotReady();

        Debug.LogWarning("rewarded ad is not ready.");
        return false;
    }

    public void eventVideoStarted()
    {
    }

    public void eventVideoEnded()
    {
        // Several callbacks lead here, for example both a hidden event and a video-stopped event.
        axUIManager.enableInput(InputStatePriorAdPlay);
    }

    public void eventRewardedVideoSucceeded()
    {
        // A finished rewarded video also sets the interstitial counter back to zero, which delays
        // the next interstitial by a full 8 flights.
        GamesPlayedSinceLastEndgameAd = 0;

        if (ActionSuccess != null)
            ActionSuccess();
    }

    public void eventRewardedVideoFailed()
    {
        if (ActionFail != null)
            ActionFail();
    }

    void playVideo()
    {
        // Input is saved and disabled before the SDK show call, so the state saved is the one from
        // before the ad.
        videoAboutToStart();

        // Readiness is checked again here, so the same SDK is chosen as in videoReady.
        if (MNectar.isInterstitialReady(MNectarInterstitialAdUnit))
            MNectar.showInterstitial(MNectarInterstitialAdUnit);
        else
            AppLovin.ShowInterstitial();
    }

    void playRewardedVideo()
    {
        videoAboutToStart();

        if (MNectar.isRewardableReady(MNectarRewardableAdUnit))
            MNectar.showRewardable(MNectarRewardableAdUnit);
        else
            AppLovin.ShowRewardedInterstitial();
    }

    /// <summary>
    /// Shared by both play paths; its saved state is what eventVideoEnded puts back.
    /// </summary>
    void videoAboutToStart()
    {
        InputStatePriorAdPlay = axUIManager.inputEnabled();
        axUIManager.enableInput(false);
    }
}
