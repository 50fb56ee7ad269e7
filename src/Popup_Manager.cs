using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the popups: popup_list holds one object per PopupType in order, popup_stack
/// the open ones (top last). The back key goes to the top popup. Also decides the full-screen ads.
/// </summary>
public class Popup_Manager : MonoBehaviour
{
    public static Popup_Manager INSTANCE;

    public List<GameObject> popup_list = new List<GameObject>();
    public int popup_index;
    public List<GameObject> popup_stack = new List<GameObject>();
    public List<TutorialTarget> List_Tutorial_Target = new List<TutorialTarget>();
    /// <summary>True while the ad-free offer is shown; the truck then waits.</summary>
    public bool addfree_popupchk;

    private void Awake()
    {
        INSTANCE = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && popup_stack.Count > 0)
        {
            popup_stack[popup_stack.Count - 1].GetComponent<BackClickPop>().BackButtonClick();
        }
    }

    /// <summary>Opens popup_list[popup_index] on top and sends it Init.</summary>
    public void Popup_Push()
    {
        GameObject pop = popup_list[popup_index];
        pop.SetActive(true);
        popup_stack.Add(pop);
        pop.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Closes the top popup (it may already be deactivated by its own button).</summary>
    public void Popup_Pop()
    {
        if (popup_stack.Count == 0)
        {
            return;
        }
        GameObject pop = popup_stack[popup_stack.Count - 1];
        popup_stack.RemoveAt(popup_stack.Count - 1);
        pop.SetActive(false);
    }

    /// <summary>
    /// On a return to the app: a full-screen ad once a minute has passed since the last one.
    /// </summary>
    public void ResumeAdsChk()
    {
        if (addisplaychk())
        {
            adddisplaysetting();
        }
    }

    /// <summary>
    /// A full-screen ad may show: no ad-free purchase, 3 minutes since the start and 1 minute
    /// since the last ad.
    /// </summary>
    public bool addisplaychk()
    {
        GameManager gm = GameManager.Instance;
        return !gm.m_GameData.AdsFreeChk && gm.m_gameresult_add_displaychk && gm.m_add_displaychk;
    }

    /// <summary>Shows the full-screen ad, counts it and restarts the one-minute gap.</summary>
    public void adddisplaysetting()
    {
        GameManager.Instance.m_fulladdisplaycnt++;
        AdMob_Manager.Instance.AdMob_Interstitial_Show();
        GameManager.Instance.ResumeAdsTimechk();
    }
}
