/*
 * Holds a serializable record of best results and play counts.
 */
using System;
using UnityEngine;
[System.Serializable]
public class SSD
{
    /* 성적 */
    public int BestScore;
    public int BestStartCnt;

    /* 매치 정보 */
    public int FailCount;
    public int TotalPlayCnt;
    public int TotalClearCnt;
    public int TotalFailCnt;


    /// <summary>
    /// 각 정보 초기화.
    /// </summary>
    public SSD()
    {
        Init();
    }

    /// <summary>
    /// 각 정보 초기화.
    /// </summary>
    public void Init()
    {
        // Init resets only the best values and FailCount; the three total counters keep their
        // values.
        BestScore = 0;
        BestStartCnt = 0;
        FailCount = 0;
    }

    /// <summary>
    /// Copies all six fields, including the totals that Init leaves alone.
    /// </summary>
    public void Copy(SSD s)
    {
        BestScore = s.BestScore;
        BestStartCnt = s.BestStartCnt;
        FailCount = s.FailCount;
        TotalPlayCnt = s.TotalPlayCnt;
        TotalClearCnt = s.TotalClearCnt;
        TotalFailCnt = s.TotalFailCnt;
    }
}
