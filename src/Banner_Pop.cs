using UnityEngine;

/// <summary>
/// Closes the mission popup through its Animator: TO_BOTTOM plays the slide out, whose event calls
/// MissionPop.Mission_Pop, which then calls Popup_pop.
/// </summary>
public class Banner_Pop : MonoBehaviour
{
    public void MoveToBottom()
    {
        GetComponent<Animator>().SetBool("TO_BOTTOM", true);
    }

    public void Popup_pop()
    {
        GetComponent<Animator>().SetBool("TO_BOTTOM", false);
        Popup_Manager.INSTANCE.Popup_Pop();
    }
}
