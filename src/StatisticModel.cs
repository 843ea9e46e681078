/*
 * Serializable copy of StatisticManager's counters, filled by SaveStatistic and read back by
 * LoadStatistic.
 */
using UnityEngine;

[System.Serializable]
public class StatisticModel
{
    public int GamePlay;
    public int GameWon;
    public float WinPercent;
    public int TotalMove;
    public int TotalTime;
    public float AvgMove;
    public float AvgTime;
    public int BestTime;
    public int CurrentStreak;
    public int LongStreak;
    public bool bIsInStreak;
    
}
