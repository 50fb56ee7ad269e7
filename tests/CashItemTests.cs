/*
 * Plays stage boards with the three bought items and checks what each clears, how counts are spent
 * and saved, and when ItemBuyPop appears. Boards are first laid by PlayTests.Paint so that only
 * the item, and no chance match, changes them, and refills arrive in the known blue and green
 * order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The hammer, bomb and lightning on a tapped cell, their unlocks, and buying more in ItemBuyPop.
/// </summary>
public class CashItemTests
{
    /// <summary>
    /// Counts the cells of the last shown board whose two-character code is one of those given,
    /// e.g. "B." for a blue normal piece.
    /// </summary>
    static int Count(string screen, params string[] cells)
    {
        return PlayTests.BoardLines(screen).SelectMany(l => l.Split(' ')).Count(cells.Contains);
    }

    [Fact]
    public void TheHammerClearsTheTappedCellAndOneIsSpent()
    {
        GameRun run = PlayTests.AtStage(3);
        PlayTests.Paint();
        string[] before = PlayTests.BoardLines(run.Run("show"));
        // Clicking C_Item1 selects the hammer, so the next press on 4,4 picks the target rather
        // than starting a swap.
        string screen = run.Run("click UI_ThreeMatch.ButtonClick C_Item1", "press 4 4", "wait 3", "show");
        string[] after = PlayTests.BoardLines(screen);

        // Column 4 falls one cell onto the cleared 4,4 and a new piece comes in at the top.
        Assert.Equal("B.", after[0].Split(' ')[4]);
        // Rows 0 to 3 of column 4 before must equal rows 1 to 4 after, a shift of one cell.
        Assert.Equal(before.Take(4).Select(l => l.Split(' ')[4]), after.Skip(1).Take(4).Select(l => l.Split(' ')[4]));
        Assert.Contains("ScoreLabel: 20", screen);
        Assert.Contains("C_Item1/Count: 1", screen);
        Assert.Equal(1, GameRun.Game.m_GameData.MyItemCnt[0]);
        // The spent count is already written to the save under MyItem0.
        Assert.Equal(1, SecurityPlayerPrefs.GetInt("MyItem0", 0));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AnItemSelectedWhenTheStageStartsAgainIsDropped()
    {
        GameRun run = PlayTests.AtStage(3);
        run.Run("click UI_ThreeMatch.ButtonClick C_Item1");
        // GameStart restarts the stage while the hammer is still selected. Only the press after
        // the second selection may spend, so 2 drops to 1 and not to 0.
        GameRun.Game.GameStart(3);
        run.Run("wait 1", "click MissionPop.Click_MissionPop", "wait 1", "click UI_ThreeMatch.ButtonClick C_Item1", "press 4 4", "wait 3");

        Assert.Equal(1, GameRun.Game.m_GameData.MyItemCnt[0]);
    }

    [Fact]
    public void TheBombClearsRowAndColumnAndTheLightningItsColourButNotAColourlessCell()
    {
        GameRun run = PlayTests.AtStage(6);
        // Stage 7 is started from stage 6's board, where the bomb and the lightning can be used.
        GameRun.Game.GameStart(7);
        run.Run("wait 1", "click MissionPop.Click_MissionPop", "wait 1");
        PlayTests.Paint();
        string screen = run.Run("click UI_ThreeMatch.ButtonClick C_Item2", "press 5 5", "wait 3", "show");
        Assert.Contains("ScoreLabel: 340", screen);
        // 17 cells are cleared: the nine of column 5 plus the eight others of row 5. Each is
        // refilled in blue or green.
        Assert.Equal(17, Count(screen, "B.", "G."));

        PlayTests.Paint();
        MatchManager.Instance.GetBoard(0, 0).GenItem(ItemType.Rainbow, ColorType.None);
        string before = run.Run("show");
        screen = run.Run("click UI_ThreeMatch.ButtonClick C_Item3", "press 0 0", "wait 2", "show");
        // A lightning aimed at the colourless rainbow leaves the board, and the count of 2, as
        // they were.
        Assert.Equal(PlayTests.BoardLines(before), PlayTests.BoardLines(screen));
        Assert.Equal(2, GameRun.Game.m_GameData.MyItemCnt[2]);

        // No click comes before this press, so the lightning chosen earlier is still the one
        // applied.
        screen = run.Run("press 5 5", "wait 5", "show");
        Assert.Equal(0, Count(screen, "P."));
        Assert.Equal(1, GameRun.Game.m_GameData.MyItemCnt[2]);
    }

    [Fact]
    public void ALockedItemDoesNothingAndNoneLeftOpensItemBuyPopThatSellsOnlyForEnoughGold()
    {
        // Zero gold and zero of each item.
        GameRun run = PlayTests.AtStage(3, 0, 0);
        string before = run.Run("show");
        // At stage 3 the bomb cannot be used yet: the press changes no cell and no popup opens.
        string screen = run.Run("click UI_ThreeMatch.ButtonClick C_Item2", "press 4 4", "wait 2", "show");
        Assert.Equal(PlayTests.BoardLines(before), PlayTests.BoardLines(screen));
        Assert.DoesNotContain("popup:", screen);

        screen = run.Run("click UI_ThreeMatch.ButtonClick C_Item1", "wait 1", "click ItemBuyPop.BuyClick", "wait 1", "show");
        Assert.Contains("popup: PopupItemBuy", screen);
        Assert.Contains("notice_txt: Not enough gold!", screen);
        Assert.Equal(0, GameRun.Game.m_GameData.MyItemCnt[0]);

        GameRun.Game.m_GameData.MyGold = 100;
        screen = run.Run("click NoticePop.ExitClick", "wait 1", "click ItemBuyPop.BuyClick", "wait 1", "show");
        Assert.DoesNotContain("popup:", screen);
        Assert.Contains("C_Item1/Count: 3", screen);
        // The buy took all 100 gold and raised the count from 0 to 3, and both values were written
        // to the save.
        Assert.Equal(new[] { 0, 3 }, new[] { SecurityPlayerPrefs.GetInt("MyGold", -1), SecurityPlayerPrefs.GetInt("MyItem0", -1) });
    }
}
