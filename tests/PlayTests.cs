/*
 * Holds the shared board setup and tests basic play. AtStage writes a save with every earlier
 * stage cleared and restarts so the map loads it, then enters the stage. Paint then overwrites the
 * board and the refill queue so that only cells a test sets can match. BoardLines picks the board
 * out of show output, and the other test classes use it too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a stage, and the rules it rests on (swap back, fall and refill, combo score, move
/// warning, shuffle, fail and retry).
/// </summary>
public class PlayTests
{
    /// <summary>
    /// A launch with stages 1 to stage - 1 cleared, on the world map: touches the stage and closes
    /// its mission banner.
    /// </summary>
    public static GameRun AtStage(int stage, int gold = 0, int items = 2)
    {
        GameRun run = new GameRun();
        run.Run("wait 5");
        GameData data = GameRun.Game.m_GameData;
        // CurrentStage holds the last cleared stage, so stage - 1 opens the button for stage.
        data.CurrentStage = stage - 1;
        // One '3' per cleared stage, e.g. stage 4 gives "333".
        data.BestStartData = new string('3', stage - 1);
        data.GamePlayFirst = false;
        data.MyGold = gold;
        data.MyItemCnt = new System.Collections.Generic.List<int> { items, items, items };
        data.SaveData_PlayerPrefs();
        // Only a restart loads what was just saved, and the map then shows the stage button to
        // touch.
        run = run.Restart();
        run.Run("wait 5", "touch Stage " + stage, "wait 1", "click MissionPop.Click_MissionPop", "wait 1");
        return run;
    }

    /// <summary>
    /// Lays normal pieces in four colours so that no swap makes a line of three; refills come in
    /// blue and green by turns, which match nothing on it.
    /// </summary>
    internal static void Paint()
    {
        for (int y = 0; y < MatchDefine.MaxY; y++)
        {
            for (int x = 0; x < MatchDefine.MaxX; x++)
            {
                // The colour index is (x + 2y) % 4 + 1. Row neighbours differ by 1, column
                // neighbours by 2, and each column alternates two colours, so no three in a line
                // match. For example 0,0 gets 1, 1,0 gets 2, 0,1 gets 3 and 0,2 gets 1 again.
                MatchManager.Instance.GetBoard(x, y).GenItem(ItemType.Normal, (ColorType)((x + 2 * y) % 4 + 1));
            }
        }
        // Refills then follow List_Seed, which the next lines reset.
        Board.isTutorialSeed = true;
        Board.List_Seed.Clear();
        // One seed per cell, alternating blue and green, which is enough to refill the whole board
        // once.
        Board.List_Seed.AddRange(Enumerable.Range(0, MatchDefine.MaxX * MatchDefine.MaxY).Select(i => i % 2 == 0 ? ColorType.BLUE : ColorType.GREEN));
    }

    /// <summary>
    /// The 9 board lines of the last show in the output.
    /// </summary>
    public static string[] BoardLines(string screen)
    {
        // A board line is nine two-character codes joined by single spaces, so 9 × 2 + 8 = 26
        // characters, and it splits into MaxX parts. The trailing CR is trimmed first so Windows
        // line ends match too.
        string[] lines = screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length == 26 && l.Split(' ').Length == MatchDefine.MaxX).ToArray();
        // show may have run several times in one output, so only the last MaxY lines, the latest
        // board, are kept.
        return lines.Skip(lines.Length - MatchDefine.MaxY).ToArray();
    }

    [Fact]
    public void FirstLaunchPlaysStageOneToItsClearAndClosesToTheMap()
    {
        GameRun run = new GameRun();
        // The first swap takes the move count from 20 to 19 and scores 320.
        string screen = run.Run("wait 5", "click MissionPop.Click_MissionPop", "wait 1", "press 4 5 up", "wait 3", "show");
        Assert.Contains("MoveLabel: 19", screen);
        Assert.Contains("ScoreLabel: 320", screen);
        Assert.Contains("Goal1/m_Label: 2", screen);

        // The tutorial is skipped before the next swaps. The long wait covers the clear, after
        // which the move label shows 0.
        screen = run.Run("click TutorialManager.OnClick_Skip", "wait 1", "press 3 1 down", "wait 3", "press 1 2 right", "wait 15", "show");
        Assert.Contains("popup: PopupGameClear", screen);
        Assert.Contains("MoveLabel: 0", screen);
        Assert.Contains("m_Info: Stars 3", screen);

        screen = run.Run("click GameResultPop.CloseClick", "wait 1", "show");
        Assert.StartsWith("state: WorldMap", screen);
        Assert.Contains("Stage 1: 3 stars", screen);
        Assert.Equal(3, GameRun.Game.m_GameData.MyStar);
        Assert.Equal(1, GameRun.Game.m_GameData.SSD_GetData(1).TotalClearCnt);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ASwapThatMatchesNothingSwapsBackAndCostsNoMove()
    {
        GameRun run = AtStage(2);
        Paint();
        string before = run.Run("show");
        // Both swaps match nothing and are undone, so the board and the 20 moves stay.
        string after = run.Run("press 4 4 right", "wait 1", "press 4 4 down", "wait 1", "show");

        Assert.Equal(BoardLines(before), BoardLines(after));
        Assert.Contains("MoveLabel: 20", after);
    }

    [Fact]
    public void AMatchBurstsThePiecesFallTheTopRefillsAndTheCascadeScoresDouble()
    {
        GameRun run = AtStage(2);
        Paint();
        // Six moves, so the one swap leaves 5, and at 5 the move label is red.
        MatchManager.Instance.m_CSD.limit_Move = 6;
        MatchManager.Instance.GetBoard(4, 4).GenItem(ItemType.Normal, ColorType.RED);
        MatchManager.Instance.GetBoard(4, 5).GenItem(ItemType.Normal, ColorType.RED);
        MatchManager.Instance.GetBoard(4, 1).GenItem(ItemType.Normal, ColorType.GREEN);
        MatchManager.Instance.GetBoard(2, 4).GenItem(ItemType.Normal, ColorType.GREEN);
        MatchManager.Instance.GetBoard(3, 4).GenItem(ItemType.Normal, ColorType.GREEN);
        Board.List_Seed.Clear();
        // Six refills are needed: three for column 4 after the red burst, then one each for
        // columns 2, 3 and 4 after the green row.
        Board.List_Seed.AddRange(new[] { ColorType.YELLOW, ColorType.ORANGE, ColorType.YELLOW, ColorType.ORANGE, ColorType.RED, ColorType.ORANGE });
        // 5,6 moves onto 4,6 and completes the red column from 4,4 to 4,6; the green at 4,1 then
        // falls three cells onto 4,4.
        string screen = run.Run("press 5 6 left", "wait 3", "show");

        // The red column bursts (3 x 20), the green falls beside the two greens (3 x 2 x 20); the
        // refill keeps the four-colour lay, so nothing more matches.
        Assert.Contains("ScoreLabel: 180", screen);
        Assert.DoesNotContain("..", string.Join(" ", BoardLines(screen)));
        Assert.Contains("MoveLabel: 5", screen);
        Assert.Equal(Color.red, UI_ThreeMatch.Instance.MoveLabel.color);
    }

    [Fact]
    public void ABoardWithNoSwapLeftIsShuffled()
    {
        GameRun run = AtStage(2);
        Paint();
        string before = run.Run("show");
        // BoardRefresh is called directly on the painted board, which offers no swap.
        MatchManager.Instance.BoardRefresh();
        string shuffling = run.Run("wait 0.3", "show");
        string after = run.Run("wait 1", "show");

        Assert.Contains("Shuffle", shuffling);
        Assert.NotEqual(BoardLines(before), BoardLines(after));
        // After the shuffle the step is Switching again.
        Assert.Equal(StepType.Switching, MatchManager.Instance.m_StepType);
    }

    [Fact]
    public void RunningOutOfMovesFailsAndRetryStartsTheStageAgain()
    {
        GameRun run = AtStage(2);
        Paint();
        MatchManager.Instance.m_CSD.limit_Move = 1;
        MatchManager.Instance.GetBoard(0, 4).GenItem(ItemType.Normal, ColorType.RED);
        MatchManager.Instance.GetBoard(1, 4).GenItem(ItemType.Normal, ColorType.RED);
        MatchManager.Instance.GetBoard(2, 5).GenItem(ItemType.Normal, ColorType.RED);
        // 2,5 moves up to 2,4 and completes red from 0,4 to 2,4 with the last move. The stage
        // fails with its score goal still 2940 short.
        string screen = run.Run("press 2 5 up", "wait 3", "show");
        Assert.Contains("popup: PopupGameFail", screen);
        Assert.Contains("m_Title: Out of moves!", screen);
        Assert.Contains("Goals left: Score 2940", screen);
        Assert.Equal(1, GameRun.Game.m_GameData.SSD_GetData(2).FailCount);

        // Retry reloads the stage with its full 20 moves and a zero score; the limit of 1 set
        // above does not carry over.
        screen = run.Run("click GameResultPop.RetryClick", "wait 2", "show");
        Assert.DoesNotContain("PopupGameFail", screen);
        Assert.Contains("popup: PopupMission", screen);
        Assert.Contains("MoveLabel: 20", screen);
        Assert.Contains("ScoreLabel: 0", screen);
    }
}
