using UnityEngine;
using Xunit;

/// <summary>
/// Stage 1's tutorial on a first launch, and the rules it rests on (Skip, the seeded drops, the
/// swap hook of a touch page).
/// </summary>
public class TutorialTests
{
    /// <summary>
    /// A first launch with stage 1's mission banner closed: the first tutorial page shows.
    /// </summary>
    static GameRun FirstPage()
    {
        GameRun run = new GameRun();
        run.Run("wait 5", "click MissionPop.Click_MissionPop", "wait 2");
        return run;
    }

    static string Text(int index)
    {
        return "TalkBox/TalkText: " + Singleton<TableDataManager>.Instance.GetLocalizeText(index);
    }

    [Fact]
    public void FirstLaunchGuidesTheSwapAndStepsThroughToTheEnd()
    {
        GameRun run = FirstPage();
        string screen = run.Run("show", "press 4 2 right");
        Assert.Contains(Text(300), screen);
        Assert.Contains("finger at", screen);
        Assert.Contains("covered by the tutorial at 4,2", screen);

        screen = run.Run("press 4 5 up", "wait 3", "show");
        Assert.Contains("MoveLabel: 19", screen);
        Assert.Contains(Text(302), screen);
        Assert.Contains("Btn_Next/NextText: " + Singleton<TableDataManager>.Instance.GetLocalizeText(303), screen);
        Assert.DoesNotContain("finger at", screen);
        Assert.Contains("covered by the tutorial at 7,0", run.Run("press 7 0 down"));

        // Next hides the last page; the tutorial ends when the next swap reaches the Shuffle step.
        screen = run.Run("click TutorialManager.OnClick_Next", "wait 1", "show");
        Assert.DoesNotContain("TalkBox", screen);
        Assert.True(TutorialManager.Instance.isTutorial);
        Assert.DoesNotContain("covered", run.Run("press 7 0 down", "wait 1"));
        Assert.False(TutorialManager.Instance.isTutorial);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void SkipClearsThePageAndLeavesNoSwapHookBehind()
    {
        GameRun run = FirstPage();
        string screen = run.Run("click TutorialManager.OnClick_Skip", "show");
        Assert.DoesNotContain("TalkBox", screen);
        Assert.DoesNotContain("Skip", screen);
        Assert.DoesNotContain("finger at", screen);
        Assert.False(TutorialManager.Instance.isTutorial);

        // A page with the Next button takes no swap: the match's own swap leaves it shown.
        TutorialManager.Instance.Tutorial_Start(1, 1);
        MatchManager.Instance.Switching(MatchManager.Instance.GetBoard(4, 5), MatchManager.Instance.GetBoard(4, 4));
        screen = run.Run("wait 3", "show");
        Assert.Contains("MoveLabel: 19", screen);
        Assert.Contains(Text(302), screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheGuidedSwapRefillsWithThePageSeedsInOrder()
    {
        GameRun run = FirstPage();
        run.Run("press 4 5 up", "wait 0.25");
        // Line_X stays at (4,4); columns 3, 5 and 6 each take one new piece, from the left.
        Assert.Equal("Y. O. Y.", Commands.Cell(MatchManager.Instance.GetBoard(3, 0)) + " " + Commands.Cell(MatchManager.Instance.GetBoard(5, 0)) + " " + Commands.Cell(MatchManager.Instance.GetBoard(6, 0)));
        Assert.Empty(Board.List_Seed);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
