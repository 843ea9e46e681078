/*
 * Wraps Unity's Social API for signing in, showing the leaderboard and posting scores; the
 * callbacks only log success or failure, apart from opening the leaderboard after a successful
 * sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
public class LeaderboardManager
{
    public static void LoginNative()
    {
        // The Play Games platform is configured and activated before authenticating so that the
        // Social calls go through it.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequireGooglePlus()
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
                Debug.Log("Authentication successful");
            else
                Debug.Log("Authentication failed");
        });
    }

    /// <summary>
    /// Signs in through whichever Social platform is active and opens the leaderboard UI only when
    /// that succeeds.
    /// </summary>
    public static void AuthenticateToGameCenter()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Authentication successful");
                ShowLeaderboard();
            }
            else
            {
                Debug.Log("Authentication failed");
            }
        });
    }

    public static void ReportScore(long score)
    {
        // Posts the score to the board named by Constant.LeaderboardID.
        Social.ReportScore(score, Constant.LeaderboardID, (bool success) =>
        {
            if (success)
                Debug.Log("Reported score successfully");
            else
                Debug.Log("Failed to report score");
        });
    }

    private static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
