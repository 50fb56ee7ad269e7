/*
 * Tests the world map by scripting the game through GameRun commands and reading back the text
 * that "show" prints and the values saved in SecurityPlayerPrefs. Map seeds saved progress and
 * relaunches, so each test starts from a known number of cleared stages and stars. Clear plays a
 * stage by repeatedly snapshotting the board with Board, scoring every right and down swap with
 * Line, and pressing the best one. The tests share live singletons (MatchManager,
 * StageItemManager, GameRun.Game) and check EngineLoop.Exceptions to confirm that nothing threw
 * along the way.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The world map's stage buttons, the truck, gold boxes and gateways, and the daily
/// mission.
/// </summary>
public class WorldMapTests
{
    /// <summary>
    /// A second launch on the world map, with the first given number of stages cleared.
    /// </summary>
    static GameRun Map(int cleared, int stars)
    {
        GameRun run = new GameRun();
        // The first launch runs before the saved values are written, and the restart below
        // launches again so the map loads them.
        run.Run("wait 5");
        SecurityPlayerPrefs.SetInt("CurrentStage", cleared);
        SecurityPlayerPrefs.SetInt("MyStar", stars);
        // Holds one character per cleared stage, so Map(2, 6) stores "33".
        SecurityPlayerPrefs.SetString("BestStartData", new string('3', cleared));
        // Restart returns a new GameRun, so the variable must be reassigned or later commands
        // would go to the old run.
        run = run.Restart();
        run.Run("wait 5");
        return run;
    }

    /// <summary>
    /// Taps the stage's button, closes the goals and the tutorial and plays as a player: each turn
    /// the swap that lines up the most pieces, until the clear popup is up.
    /// </summary>
    internal static string Clear(GameRun run, string button)
    {
        // The button argument is any command, and the daily mission test passes "wait 1" because
        // its stage is already opening.
        run.Run(button, "wait 1", "click MissionPop.Click_MissionPop", "wait 1", "click TutorialManager.OnClick_Skip");
        // The 40-turn cap ends the loop even if the stage never leaves the Playing state.
        for (int turn = 0; turn < 40 && MatchManager.Instance.m_MatchState == MatchState.Playing; turn++)
        {
            string best = null;
            int most = 0;
            for (int y = 0; y < MatchDefine.MaxY; y++)
            {
                for (int x = 0; x < MatchDefine.MaxX; x++)
                {
                    foreach ((int dx, int dy, string dir) in new[] { (1, 0, "right"), (0, 1, "down") })
                    {
                        // A fresh snapshot is taken for each candidate because the swap below
                        // changes b in place.
                        string[,] b = Board();
                        // Only right and down swaps are tried, because a left or up swap is the
                        // same as the neighbour's right or down swap.
                        if (x + dx >= MatchDefine.MaxX || y + dy >= MatchDefine.MaxY)
                        {
                            continue;
                        }
                        (b[x, y], b[x + dx, y + dy]) = (b[x + dx, y + dy], b[x, y]);
                        // Scores the lines formed at both swapped cells. A swap that completes a
                        // row of 3 at one cell and nothing at the other scores 3.
                        int n = Line(b, x, y) + Line(b, x + dx, y + dy);
                        // Strict greater-than keeps the first swap in scan order (row by row, left
                        // to right) when several score the same.
                        if (n > most)
                        {
                            most = n;
                            best = $"press {x} {y} {dir}";
                        }
                    }
                }
            }
            // The wait lets the swap and any falls settle before the next snapshot is taken.
            run.Run(best, "wait 2");
        }
        // The longer wait gives the clear popup time to appear before the screen is read.
        return run.Run("wait 10", "show");
    }

    static string[,] Board()
    {
        string[,] b = new string[MatchDefine.MaxX, MatchDefine.MaxY];
        for (int y = 0; y < MatchDefine.MaxY; y++)
        {
            for (int x = 0; x < MatchDefine.MaxX; x++)
            {
                // Each cell becomes a string, and Line compares only its first character.
                b[x, y] = Commands.Cell(MatchManager.Instance.GetBoard(x, y));
            }
        }
        return b;
    }

    /// <summary>
    /// The longest row or column of 3 or more through the cell, else 0.
    /// </summary>
    static int Line(string[,] b, int x, int y)
    {
        int most = 0;
        foreach ((int dx, int dy) in new[] { (1, 0), (0, 1) })
        {
            int n = 1;
            for (int s = -1; s <= 1; s += 2)
            {
                // Walks away from the cell in direction s while the neighbour shares the cell's
                // first character, and only when that character is one of "ORYPBG". For a row O O
                // [O] O, walking left adds 2 and walking right adds 1, so n = 4.
                for (int i = x + s * dx, j = y + s * dy; i >= 0 && i < MatchDefine.MaxX && j >= 0 && j < MatchDefine.MaxY
                    && "ORYPBG".IndexOf(b[x, y][0]) >= 0 && b[i, j][0] == b[x, y][0]; i += s * dx, j += s * dy)
                {
                    n++;
                }
            }
            // Runs shorter than 3 are ignored, so a pair scores 0 rather than 2.
            most = n >= 3 ? Mathf.Max(most, n) : most;
        }
        return most;
    }

    [Fact]
    public void ANewClearShowsItsStarsMovesTheTruckOnAndStartsTheNextStage()
    {
        // Starts with no progress, so stage 1 holds the truck and stage 3 carries a gold box.
        GameRun run = Map(0, 0);
        string screen = run.Run("show");
        Assert.Contains("Stage 1: 0 stars, button0", screen);
        Assert.Contains("Stage 2: 0 stars, go", screen);
        Assert.Contains("Stage 3: 0 stars, go, gold box", screen);

        Assert.Contains("popup: PopupGameClear", Clear(run, "touch Stage 1"));
        screen = run.Run("click GameResultPop.CloseClick", "wait 1", "show");
        Assert.StartsWith("state: WorldMap", screen);
        Assert.Contains($"Stage 1: {MatchManager.Instance.m_Star} stars", screen);

        // The wait lets the truck move and the next stage open by itself.
        Assert.Contains("Stage: 2 STAGE", run.Run("wait 5", "show"));
        Assert.Equal(1, SecurityPlayerPrefs.GetInt("CurrentStage", 0));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AGoldBoxPaysThroughTheRewardPopupOnce()
    {
        // With two stages cleared, stage 3 is the new clear that holds the gold box.
        GameRun run = Map(2, 6);
        Clear(run, "touch Stage 3");
        string screen = run.Run("click GameResultPop.CloseClick", "wait 2", "show");
        Assert.Contains("PopupRewardGold/goldtxt: 100", screen);

        screen = run.Run("click RewardGoldPop.OkClick", "wait 1", "show");
        Assert.Contains("m_GoldLabel: 100", screen);
        Assert.Contains("Stage: 4 STAGE", run.Run("wait 5", "show"));

        // After a relaunch the gold must still be there and the box must not be shown again.
        screen = run.Restart().Run("wait 5", "show");
        Assert.Contains("m_GoldLabel: 100", screen);
        Assert.DoesNotContain("Stage 3: 3 stars, button0, gold box", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheClearPopupsNextPaysTheBoxAndStartsTheNextStageAtOnce()
    {
        GameRun run = Map(2, 6);
        Clear(run, "touch Stage 3");
        string screen = run.Run("click GameResultPop.NextClick", "wait 1", "show");

        Assert.Contains("Stage: 4 STAGE", screen);
        // Next pays the box's 100 gold and saves the progress without going back to the map first.
        Assert.Equal(new[] { 100, 3 }, new[] { SecurityPlayerPrefs.GetInt("MyGold", 0), SecurityPlayerPrefs.GetInt("CurrentStage", 0) });
    }

    [Fact]
    public void AGatewayHoldsTheTruckAfterAClearUntilTheStarsAreThere()
    {
        GameRun run = Map(4, 6);
        Clear(run, "touch Stage 5");
        string screen = run.Run("click GameResultPop.CloseClick", "wait 5", "show");
        Assert.StartsWith("state: WorldMap", screen);
        // The gateway needs 12 stars, and with 6 saved the truck stops before it.
        Assert.Contains($"PopupGateWay/startxt: {GameRun.Game.m_GameData.MyStar} / 12", screen);
        Assert.Equal(4, SecurityPlayerPrefs.GetInt("CurrentStage", 0));
        // While the gate holds, tapping stage 6 must not start a stage.
        Assert.DoesNotContain("STAGE", run.Run("click GateWayPop.ExitClick", "wait 1", "touch Stage 6", "wait 1", "show"));

        // Raising the stars in memory lets the same clear pass the gateway on the second try.
        GameRun.Game.m_GameData.MyStar = 12;
        Clear(run, "touch Stage 5");
        Assert.Contains("Stage: 6 STAGE", run.Run("click GameResultPop.CloseClick", "wait 5", "show"));
    }

    [Fact]
    public void AfterATappedStageAndNextTheMapPutsTheTruckOnTheSavedProgress()
    {
        GameRun run = Map(2, 6);
        Clear(run, "touch Stage 3");
        run.Run("click GameResultPop.NextClick", "wait 1", "click MissionPop.Click_MissionPop", "wait 1",
            "click UI_ThreeMatch.ButtonClick Pause", "wait 1", "click PausePop.QuitClick", "wait 2");
        Assert.StartsWith("state: WorldMap", run.Run("show"));
        Vector3 truck = StageItemManager.Instance.Character.transform.position;

        run.Run("click WorldMapUI.ButtonClick MyTruck");
        // Tapping the truck button must not move the truck, because it already sits on the saved
        // progress.
        Assert.Equal(StageItemManager.Instance.Character.transform.position, truck);
        Assert.Equal(3, SecurityPlayerPrefs.GetInt("CurrentStage", 0));
    }

    [Fact]
    public void TheLastStageOfAPathMovesTheTruckOntoTheNextPart()
    {
        GameRun run = Map(4, 12);
        Clear(run, "touch Stage 5");
        string screen = run.Run("click GameResultPop.CloseClick", "wait 5", "show");

        Assert.Contains("Stage: 6 STAGE", screen);
        // Crossing onto the next part sets CurrenPart to 1 and resets CurrentStage to 0 within
        // that part.
        Assert.Equal(new[] { 1, 0 }, new[] { SecurityPlayerPrefs.GetInt("CurrenPart", 0), SecurityPlayerPrefs.GetInt("CurrentStage", 0) });
    }

    [Fact]
    public void ReplayingAPastStageLeavesTheTruckWhereItIs()
    {
        GameRun run = Map(2, 6);
        float truck = StageItemManager.Instance.Character.transform.position.x;
        Clear(run, "touch Stage 1");
        string screen = run.Run("click GameResultPop.CloseClick", "wait 5", "show");

        Assert.StartsWith("state: WorldMap", screen);
        // Clearing stage 1 again leaves the truck's x position and the saved progress unchanged.
        Assert.Equal(truck, StageItemManager.Instance.Character.transform.position.x);
        Assert.Equal(2, SecurityPlayerPrefs.GetInt("CurrentStage", 0));
    }

    [Fact]
    public void TheDailyMissionPlaysItsStageAndPaysGoldAndItemsThenStagesPlayAsBefore()
    {
        GameRun run = Map(0, 0);
        Assert.Contains("popup: PopupNormal", run.Run("click WorldMapUI.ButtonClick Mission", "wait 1", "show"));
        run.Run("click NormalPop.ExitClick");

        // The popup's exit has already opened the mission stage, so Clear only waits before it
        // starts playing.
        string screen = Clear(run, "wait 1");
        Assert.Contains("Stage: S1 STAGE", screen);
        Assert.Contains("PopupMissionReward/goldtxt: 100", screen);
        Assert.Equal(1, SecurityPlayerPrefs.GetInt("nowmissionlevel", 0));

        screen = run.Run("click MissionRewardPop.RewardClick", "wait 1", "show");
        Assert.Contains("m_GoldLabel: 100", screen);
        // The reward adds items as well as gold, and afterwards the mission level is back to 0.
        Assert.Equal(new[] { 4, 3, 2 }, GameRun.Game.m_GameData.MyItemCnt.ToArray());
        Assert.Equal(0, GameRun.Game.m_GameData.NowMissionLevel);

        screen = run.Run("touch Stage 1", "wait 1", "click MissionPop.Click_MissionPop", "wait 1", "click TutorialManager.OnClick_Skip",
            "click UI_ThreeMatch.ButtonClick Pause", "wait 1", "click PausePop.moveToGameinfo", "wait 2", "show");
        Assert.Contains("Stage: 1 STAGE", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PartOnesDailyMissionPlaysItsOwnStage()
    {
        GameRun run = Map(0, 15);
        // Switching the part and relaunching makes the mission use part one's own stage, which has
        // 11 as its first goal.
        SecurityPlayerPrefs.SetInt("CurrenPart", 1);
        run = run.Restart();
        string screen = run.Run("wait 5", "click WorldMapUI.ButtonClick Mission", "wait 1", "click NormalPop.ExitClick", "wait 2", "show");

        Assert.Contains("Stage: S1 STAGE", screen);
        Assert.Contains("Goal1/m_Label: 11", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
