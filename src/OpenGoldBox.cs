/*
 * Plays the purchase sound when the gold box appears, blocks touch input for one second, then
 * hides itself and pushes the gold reward popup.
 */
using UnityEngine;
using System.Collections;

public class OpenGoldBox : MonoBehaviour
{


	// Use this for initialization
	void Start ()
    {
        StartCoroutine(popupdisplay());
        Singleton<SoundManager>.Instance.PlayEffect("buy", false, 1f);
	}

    IEnumerator popupdisplay()
    {
        GameManager.Instance.m_isTouch = false;
        yield return new WaitForSeconds(1f);
        // No yield follows the deactivation, so the push and the touch restore still run in this
        // step. A yield added after this line would stop the coroutine there and leave touch
        // disabled.
        this.gameObject.SetActive(false);
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupRewardGold;
        Popup_Manager.INSTANCE.Popup_Push();
        GameManager.Instance.m_isTouch = true;
    }
}
