// Stand-in for the Google Play / iOS native plug-in (Play Games, Game Center, iOS store and popups): local, no network.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
}

public class GP_LeaderboardResult
{
}

public class ISN_Result
{
}

/// <summary>Connecting succeeds a frame after it is asked for.</summary>
public class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

    public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();

    public void Connect()
    {
        if (State != GPConnectionState.STATE_DISCONNECTED)
        {
            return;
        }
        State = GPConnectionState.STATE_CONNECTING;
        // Connecting here always succeeds a frame later, with no sign-in, where Google Play can
        // fail or be refused by the player.
        Engine.Later(() =>
        {
            State = GPConnectionState.STATE_CONNECTED;
            Debug.Log("Google Play: connected.");
            ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
        });
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("Google Play: disconnected.");
    }
}

/// <summary>Keeps the score submitted to each leaderboard (the game submits its hi-score); showing a leaderboard prints it.</summary>
public class GooglePlayManager
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

    public static GooglePlayManager Instance { get; } = new GooglePlayManager();

    private readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!connected())
        {
            return;
        }
        // Each submission replaces the kept score, even with a lower one, whereas a Google Play
        // leaderboard keeps the player's best score.
        Scores[leaderboardId] = score;
        Engine.Later(() => ActionScoreSubmited?.Invoke(new GP_LeaderboardResult()));
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        if (!connected())
        {
            return;
        }
        Debug.Log("Google Play leaderboard " + leaderboardId + ": " + (Scores.TryGetValue(leaderboardId, out long score) ? score.ToString() : "no score"));
    }

    public void ShowLeaderBoardsUI()
    {
        if (!connected())
        {
            return;
        }
        Debug.Log("Google Play leaderboards: " + Scores.Count);
        foreach (var s in Scores)
        {
            Debug.Log("Google Play leaderboard " + s.Key + ": " + s.Value);
        }
    }

    private static bool connected()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            Debug.LogWarning("Google Play: not connected.");
            return false;
        }
        return true;
    }
}

/// <summary>The player is authenticated a frame after Init; keeps the score submitted to each leaderboard.</summary>
public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;

    public static bool IsPlayerAuthenticated { get; private set; }

    private static readonly Dictionary<string, double> Scores = new Dictionary<string, double>();

    public static void Init()
    {
        Engine.Later(() =>
        {
            IsPlayerAuthenticated = true;
            Debug.Log("Game Center: player authenticated.");
            OnAuthFinished?.Invoke(new ISN_Result());
        });
    }

    public static void ReportScore(double score, string leaderboardId)
    {
        if (!IsPlayerAuthenticated)
        {
            Debug.LogWarning("Game Center: player not authenticated.");
            return;
        }
        // The last score reported is kept, not the best one, which is what Game Center keeps.
        Scores[leaderboardId] = score;
    }

    public static void ShowLeaderboards()
    {
        Debug.Log("Game Center leaderboards: " + Scores.Count);
        foreach (var s in Scores)
        {
            Debug.Log("Game Center leaderboard " + s.Key + ": " + s.Value);
        }
    }
}

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("[Popup] " + title + ": " + message);
    }
}

public abstract class ISN_Singleton<T> where T : ISN_Singleton<T>, new()
{
    public static T Instance { get; } = new T();
}

/// <summary>The iOS store: every transaction fails unpaid, a frame after it is asked for.</summary>
public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
    public void BuyProduct(string productId)
    {
        // Only a log line comes back and no transaction event reaches the game, whereas the iOS
        // store reports each transaction's result.
        Engine.Later(() => Debug.Log("iOS store: transaction of " + productId + " failed: payment declined."));
    }
}

/// <summary>A product's store data as the iOS store reports it.</summary>
public class IOSProductTemplate
{
    public float Price;
    public string LocalizedPrice;
    public string CurrencySymbol;
    public string CurrencyCode;
}
