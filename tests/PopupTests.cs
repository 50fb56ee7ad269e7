/*
 * Drives the pause, options, language, coupon, privacy and one- and two-button popups through
 * clicks and the back key. It checks the rendered labels, the saved settings and the static
 * actions the popups run. MapWithOptions and Match give the two starting points. Printed captures
 * what a run writes to the console, where URL opens and native calls are reported. Tests that set
 * statics such as Native_Brige.Country or OneButtonPopup.OKButtonAction set them back afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Pause, options, language and the popups with the back key, then the rules they
/// rest on (one-shot actions, TwoButton's back, the GDPR branch, a late replay counting a fail).
/// </summary>
public class PopupTests
{
    /// <summary>The second launch: the world map with the options popup open.</summary>
    static GameRun MapWithOptions()
    {
        GameRun run = new GameRun();
        run.Run("wait 5");
        // The first launch plays stage 1, and the restart opens the world map, where the option
        // button is.
        run = run.Restart();
        run.Run("wait 5", "click WorldMapUI.ButtonClick Option", "wait 1");
        return run;
    }

    /// <summary>The first launch, stage 1 with its goals closed and the board idle.</summary>
    static GameRun Match()
    {
        GameRun run = new GameRun();
        run.Run("wait 5", "click MissionPop.Click_MissionPop", "wait 2");
        return run;
    }

    static string Printed(Action action)
    {
        // The console writer is swapped for a StringWriter while action runs, and the previous
        // writer is put back after.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void PauseShowsTheMediumAdResumesAndQuitsToTheMap()
    {
        GameRun run = Match();
        string screen = run.Run("click UI_ThreeMatch.ButtonClick Pause", "wait 1", "show");
        Assert.Contains("PopupPause/resume: Resume", screen);
        // Pausing shows the medium ad and resuming hides it again.
        Assert.True(AdMob_Manager.Instance.MediumShown);

        screen = run.Run("click PausePop.resumeClick", "wait 1", "show");
        Assert.DoesNotContain("popup: PopupPause", screen);
        Assert.False(AdMob_Manager.Instance.MediumShown);

        screen = run.Run("click UI_ThreeMatch.ButtonClick Pause", "wait 1", "click PausePop.QuitClick", "wait 3", "show");
        Assert.StartsWith("state: WorldMap", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OptionTogglesAreSavedAndTheSupportMailOpens()
    {
        GameRun run = MapWithOptions();
        // Both clicks run inside Printed so that the notification call and the mail link can be
        // read from the console.
        string printed = Printed(() => run.Run("click OptionPop.NotificationSetting", "click OptionPop.Support"));
        Assert.Contains("[IGAWorks] notification off", printed);
        Assert.Contains("OpenURL: mailto:support@samplestudio.example?subject=", printed);

        run = run.Restart();
        run.Run("wait 5");
        // The toggled notification setting was saved and loads as 0 after the restart.
        Assert.Equal(0, GameRun.Game.m_GameData.Notification);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheCouponPaysOnceAndAWrongOneSaysSo()
    {
        GameRun run = MapWithOptions();
        int gold = GameRun.Game.m_GameData.MyGold;
        // type fills the input field before the apply click reads it.
        string screen = run.Run("type lb_InputField JW2017", "click OptionPop.CpApply", "show");
        Assert.Contains("PopupOption/lb_InputField: Wrong coupon", screen);

        screen = run.Run("type lb_InputField JW2018", "click OptionPop.CpApply", "wait 1", "show");
        Assert.Contains("PopupOneButton/CountText: +1000", screen);
        screen = run.Run("click OneButtonPopup.OnOKClickButton", "wait 1", "show");
        Assert.Contains("UI_WorldMap/m_GoldLabel: " + (gold + 1000), screen);
        Assert.Contains("PopupOption/lb_InputField: Coupon reward received!", screen);

        screen = run.Run("type lb_InputField JW2018", "click OptionPop.CpApply", "wait 1", "show");
        Assert.Contains("PopupOption/lb_InputField: Coupon already used", screen);
        // A used coupon only changes the field's text: no reward popup opens and the gold stays
        // the same.
        Assert.DoesNotContain("popup: PopupOneButton", screen);
        Assert.Equal(gold + 1000, GameRun.Game.m_GameData.MyGold);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ALanguageSwitchChangesEveryOpenLabelAndIsKept()
    {
        GameRun run = MapWithOptions();
        // The language popup opens over the options popup, and the switch relabels both, including
        // the options save button.
        string screen = run.Run("click OptionPop.LanguageClick", "wait 1", "click LanguagePop.de_Click", "show");
        Assert.Contains("PopupLanguage/titletxt: Sprache", screen);
        Assert.Contains("PopupOption/title: Optionen", screen);
        Assert.Contains("PopupOption/SaveText: Speichern", screen);

        run = run.Restart();
        screen = run.Run("wait 5", "click WorldMapUI.ButtonClick Option", "wait 1", "show");
        Assert.Contains("PopupOption/title: Optionen", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheBackKeyClosesOnlyTheTopPopup()
    {
        GameRun run = MapWithOptions();
        // back closes the language popup and leaves options open; a second back closes options
        // too.
        string screen = run.Run("click OptionPop.LanguageClick", "wait 1", "back", "wait 1", "show");
        Assert.Contains("popup: PopupOption", screen);
        Assert.DoesNotContain("popup: PopupLanguage", screen);

        screen = run.Run("back", "wait 1", "show");
        Assert.DoesNotContain("popup:", screen);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheOkActionRunsOnceAndTwoButtonsBackClosesWithoutIt()
    {
        GameRun run = MapWithOptions();
        int ok = 0, close = 0;
        OneButtonPopup.OKButtonAction = () => ok++;
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupOneButton;
        Popup_Manager.INSTANCE.Popup_Push();
        // OK runs the action once. The popup pushed again with the same index is then closed by
        // back, and ok stays at 1.
        run.Run("click OneButtonPopup.OnOKClickButton");
        Popup_Manager.INSTANCE.Popup_Push();
        run.Run("back", "wait 1");
        Assert.Equal(1, ok);

        OneButtonPopup.OKButtonAction = () => ok++;
        // OKButtonAction is set again so that the back below shows TwoButton's back runs its close
        // action and not the OK action.
        TwoButtonPopup.CloseButtonAction = () => close++;
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupTwoButton;
        Popup_Manager.INSTANCE.Popup_Push();
        string screen = run.Run("back", "wait 1", "show");
        // Reset before the asserts, so a failing assert leaves no action set.
        OneButtonPopup.OKButtonAction = null;
        Assert.Equal(new[] { 1, 1 }, new[] { ok, close });
        Assert.DoesNotContain("popup: PopupTwoButton", screen);
        Assert.Contains("popup: PopupOption", screen);

        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupOneButton;
        // This action installs a new action and pushes the popup again from inside itself. The
        // second click runs the new one, so ok reaches 2: an action set during a running action
        // survives it.
        OneButtonPopup.OKButtonAction = () =>
        {
            OneButtonPopup.OKButtonAction = () => ok++;
            Popup_Manager.INSTANCE.Popup_Push();
        };
        Popup_Manager.INSTANCE.Popup_Push();
        screen = run.Run("click OneButtonPopup.OnOKClickButton", "show", "click OneButtonPopup.OnOKClickButton");
        Assert.Contains("popup: PopupOneButton", screen);
        Assert.Equal(2, ok);
    }

    [Fact]
    public void PrivacyOpensTheDataPrivacyAddressInAGdprCountryElseThePolicy()
    {
        GameRun run = MapWithOptions();
        // Country is read when the policy is clicked. DE takes the data-privacy URL, while US
        // opens the policy popup.
        Native_Brige.Country = "DE";
        string printed = Printed(() => run.Run("click OptionPop.PrivacyPolicy", "wait 1"));
        Native_Brige.Country = "US";
        string screen = run.Run("click OptionPop.PrivacyPolicy", "wait 1", "show");
        // Set back to null so later tests see no country.
        Native_Brige.Country = null;
        Assert.Contains("OpenURL: " + UnityEngine.Analytics.DataPrivacy.PrivacyUrl, printed);
        Assert.Contains("popup: PopupPrivacyPolicy", screen);
    }

    [Fact]
    public void AReplayWithFiveOrFewerMovesLeftCountsAFail()
    {
        GameRun run = Match();
        // limit_Move stands as the moves left at the replay. At 6 no fail is counted; at 5 one is.
        MatchManager.Instance.m_CSD.limit_Move = 6;
        run.Run("click UI_ThreeMatch.ButtonClick Pause", "wait 1", "click PausePop.moveToGameinfo", "wait 2");
        Assert.Equal(0, GameRun.Game.m_GameData.SSD_GetData(1).FailCount);

        run.Run("click MissionPop.Click_MissionPop", "wait 2");
        MatchManager.Instance.m_CSD.limit_Move = 5;
        string screen = run.Run("click UI_ThreeMatch.ButtonClick Pause", "wait 1", "click PausePop.moveToGameinfo", "wait 2", "show");
        Assert.Equal(1, GameRun.Game.m_GameData.SSD_GetData(1).FailCount);
        // The replayed stage starts again with its full 20 moves.
        Assert.Contains("UI_ThreeMatch/MoveLabel: 20", screen);
    }
}
