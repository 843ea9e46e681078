/*
 * Statistics panel that copies figures from StatisticManager into its own fields and then writes
 * them into the cells. The copy and render run in Awake, again on every Show before the slide-in,
 * and after Reset clears the manager. Between shows, the game controller's time-count event
 * updates only the total-time cell, so the other cells keep what was last rendered.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticPanel : PanelScript
{
    public GamePanel _gamePanel;
    public GameController _gameController;

    public StatisticCell _gamePlay;
    public StatisticCell _gameWon;
    public StatisticCell _win;
    public StatisticCell _totalMove;
    public StatisticCell _totalTime;
    public StatisticCell _avgMove;
    public StatisticCell _avgTime;
    public StatisticCell _bestTime;
    public StatisticCell _currentStreak;
    public StatisticCell _longestStreak;

    private int _nGamePlay;
    private int _nGameWon;
    private float _nWinPercent;
    private int _nTotalMove;
    private int _nTotalTime;
    private float _nAvgMove;
    private float _nAvgTime;
    private int _nBestTime;
    private int _nCurrentStreak;
    private int _nLongStreak;

    /// <summary>
    /// TransferData must run before UpdateUI, because UpdateUI renders only these cached fields and
    /// never queries the manager.
    /// </summary>
    private void TransferData()
    {
        _nGamePlay = StatisticManager.GetInstance().GamePlay;
        _nGameWon = StatisticManager.GetInstance().GameWon;

        _nWinPercent = StatisticManager.GetInstance().WinPercent;
        _nTotalMove = StatisticManager.GetInstance().TotalMove;
        _nTotalTime = StatisticManager.GetInstance().TotalTime;
        _nAvgMove = StatisticManager.GetInstance().AvgMove;
        _nAvgTime = StatisticManager.GetInstance().AvgTime;
        _nBestTime = StatisticManager.GetInstance().BestTime;
        _nCurrentStreak = StatisticManager.GetInstance().CurrentStreak;
        _nLongStreak = StatisticManager.GetInstance().LongStreak;
    }

    /// <summary>
    /// A zero win percent, average move, average time or best time shows as "---" instead of a
    /// number. Average time is cast to int before formatting, so 95.7 is formatted as 95.
    /// </summary>
    private void UpdateUI()
    {
        _gamePlay.SetContent(_nGamePlay.ToString());
        _gameWon.SetContent(_nGameWon.ToString());

        _win.SetContent(_nWinPercent == 0 ? "---" : (_nWinPercent * 100).ToString("0") + "%");
        _totalMove.SetContent(_nTotalMove.ToString());
        _totalTime.SetContent(Util.ConvertToTime(_nTotalTime));

        _avgMove.SetContent(_nAvgMove == 0 ? "---" : _nAvgMove.ToString());
        _avgTime.SetContent(_nAvgTime == 0 ? "---" : Util.ConvertToTime((int)_nAvgTime));
        _bestTime.SetContent(_nBestTime == 0 ? "---" : Util.ConvertToTime(_nBestTime));

        _currentStreak.SetContent(_nCurrentStreak.ToString());
        _longestStreak.SetContent(_nLongStreak.ToString());
    }

    #region Unity Event
    private void Awake()
    {
        _gameController.OnCountTime += OnTotalTimeNotify;
        TransferData();
        UpdateUI();
    }

    /// <summary>
    /// Refreshes before base.Show so the panel slides in already showing current figures.
    /// </summary>
    public override void Show()
    {
        TransferData();
        UpdateUI();

        base.Show();
    }

    private void OnDestroy()
    {
        _gameController.OnCountTime -= OnTotalTimeNotify;
    }
    #endregion

    #region Button Event
    /// <summary>
    /// Clears the stored statistics, then re-reads and redraws so the cells show the cleared values
    /// at once.
    /// </summary>
    public void Reset()
    {
        StatisticManager.GetInstance().Reset();
        TransferData();
        UpdateUI();

        SoundManager.GetInstance().PlayButtonClick();
    }
    #endregion

    #region Notify Event
    private void OnTotalTimeNotify()
    {
        _nTotalTime = StatisticManager.GetInstance().TotalTime;
        _totalTime.SetContent(Util.ConvertToTime(_nTotalTime));
    }
    #endregion
}
