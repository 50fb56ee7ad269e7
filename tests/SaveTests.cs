/*
 * Covers restarts, cloud saves and time-driven rewards. Each test changes saved or reported state
 * through a run, restarts, and checks what the new GameManager loaded.
 * GPGS_Manager.Instance.Reported collects achievement and leaderboard reports as "ID=value"
 * strings. Network time comes from a local NtpServer with a fixed clock, and the mission day from
 * TimeManager.Now. The finally blocks restore these statics and GameManager.NtpServer.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Progress kept over a restart, the cloud save, achievements and leaderboards, then the
/// rules (stars after a cloud load, achievement tiers, hot-time windows, the mission day).
/// </summary>
public class SaveTests
{
    [Fact]
    public void AClearedStageAndTheGoldAreThereAfterARestartAndTheClearIsReported()
    {
        // Reported is cleared first so only this test's reports are checked.
        GPGS_Manager.Instance.Reported.Clear();
        GameRun run = new GameRun();
        Assert.Contains("popup: PopupGameClear", WorldMapTests.Clear(run, "wait 5"));
        int stars = MatchManager.Instance.m_Star;
        Assert.Contains("ACHIEVEMENT_STAGE_ID_0=100", GPGS_Manager.Instance.Reported);
        Assert.Contains("LEADERBOARD_ID_0=" + MatchManager.Instance.m_Score, GPGS_Manager.Instance.Reported);

        // Gold is set to 500 on the map; after the restart the label still shows 500.
        run.Run("click GameResultPop.CloseClick", "wait 1", "click WorldMapUI.GoldSetting 500", "wait 6");
        string screen = run.Restart().Run("wait 5", "show");
        Assert.StartsWith("state: WorldMap", screen);
        Assert.Contains("m_GoldLabel: 500", screen);
        // The star count read from MatchManager after the clear is what the map shows for stage 1
        // after the restart.
        Assert.Contains($"Stage 1: {stars} stars, button0", screen);
        Assert.DoesNotContain("Stage 2: 0 stars, go", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ACloudLoadBringsBackTheStarsTheSaveRebuiltFromTheStageRecords()
    {
        string folder = GPGS_Manager.SaveFolder;
        // A new folder under the temp path keeps this test's cloud file apart from other runs.
        GPGS_Manager.SaveFolder = Path.Combine(Path.GetTempPath(), "gpgs-" + Guid.NewGuid());
        GameRun run = new GameRun();
        run.Run("wait 5");
        run = run.Restart();
        // A first Load after the restart, after which GamePlayFirst is false.
        run.Run("wait 5", "click WorldMapUI.ButtonClick Option", "wait 1", "click OptionPop.Load", "wait 1", "click NoticePop.ButtonClick", "wait 1");
        GameData data = GameRun.Game.m_GameData;
        Assert.False(data.GamePlayFirst);

        data.SSD_Save(1, new SSD { BestStartCnt = 3 });
        data.SSD_Save(2, new SSD { BestStartCnt = 2 });
        // The save is made while stage 1 has 3 stars and stage 2 has 2.
        run.Run("click OptionPop.Save", "wait 1", "click NoticePop.ButtonClick", "wait 1");
        // The records are then overwritten locally: stage 1 holds only a play count of 4, and
        // stage 2 is empty.
        data.SSD_Save(1, new SSD { TotalPlayCnt = 4 });
        data.SSD_Save(2, new SSD());
        run.Run("click OptionPop.Load", "wait 1", "click NoticePop.ButtonClick", "wait 1");

        data = GameRun.Game.m_GameData;
        // After the load, BestStartData starts with "32" again and digit i - 1 equals stage i's
        // BestStartCnt. Stage 1 still keeps the local play count of 4.
        Assert.StartsWith("32", data.BestStartData);
        for (int i = 1; i <= data.BestStartData.Length; i++)
        {
            Assert.Equal(data.BestStartData[i - 1] - '0', data.SSD_GetData(i).BestStartCnt);
        }
        Assert.Equal(4, data.SSD_GetData(1).TotalPlayCnt);
        Assert.Contains("Stage 1: 3 stars", run.Restart().Run("wait 5", "show"));

        GameData fresh = new GameData();
        // A new GameData given 1 star for stage 1 still reports the 3 already recorded.
        fresh.SetBestStarCount(1, 1);
        Assert.Equal(3, fresh.GetBestStarCount(1));
        Assert.StartsWith("3", fresh.BestStartData);
        GPGS_Manager.SaveFolder = folder;
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnAchievementTierIsReportedOnceOnlyWhenLoggedInAndTheNextThresholdIsAwaited()
    {
        GameRun run = new GameRun();
        run.Run("wait 5");
        GameManager game = GameRun.Game;
        GPGS_Manager.Instance.Reported.Clear();
        game.m_GameData.LoginChk = false;
        // With LoginChk false, neither the combo achievement nor the leaderboard is reported, and
        // MyBestScore stays 0.
        game.GPGS_AchivenmentCompare(AchievementType.Combo, 15);
        game.GPGS_LeaderBoardUpdate(0, 5000);
        Assert.Empty(GPGS_Manager.Instance.Reported);
        Assert.Equal(0, game.m_GameData.MyBestScore);

        game.m_GameData.LoginChk = true;
        game.GPGS_AchivenmentCompare(AchievementType.Combo, 4);
        // The first 4 and the 5 each report one tier; the repeated 4 adds nothing.
        game.GPGS_AchivenmentCompare(AchievementType.Combo, 4);
        game.GPGS_AchivenmentCompare(AchievementType.Combo, 5);
        Assert.Equal(new[] { "ACHIEVEMENT_COMBO_ID_0=100", "ACHIEVEMENT_COMBO_ID_1=100" }, GPGS_Manager.Instance.Reported);
        run.Restart().Run("wait 5");
        // After a restart the next combo threshold, 7, is restored rather than starting over.
        Assert.Equal(7, GameRun.Game.AcvNextCombo);

        // The restart made a new GameManager, so game is read again.
        game = GameRun.Game;
        for (int i = 0; i < 4; i++)
        {
            game.GPGS_AchivenmentCompare(AchievementType.Combo, 15);
        }
        // Three more tiers bring the list to five. After that AcvNextCombo is -1, and the fourth
        // call adds nothing.
        Assert.Equal(5, GPGS_Manager.Instance.Reported.Count);
        Assert.Equal(-1, game.AcvNextCombo);
    }

    [Fact]
    public void EachHotTimeWindowIsGrantedOnceADayByTheNetworkTime()
    {
        string host = GameManager.NtpServer;
        // Loopback, so GetCurrentTime asks the local NtpServer started below.
        GameManager.NtpServer = "127.0.0.1";
        Native_Brige.Online = true;
        NtpServer.FixedTime = new DateTime(2024, 3, 5, 10, 30, 0, DateTimeKind.Utc);
        NtpServer.Start();
        try
        {
            GameRun run = new GameRun();
            run.Run("wait 5");
            // The first fixed time falls in a daily window and inside the super sale time.
            Assert.True(GameRun.Game.dailyrewardchk);
            Assert.True(Singleton<TimeManager>.Instance.supersaletimechk);

            NtpServer.FixedTime = new DateTime(2024, 3, 5, 12, 59, 0, DateTimeKind.Utc);
            run = run.Restart();
            run.Run("wait 5");
            // Later the same day the daily reward is not granted again, while the super sale still
            // holds.
            Assert.False(GameRun.Game.dailyrewardchk);
            Assert.True(Singleton<TimeManager>.Instance.supersaletimechk);

            NtpServer.FixedTime = new DateTime(2024, 3, 6, 11, 0, 0, DateTimeKind.Utc);
            // On the next day GetCurrentTime grants the reward again and saves HotTimeDay for that
            // day.
            GameRun.Game.GetCurrentTime();
            Assert.True(GameRun.Game.dailyrewardchk);
            Assert.Equal(6, SecurityPlayerPrefs.GetInt("HotTimeDay", 0));

            NtpServer.Stop();
            // With the server stopped no reward is granted, and HotTimeHour2 stays true.
            GameRun.Game.GetCurrentTime();
            Assert.False(GameRun.Game.dailyrewardchk);
            Assert.True(GameRun.Game.m_GameData.HotTimeHour2);
        }
        finally
        {
            NtpServer.Stop();
            NtpServer.FixedTime = null;
            Native_Brige.Online = null;
            GameManager.NtpServer = host;
        }
    }

    [Fact]
    public void TheDailyMissionLevelGoesBackToZeroOnANewDay()
    {
        Func<DateTime> clock = TimeManager.Now;
        // Now is a static clock that TimeManager reads; here it starts late in a day.
        TimeManager.Now = () => new DateTime(2024, 3, 5, 23, 0, 0);
        try
        {
            GameRun run = new GameRun();
            run.Run("wait 5");
            // Written straight to the save under "nowmissionlevel" before the restart reads it.
            SecurityPlayerPrefs.SetInt("nowmissionlevel", 2);
            run = run.Restart();
            run.Run("wait 5");
            // On the same day the level is kept.
            Assert.Equal(2, GameRun.Game.m_GameData.NowMissionLevel);

            TimeManager.Now = () => new DateTime(2024, 3, 6, 1, 0, 0);
            // Early the next day the level resets to 0 and is saved as 0, and m_missionremaintime
            // reads 3600.
            run.Restart().Run("wait 5");
            Assert.Equal(0, GameRun.Game.m_GameData.NowMissionLevel);
            Assert.Equal(0, SecurityPlayerPrefs.GetInt("nowmissionlevel", -1));
            Assert.Equal(3600, Singleton<TimeManager>.Instance.m_missionremaintime);
        }
        finally
        {
            TimeManager.Now = clock;
        }
    }
}
