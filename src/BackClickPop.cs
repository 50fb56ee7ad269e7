using UnityEngine;

/// <summary>
/// Base of every popup: Popup_Manager sends the device's back key to the top popup through it.
/// </summary>
public abstract class BackClickPop : MonoBehaviour
{
    public abstract void BackButtonClick();
}
