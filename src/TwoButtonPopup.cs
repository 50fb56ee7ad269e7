/*
 * Adds a close button to OneButtonPopup. Its static action runs before it is cleared and before
 * the popup closes, which is the reverse of the order OnOKClickButton uses.
 */
using UnityEngine;

public class TwoButtonPopup : OneButtonPopup
{
    public static System.Action CloseButtonAction = null;
    public void OnCloseClickButton()
    {
        if (CloseButtonAction != null)
            CloseButtonAction();

        CloseButtonAction = null;
        ExitClick();
    }

    public override void BackButtonClick()
    {
        ExitClick();
        OnCloseClickButton();
    }
}
