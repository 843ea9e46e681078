/*
 * Keeps lifetime solitaire statistics in a lazily created singleton. SetGameController must run
 * before events can be counted. It subscribes to the new-game, win, move and time events, whose
 * handlers update the counters, win rate, averages, best time and streaks. SaveStatistic and
 * LoadStatistic copy every field to and from a serializable StatisticModel, and Reset zeroes them.
 */
using UnityEngine;

public class StatisticManager
{
    #region Property
    public int GamePlay;
    public int GameWon;
    /// <summary>
    /// A fraction from 0 to 1, not a percent: 3 wins in 4 games gives 0.75.
    /// </summary>
    public float WinPercent;
    public int TotalMove;
    public int TotalTime;
    public float AvgMove;
    public float AvgTime;
    public int BestTime;
    public int CurrentStreak;
    public int LongStreak;
    /// <summary>
    /// True when the latest game was won; the next new game reads it to keep or reset
    /// CurrentStreak.
    /// </summary>
    public bool bIsInStreak;

    GameController _gameController;
    GamePanel _gamePanel;
    WinPanel _winPanel;
    #endregion

    public static StatisticManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StatisticManager();
        }
        return _instance;
    }

    static StatisticManager _instance = null;

    public void SetGameController(GameController gameController, GamePanel gamePanel, WinPanel winPanel)
    {
        _gameController = gameController;
        _gamePanel = gamePanel;
        _winPanel = winPanel;

        _gamePanel.OnNewGame += OnNewGameNotify;
        _winPanel.OnNewGame += OnNewGameNotify;
        _gameController.OnWinGame += OnWinGameNotify;
        _gameController.OnCountMove += OnTotalMoveNotify;
        _gameController.OnCountTime += OnTotalTimeNotify;
    }

    public StatisticModel SaveStatistic()
    {
        StatisticModel statisticModel = new StatisticModel();
        statisticModel.GamePlay = GamePlay;
        statisticModel.GameWon = GameWon;
        statisticModel.WinPercent = WinPercent;
        statisticModel.TotalMove = TotalMove;
        statisticModel.TotalTime = TotalTime;
        statisticModel.AvgMove = AvgMove;
        statisticModel.AvgTime = AvgTime;
        statisticModel.BestTime = BestTime;
        statisticModel.CurrentStreak = CurrentStreak;
        statisticModel.LongStreak = LongStreak;
        statisticModel.bIsInStreak = bIsInStreak;
        return statisticModel;
    }

    public void LoadStatistic(StatisticModel model)
    {
        GamePlay = model.GamePlay;
        GameWon = model.GameWon;
        WinPercent = model.WinPercent;
        TotalMove = model.TotalMove;
        TotalTime = model.TotalTime;
        AvgMove = model.AvgMove;
        AvgTime = model.AvgTime;
        BestTime = model.BestTime;
        CurrentStreak = model.CurrentStreak;
        LongStreak = model.LongStreak;
        bIsInStreak = model.bIsInStreak;
    }

    public void Reset()
    {
        GamePlay = 0;
        GameWon = 0;
        WinPercent = 0;
        TotalMove = 0;
        TotalTime = 0;
        AvgMove = 0;
        AvgTime = 0;
        BestTime = 0;
        CurrentStreak = 0;
        LongStreak = 0;
        bIsInStreak = false;
    }

    private void UpdateWinPercent()
    {
        WinPercent = GamePlay == 0 ? 0 : (float)GameWon / GamePlay;
    }

    /// <summary>
    /// Counts a game when it starts, so an unfinished game still counts as played. AvgTime is
    /// updated only here, while AvgMove changes on every move.
    /// </summary>
    void OnNewGameNotify()
    {
        GamePlay++;
        UpdateWinPercent();
        UpdateInStreak();

        AvgTime = GamePlay == 0 ? 0 : (float)TotalTime / GamePlay;
    }

    /// <summary>
    /// After a win the flag is true, so starting another game keeps the streak. If that game ends
    /// without a win, the following new game resets CurrentStreak to 0.
    /// </summary>
    void UpdateInStreak()
    {
        if (bIsInStreak == false)
        {
            CurrentStreak = 0;
        }
        bIsInStreak = false;
    }

    void OnWinGameNotify()
    {
        GameWon++;
        UpdateWinPercent();

        UpdateBestTime();
        UpdateStreak();
    }

    void UpdateStreak()
    {
        CurrentStreak++;
        bIsInStreak = true;
        LongStreak = CurrentStreak > LongStreak ? CurrentStreak : LongStreak;
    }

    /// <summary>
    /// BestTime 0 means no win has been recorded yet. With a best of 120, a win at 95 sets 95 and a
    /// win at 130 leaves 120.
    /// </summary>
    void UpdateBestTime()
    {
        if (BestTime == 0)
        {
            BestTime = _gameController.GameTime;
        }
        else
        {
            BestTime = _gameController.GameTime < BestTime ? _gameController.GameTime : BestTime;
        }
    }

    void OnTotalMoveNotify()
    {
        TotalMove++;
        AvgMove = GamePlay == 0 ? 0 : (float)TotalMove / GamePlay;
    }

    /// <summary>
    /// Adds one for each OnCountTime event; AvgTime divides this total by the number of games
    /// played.
    /// </summary>
    void OnTotalTimeNotify()
    {
        TotalTime++;
    }

}
