/*
 * Drives whole launches through GameRun and checks three things: the first-run flow, the save
 * round trip through SecurityPlayerPrefs, and how a saved stage beyond its part is moved on at
 * load. Each test runs commands first and then reads global singletons (UI_Main, GameRun.Game,
 * EngineLoop), so what it asserts is whatever the latest run left behind.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The boot, and the rules it rests on (saved keys, the part roll-over).
/// </summary>
public class BootTests
{
    [Fact]
    public void FirstLaunchPlaysStageOneAndTheNextLaunchShowsTheMap()
    {
        GameRun run = new GameRun();
        // wait 5 lets the boot finish. show renders the screen as text whose first line names the
        // state, and the asserts read that text.
        string screen = run.Run("wait 5", "show");

        Assert.Equal("100%", UI_Main.Instance.Porcess_txt.text);
        Assert.StartsWith("state: ThreeMatch", screen);
        Assert.Contains("Stage: 1 STAGE", screen);
        Assert.Contains("popup: PopupMission", screen);

        // Restart keeps the saved prefs, so the second launch no longer counts as the first and
        // opens on the map.
        screen = run.Restart().Run("wait 5", "show");
        Assert.StartsWith("state: WorldMap", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SavedFieldsLoadBackUnderTheKeysTheyWereWrittenWith()
    {
        GameRun run = new GameRun();
        run.Run("wait 5");
        GameData data = GameRun.Game.m_GameData;
        data.MyGold = 321;
        data.MyStar = 7;
        data.MyItemCnt = new System.Collections.Generic.List<int> { 4, 5, 6 };
        data.CurrentPart = 1;
        data.CurrentStage = 3;
        data.NowMissionLevel = 2;
        data.GamePlayFirst = false;
        data.Bg_Snd = false;
        data.Notification = 0;
        data.HotTimeDay = 12;
        data.ItemTutorial2 = true;
        data.isUsedFacebookCoupon = true;
        data.BestStartData = "32";
        // The save has to come before the fresh GameData loads, since that load reads only the
        // stored keys and never this live object.
        data.SaveData_PlayerPrefs();

        GameData loaded = new GameData();
        loaded.LoadData_PlayerPrefs();

        Assert.Equal(new object[] { 321, 7, 4, 5, 6, 1, 3, 2, false, false, 0, 12, true, true },
            new object[] { loaded.MyGold, loaded.MyStar, loaded.MyItemCnt[0], loaded.MyItemCnt[1], loaded.MyItemCnt[2], loaded.CurrentPart, loaded.CurrentStage,
                loaded.NowMissionLevel, loaded.GamePlayFirst, loaded.Bg_Snd, loaded.Notification, loaded.HotTimeDay, loaded.ItemTutorial2, loaded.isUsedFacebookCoupon });
        // BestStartData holds one digit per stage, so stage 2 reads the second character of "32",
        // giving 2.
        Assert.Equal(2, loaded.GetBestStarCount(2));
    }

    [Fact]
    public void AStagePastItsPartRollsIntoTheNextParts()
    {
        // The returned run is discarded; the keys below are written directly, with no boot in
        // between.
        new GameRun();
        // The key is spelled "CurrenPart", as the load reads it.
        SecurityPlayerPrefs.SetInt("CurrenPart", 0);
        SecurityPlayerPrefs.SetInt("CurrentStage", 160);
        GameData data = new GameData();
        data.LoadData_PlayerPrefs();

        // Part 0 with stage 160 loads back as part 2, stage 60.
        Assert.Equal(2, data.CurrentPart);
        Assert.Equal(60, data.CurrentStage);
    }
}
