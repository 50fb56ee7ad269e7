using UnityEngine;

/// <summary>
/// Reusable single-button notice, set up through static fields before it is pushed.
/// </summary>
public class OneButtonPopup : BackClickPop
{
    [SerializeField]
    private UILabel TitleText;
    [SerializeField]
    private UILabel NoticeText;
    [SerializeField]
    private UILabel CountText;
    [SerializeField]
    private UISprite ImageSprite;

    // 1. TitleIndex
    // 2. Count
    public static int TitleIndex = 0;
    public static int NoticeIndex = 0;
    public static int Count = 0;
    public static string ImageName = string.Empty;
    public static System.Action OKButtonAction = null;
    /// <summary>
    /// A negative NoticeIndex or Count leaves that label empty; zero still prints "+0".
    /// </summary>
    public virtual void Init()
    {
        TitleText.text = Singleton<TableDataManager>.Instance.GetLocalizeText(TitleIndex);
        if (NoticeIndex >= 0)
            NoticeText.text = Singleton<TableDataManager>.Instance.GetLocalizeText(NoticeIndex);
        else
            NoticeText.text = string.Empty;

        if (Count >= 0)
            CountText.text = string.Format("+{0}", Count);
        else
            CountText.text = string.Empty;

        ImageSprite.spriteName = ImageName;
    }

    public void ExitClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
    }


    public override void BackButtonClick()
    {
        ExitClick();
        // Back runs the OK action as well, so any reward tied to OK is still granted.
        OnOKClickButton();
    }
    public void OnOKClickButton()
    {
        // The action is cleared before it runs so the next caller's popup can't fire it again, and
        // runs once this popup is closed, so it may set up and push another popup of its own.
        System.Action action = OKButtonAction;
        OKButtonAction = null;
        gameObject.SetActive(false);
        Popup_Manager.INSTANCE.Popup_Pop();
        if (action != null)
            action();
    }

    public void Show()
    {
    }
}
