/*
 * Message popup whose confirm button closes it and then runs an optional callback set by
 * notice_setting. The exit and back paths close it without running the callback. The callback
 * stays stored until the next notice_setting call replaces it, and calling notice_setting without
 * an action stores null.
 */
using UnityEngine;

public class NoticePop : BackClickPop {

    public UILabel notice_txt;
    public UILabel title_txt;
    public System.Action button_action;

    public void Init()
    {
        title_txt.text = Singleton<TableDataManager>.Instance.GetLocalizeText(190);
    }

    public void notice_setting(string notice, System.Action action = null)
    {
        notice_txt.text = notice;
        button_action = action;
    }

    public void ExitClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
    }
    public override void BackButtonClick()
    {
        ExitClick();
    }

    public void ButtonClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
        if (button_action != null)
            button_action();
    }
}
