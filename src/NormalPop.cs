/*
 * Popup with a single exit: both its button and the back key play the Parent_Pop return-to-game
 * animation.
 */
using UnityEngine;

public class NormalPop : BackClickPop {

    public void ExitClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
    }
    public override void BackButtonClick()
    {
        ExitClick();
    }
}
