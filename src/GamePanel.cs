/*
 * Handles the game menu's buttons. New game and replay broadcast a message, raise OnNewGame and
 * close the panel. Statistics closes this panel and opens the statistic panel. Every handler logs
 * a Google Analytics button event.
 */
using UnityEngine;

public class GamePanel : PanelScript
{
    public StatisticPanel _statisticPanel;

    public delegate void NewGame();
    public event NewGame OnNewGame;

    #region Button Action
    public void OnNewGameClick()
    {
        SoundManager.GetInstance().PlayButtonClick();
        Messenger.Broadcast(Constant.Message.Msg_OnNewGameClick);

        // OnNewGame fires for replays too, so StatisticManager counts a replay as a game played.
        if (OnNewGame != null)
        {
            OnNewGame();
        }
        OnClose();

        GoogleAnalyticsV4.getInstance().LogEvent("Button", "New Game", string.Empty, 0);
    }

    public void OnReplayClick()
    {
        SoundManager.GetInstance().PlayButtonClick();
        Messenger.Broadcast(Constant.Message.Msg_OnReplayClick);

        if (OnNewGame != null)
        {
            OnNewGame();
        }
        OnClose();

		GoogleAnalyticsV4.getInstance().LogEvent("Button", "Replay", string.Empty, 0);
    }

    public void OnStatisticsClick()
    {
        OnClose();
        _statisticPanel.Show();
        SoundManager.GetInstance().PlayButtonClick();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Statistic", string.Empty, 0);
    }

    public void OnLeaderboardClick()
    {
        // The leaderboard button only starts Game Center authentication and plays no click sound.
        LeaderboardManager.AuthenticateToGameCenter();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Leaderboard", string.Empty, 0);
    }

    public void OnAchievementClick()
    {
        AchievementManager.GetInstance().ShowAchievement();
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Achievement", string.Empty, 0);
    }

    public void OnRateClick()
    {
        GoogleAnalyticsV4.getInstance().LogEvent("Button", "Rate", string.Empty, 0);
    }
    #endregion
}
