// Stand-in for the AppLovin and MNectar ad SDKs' Unity plug-ins: local ads, no network.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads an ad a frame after it is asked for; showing a loaded ad sends the SDK's events, one a frame
/// (the video itself lasts VideoLength seconds), to the listener object through SendMessage.
/// </summary>
public static class AppLovin
{
    /// <summary>False (the default): ads load. A test sets it to true for the error path: loads fail
    /// and showing sends the load-failure event.</summary>
    public static bool NoAds = false;

    private const float VideoLength = 1f;

    private static string ListenerName;
    private static bool InterstitialLoaded;
    private static bool RewardedLoaded;
    private static readonly Queue<(float At, Action Step)> Steps = new Queue<(float At, Action Step)>();
    private static float Clock;

    public static void InitializeSdk()
    {
        Engine.FrameTick -= tick;
        Engine.FrameTick += tick;
        InterstitialLoaded = false;
        RewardedLoaded = false;
        Steps.Clear();
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        ListenerName = gameObjectName;
    }

    public static bool HasPreloadedInterstitial()
    {
        return InterstitialLoaded;
    }

    public static bool IsIncentInterstitialReady()
    {
        return RewardedLoaded;
    }

    public static void PreloadInterstitial()
    {
        then(0f, () =>
        {
            InterstitialLoaded = !NoAds;
            send(NoAds ? "LOADINTERFAILED" : "LOADEDINTER");
        });
    }

    public static void LoadRewardedInterstitial()
    {
        then(0f, () =>
        {
            RewardedLoaded = !NoAds;
            send(NoAds ? "LOADREWARDEDFAILED" : "LOADEDREWARDED");
        });
    }

    public static void ShowInterstitial()
    {
        if (!InterstitialLoaded)
        {
            then(0f, () => send("LOADINTERFAILED"));
            return;
        }
        InterstitialLoaded = false;
        then(0f, () => send("DISPLAYEDINTER"));
        then(0f, () => send("VIDEOBEGAN"));
        then(VideoLength, () => send("VIDEOSTOPPED"));
        then(0f, () => send("HIDDENINTER"));
    }

    public static void ShowRewardedInterstitial()
    {
        if (!RewardedLoaded)
        {
            then(0f, () => send("LOADREWARDEDFAILED"));
            return;
        }
        RewardedLoaded = false;
        then(0f, () => send("DISPLAYEDREWARDED"));
        then(0f, () => send("VIDEOBEGAN"));
        then(VideoLength, () => send("VIDEOSTOPPED"));
        then(0f, () => send("REWARDAPPROVED"));
        then(0f, () => send("HIDDENREWARDED"));
    }

    private static void send(string e)
    {
        Debug.Log("AppLovin: " + e);
        GameObject listener = GameObject.Find(ListenerName);
        if (listener != null)
        {
            listener.SendMessage("onAppLovinEventReceived", e);
        }
    }

    /// <summary>Queues a step to run `delay` seconds after the previous one, never two in one frame.</summary>
    private static void then(float delay, Action step)
    {
        float after = Clock;
        foreach (var s in Steps)
        {
            after = s.At;
        }
        Steps.Enqueue((after + delay, step));
    }

    private static void tick(float deltaTime)
    {
        Clock += deltaTime;
        if (Steps.Count > 0 && Steps.Peek().At <= Clock)
        {
            Steps.Dequeue().Step();
        }
    }
}

/// <summary>MNectar has no ads here: every request and show fails, a frame later.</summary>
public static class MNectar
{
    public static void initAdUnit(string adUnitId)
    {
    }

    public static bool isInterstitialReady(string adUnitId)
    {
        return false;
    }

    public static bool isRewardableReady(string adUnitId)
    {
        return false;
    }

    public static void requestInterstitial(string adUnitId)
    {
        Engine.Later(() => MNectarManager.onInterstitialFailedEvent?.Invoke(adUnitId));
    }

    public static void requestRewardable(string adUnitId)
    {
        Engine.Later(() => MNectarManager.onRewardableFailedEvent?.Invoke(adUnitId));
    }

    public static void showInterstitial(string adUnitId)
    {
        Engine.Later(() => MNectarManager.onInterstitialFailedEvent?.Invoke(adUnitId));
    }

    public static void showRewardable(string adUnitId)
    {
        Engine.Later(() => MNectarManager.onRewardableFailedEvent?.Invoke(adUnitId));
    }
}

/// <summary>The MNectar SDK's events. With no ads, only the failure events are ever raised.</summary>
public static class MNectarManager
{
    public static Action<string> onInterstitialLoadedEvent;
    public static Action<string> onInterstitialFailedEvent;
    public static Action<string> onRewardableLoadedEvent;
    public static Action<string> onRewardableFailedEvent;
    public static Action<string> onInterstitialWillShowEvent;
    public static Action<string> onInterstitialDidShowEvent;
    public static Action<string> onRewardableWillShowEvent;
    public static Action<string> onRewardableDidShowEvent;
    public static Action<string> onRewardableDidDismissEvent;
    public static Action<string, string, string> onRewardableShouldRewardUserEvent;
}
