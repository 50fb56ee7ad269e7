/*
 * Lays special pieces on a painted board, or plays a stage whose own layout holds them, then swaps
 * or taps them. It polls the rendered board to see what clears and what the goals and labels show.
 * Each board cell is two characters, colour then kind, with ".." meaning empty, and Set overwrites
 * one cell through MatchManager. Set defaults to blue, so a few blues placed side by side become
 * the match under test after one swap.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The special pieces, swapped pairs and piece kinds on stages 3 to 10, then the rules they
/// rest on (which shape makes which special, chains).
/// </summary>
public class PieceTests
{
    /// <summary>
    /// Stage 3 from the map, then the given stage as its button starts it, mission banner closed.
    /// </summary>
    static GameRun Play(int stage)
    {
        GameRun run = PlayTests.AtStage(3);
        // GameStart swaps in the wanted stage's board, and its mission banner must be closed
        // before presses reach the board.
        GameRun.Game.GameStart(stage);
        run.Run("wait 1", "click MissionPop.Click_MissionPop", "wait 1");
        return run;
    }

    static void Set(int x, int y, ItemType type, ColorType color = ColorType.BLUE)
    {
        MatchManager.Instance.GetBoard(x, y).GenItem(type, color);
    }

    static string Cell(string[] rows, int x, int y)
    {
        // Rows are indexed by y and the split codes by x, so Cell(rows, 4, 2) is the fifth code on
        // the third board line.
        return rows[y].Split(' ')[x];
    }

    /// <summary>
    /// Runs a frame at a time, up to 3 seconds, until the board shows what is looked for: that show,
    /// or null.
    /// </summary>
    static string Until(GameRun run, Func<string[], bool> seen)
    {
        // Each step advances 0.02 seconds before showing, so 180 steps bound the wait. Checking
        // every step catches a board that a later refill would hide.
        for (int i = 0; i < 180; i++)
        {
            string screen = run.Run("wait 0.02", "show");
            if (seen(PlayTests.BoardLines(screen)))
            {
                return screen;
            }
        }
        return null;
    }

    static int Score(string screen)
    {
        // Takes the first line holding "ScoreLabel: " and parses what follows ": ", so
        // "ScoreLabel: 340" gives 340.
        return int.Parse(screen.Split('\n').First(l => l.Contains("ScoreLabel: ")).Split(": ")[1]);
    }

    static bool RowEmpty(string[] rows, int y)
    {
        return Enumerable.Range(0, MatchDefine.MaxX).All(x => Cell(rows, x, y) == "..");
    }

    static bool ColumnEmpty(string[] rows, int x)
    {
        return Enumerable.Range(0, MatchDefine.MaxY).All(y => Cell(rows, x, y) == "..");
    }

    [Fact]
    public void ALineClearsItsRowAndALineItReachesClearsItsColumn()
    {
        GameRun run = PlayTests.AtStage(3);
        PlayTests.Paint();
        Set(4, 4, ItemType.Line_X);
        Set(7, 4, ItemType.Line_Y, ColorType.RED);
        Set(4, 5, ItemType.Normal);
        Set(3, 3, ItemType.Normal);
        // 3,3 moves onto 4,3 and lines up blue with the blue line at 4,4 and the blue at 4,5. The
        // line fires across row 4 and reaches the red line at 7,4, which fires down column 7.
        run.Run("press 3 3 right");

        Assert.NotNull(Until(run, rows => RowEmpty(rows, 4) && ColumnEmpty(rows, 7)));
        Assert.Contains("Goal1/m_Label: 1", run.Run("wait 3", "show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ACrossSwappedWithALineClearsThreeRowsAndThreeColumnsAndCountsTheCross()
    {
        GameRun run = Play(4);
        run.Run("press 4 4 right");

        // Rows 3 to 5 and columns 4 to 6 must all be empty at once; i runs from 3 to 5, pairing
        // row i with column i + 1.
        Assert.NotNull(Until(run, rows => Enumerable.Range(3, 3).All(i => RowEmpty(rows, i) && ColumnEmpty(rows, i + 1))));
        Assert.Contains("Goal1/m_Label: 1", run.Run("wait 3", "show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ARainbowSwappedWithAColourClearsEveryPieceOfIt()
    {
        GameRun run = Play(5);
        PlayTests.Paint();
        Set(4, 4, ItemType.Rainbow, ColorType.None);
        string[] before = PlayTests.BoardLines(run.Run("show"));
        run.Run("press 4 4 right");

        // 5,4 is red.
        string screen = Until(run, rows => !rows.Any(r => r.Contains("R.")));
        string[] after = PlayTests.BoardLines(screen);
        // Walks every cell by index, with x = i % MaxX and y = i / MaxX, and keeps those that were
        // red before.
        Assert.All(Enumerable.Range(0, MatchDefine.MaxX * MatchDefine.MaxY).Where(i => Cell(before, i % MatchDefine.MaxX, i / MatchDefine.MaxX) == "R."),
            i => Assert.Equal("..", Cell(after, i % MatchDefine.MaxX, i / MatchDefine.MaxX)));
        Assert.DoesNotContain("Goal1/m_Label", run.Run("wait 3", "show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TimeBombsCountDownOncePerSwapAndOneAtZeroFailsTheStage()
    {
        GameRun run = Play(6);
        Assert.Contains("2,3: time bomb 10", run.Run("show"));
        PlayTests.Paint();
        Set(2, 3, ItemType.TimeBomb, ColorType.ORANGE);
        // This bomb at 8,8 starts at count 1, so a single counted swap brings it to 0.
        MatchManager.Instance.GetBoard(8, 8).GenItem(ItemType.TimeBomb, ColorType.RED, 1, true);
        Set(0, 0, ItemType.Normal);
        Set(1, 0, ItemType.Normal);
        Set(2, 1, ItemType.Normal);

        // Swapping 0,8 right makes no match and is undone. 2,3 still reads 10, so an undone swap
        // does not count down.
        string screen = run.Run("press 0 8 right", "wait 1", "show");
        Assert.Contains("2,3: time bomb 10", screen);
        // 2,1 moves up to 2,0 and makes a blue three with 0,0 and 1,0. This counted swap takes 2,3
        // to 9 and 8,8 to 0, which fails the stage.
        screen = run.Run("press 2 1 up", "wait 3", "show");
        Assert.Contains("2,3: time bomb 9", screen);
        Assert.Contains("8,8: time bomb 0", screen);
        Assert.Contains("popup: PopupGameFail", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AKeyOpensTheCagesOfItsColourOnly()
    {
        GameRun run = Play(7);
        PlayTests.Paint();
        Set(1, 8, ItemType.Key);
        Set(2, 8, ItemType.Normal);
        Set(3, 7, ItemType.Normal);

        // 3,7 drops to 3,8 and completes the blue row 1,8 to 3,8 with the key inside it. The key
        // bursts and the cage at 2,6 opens, while the red ones at 4,1 and 6,6 stay.
        string screen = run.Run("press 3 7 down", "wait 3", "show");
        Assert.DoesNotContain("2,6: cage", screen);
        Assert.Contains("4,1: cage RED", screen);
        Assert.Contains("6,6: cage RED", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ASpiralCannotMoveAndClearsWhenAMatchBurstsBesideIt()
    {
        GameRun run = Play(9);
        PlayTests.Paint();
        Set(4, 4, ItemType.Spiral, ColorType.None);
        Set(3, 3, ItemType.Normal);
        Set(5, 3, ItemType.Normal);
        Set(4, 2, ItemType.Normal);

        // The left swap is refused: the spiral stays at 4,4 and the move count is unchanged.
        string screen = run.Run("press 4 4 left", "wait 1", "show");
        Assert.Equal("-S", Cell(PlayTests.BoardLines(screen), 4, 4));
        Assert.Contains("MoveLabel: 25", screen);
        // 4,2 moves down to 4,3, between the blues at 3,3 and 5,3, so the three bursts directly
        // above the spiral.
        screen = run.Run("press 4 2 down", "wait 3", "show");
        Assert.Contains("Goal1/m_Label: 5", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AJellyMonFullAfterElevenEatsIsTappedAndDroppedOnAnotherCell()
    {
        GameRun run = Play(10);
        PlayTests.Paint();
        Set(4, 8, ItemType.JellyMon, ColorType.RED);
        Set(0, 0, ItemType.Rainbow, ColorType.None);

        // 0,0 swaps with the red at 1,0: every red burst is eaten.
        string screen = run.Run("press 0 0 right", "wait 3", "show");
        Assert.Contains("4,8: JellyMon full", screen);
        int score = Score(screen);
        // Tapping the full JellyMon and then 1,1 sends it there; half a second in, it still shows
        // at 4,8.
        run.Run("press 4 8", "press 1 1", "wait 0.5");
        Assert.Equal("RJ", Cell(PlayTests.BoardLines(run.Run("show")), 4, 8));

        // After its flight the cells around 1,1 burst, the old JellyMon leaves 4,8 and a new one
        // lands on 1,1, falling onto the cleared 1,2.
        screen = run.Run("wait 3", "show");
        string[] rows = PlayTests.BoardLines(screen);
        Assert.Equal(new[] { "1,2" }, Enumerable.Range(0, MatchDefine.MaxX * MatchDefine.MaxY).Where(i => Cell(rows, i % MatchDefine.MaxX, i / MatchDefine.MaxX)[1] == 'J')
            .Select(i => i % MatchDefine.MaxX + "," + i / MatchDefine.MaxX));
        Assert.DoesNotContain("JellyMon full", screen);
        // At least eight cells burst around 1,1 at 20 points each, 160 above the earlier score.
        Assert.True(Score(screen) >= score + 8 * 20);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void FourInARowMakesALineXFourInAColumnALineYAnLACrossAndFiveARainbow()
    {
        GameRun run = PlayTests.AtStage(3);
        PlayTests.Paint();
        // Each listed cell becomes blue normal; they are placed so that each of the four swaps
        // below completes one shape.
        foreach ((int x, int y) in new[] { (0, 0), (1, 0), (3, 0), (2, 1), (6, 0), (6, 1), (6, 3), (7, 2), (0, 4), (0, 5), (1, 6), (2, 6), (0, 7), (4, 8), (5, 8), (7, 8), (8, 8), (6, 7) })
        {
            Set(x, y, ItemType.Normal);
        }

        // 2,1 moves up to 2,0 and fills blue from 0,0 to 3,0. That is four in a row, and the line
        // X forms on the moved cell.
        run.Run("press 2 1 up");
        Assert.NotNull(Until(run, rows => Cell(rows, 2, 0) == "BX"));
        run.Run("wait 2", "press 7 2 left");
        // Made on the swapped 6,2, it falls onto the cleared 6,3 below.
        Assert.NotNull(Until(run, rows => Cell(rows, 6, 3) == "BY"));
        run.Run("wait 2", "press 0 7 up");
        // 0,7 moves up to 0,6. This joins column 0 from 0,4 to 0,6 with row 6 from 0,6 to 2,6, an
        // L that makes a cross.
        Assert.NotNull(Until(run, rows => Cell(rows, 0, 6) == "BC"));
        run.Run("wait 2", "press 6 7 down");
        // 6,7 moves down to 6,8 and fills 4,8 to 8,8, five in a row. The rainbow has no colour,
        // hence "-*".
        Assert.NotNull(Until(run, rows => Cell(rows, 6, 8) == "-*"));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
