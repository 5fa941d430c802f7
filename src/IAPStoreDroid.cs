/*
 * Static wrappers over platform services: droid.gp forwards connection and leaderboard calls to
 * Google Play, ios.gc does the same for Game Center, and ios shows native popups. Both setup
 * methods, gp.initialize and ios.initialize, only subscribe handlers, and those handlers have
 * empty bodies. Connecting or authenticating is a separate call: connect or reconnect for Google
 * Play, gc.initialize or gc.reinitialize for Game Center.
 */
using UnityEngine;

public class droid
{
    public droid()
    {
    }

    public static readonly string LeaderboardLongestFlightId = "YOUR_LEADERBOARD_ID";

    public class gp
    {
        public gp()
        {
        }

        public static void initialize()
        {
            GooglePlayConnection.ActionConnectionResultReceived += onConnected;
            GooglePlayManager.ActionScoreSubmited += onScoreSubmited;
        }

        public static void connect()
        {
            GooglePlayConnection.Instance.Connect();
        }

        public static void disconnect()
        {
            GooglePlayConnection.Instance.Disconnect();
        }

        public static void reconnect()
        {
            // Connects only when the state is not STATE_CONNECTED, so it can be called on every
            // app start, as SCom.initializeSystem does.
            if (!connected())
            {
                connect();
            }
        }

        public static bool connected()
        {
            return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
        }

        public static void showLeaderboards()
        {
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }

        public static void showLongestFlightLeaderboard()
        {
            GooglePlayManager.Instance.ShowLeaderBoardById(droid.LeaderboardLongestFlightId);
        }

        public static void submitScore()
        {
            // The cast applies to screenHiScore() before the multiply, so the score is sent as a
            // scaled integer: an integer part of 12 and a decimal part of 34 submit 1234.
            int score = (int)App.screenHiScore() * 100 + App.screenHiScoreDecimalPart();
            GooglePlayManager.Instance.SubmitScoreById(LeaderboardLongestFlightId, score);
        }

        private static void onConnected(GooglePlayConnectionResult result)
        {
        }

        private static void onScoreSubmited(GP_LeaderboardResult result)
        {
        }
    }
}

public class ios
{
    public ios()
    {
    }
    public static void initialize()
    {
        // Only the auth handler is registered here; Game Center login itself starts in
        // gc.initialize.
        ios.gc.registerHandlers();
    }

    public static void message(string caption, string text)
    {
        IOSNativePopUpManager.showMessage(caption, text);
    }

    public static void message(string text)
    {
        IOSNativePopUpManager.showMessage("Info", text);
    }

    public class gc
    {
        public gc()
        {
        }

        public static readonly string LeaderboardId = "FlightDistance";

        public static void registerHandlers()
        {
            GameCenterManager.OnAuthFinished += gameCenterInitializationComplete;
        }

        public static void initialize()
        {
            GameCenterManager.Init();
        }

        public static void reinitialize()
        {
            // Init is skipped when the player is already authenticated.
            if (!playerAuthenticated())
            {
                GameCenterManager.Init();
            }
        }

        public static bool playerAuthenticated()
        {
            return GameCenterManager.IsPlayerAuthenticated;
        }

        public static void showLeaderboards()
        {
            GameCenterManager.ShowLeaderboards();
        }

        public static void submitScore(double score)
        {
            // The Game Center score is passed as a double, without the integer scaling that the
            // Google Play submitScore applies.
            GameCenterManager.ReportScore(score, LeaderboardId);
        }

        private static void gameCenterInitializationComplete(ISN_Result res)
        {
        }
    }
}
