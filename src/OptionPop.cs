/*
 * Drives the options popup. Init fills localized labels, the user ID and the sound and
 * notification icons. The handlers toggle settings, open mail, web and privacy pages, push
 * sub-popups, run a cloud save or load after a confirmation notice, redeem a coupon and handle
 * social login. The sound and notification toggles keep GameManager's GameData, SoundManager and
 * SecurityPlayerPrefs in step and update their icon in the same call. Each sub-popup is chosen by
 * setting popup_index and then calling Popup_Push.
 */
using UnityEngine;
using System;

public class OptionPop : BackClickPop {

    public UILabel userID;
    public UILabel title;
    public UILabel nitification;
    public UILabel howtoplay;
    public UILabel support;
    public UILabel notification;
    public UILabel PrivacyPolicyLabel;
    public UILabel TermsofServiceLabel;
    public UISprite chkbox;
    public UISprite chkeckon;
    public UISprite effect_off;
    public UISprite bgsound_off;
    public GameObject Cp_Obj;
    public UILabel lb_InputField;
    public UILabel language_label;
    public TextLocalization SaveText;
    public TextLocalization LoadText;
    public TextLocalization GetText;

    public UILabel lb_fbLink;

    public void Init()
    {
        // Icons are set before fonts and texts. The login label reflects the current login state,
        // and the three TextLocalization components are refreshed by calling their OnEnable
        // directly.
        optionchk();
        fontchange();
        userID.text = null;
        userID.text = string.Format("USER ID : {0}", Native_Brige.GetUUID());
        title.text = Singleton<TableDataManager>.Instance.GetLocalizeText(19);
        nitification.text = Singleton<TableDataManager>.Instance.GetLocalizeText(20);
        howtoplay.text = Singleton<TableDataManager>.Instance.GetLocalizeText(21);
        support.text = Singleton<TableDataManager>.Instance.GetLocalizeText(22);
        language_label.text = Singleton<TableDataManager>.Instance.GetLocalizeText(184);
        lb_InputField.text = Singleton<TableDataManager>.Instance.GetLocalizeText(181);
		PrivacyPolicyLabel.text = Singleton<TableDataManager>.Instance.GetLocalizeText(216);
        TermsofServiceLabel.text = Singleton<TableDataManager>.Instance.GetLocalizeText(217);
        lb_fbLink.text = FaceBook_Manager.isLoggedIn ? "Logout" : "Login";
        SaveText.OnEnable();
        LoadText.OnEnable();
        GetText.OnEnable();
    }

    public void fontchange()
    {
        // GetComponentsInChildren with no argument finds only active children, so labels under
        // inactive objects keep their old font.
        FontManager[] FManager = GetComponentsInChildren<FontManager>();
        for (int i = 0; i < FManager.Length; ++i)
        {
            FManager[i].FontSetting();
        }
    }

    public void optionchk()
    {//  사운드
        // The icons follow SoundManager's flags, but the toggles below branch on GameData's
        // Effect_Snd and Bg_Snd, so the two must agree for the icon to match what the next press
        // does.
        if (!Singleton<SoundManager>.Instance.isEffect)
            effect_off.spriteName = "icon_sound_off";
        else
            effect_off.spriteName = "icon_sound";
    
        //  BGM
        if (!Singleton<SoundManager>.Instance.isBGM)
            bgsound_off.spriteName = "icon_bgm_off";
        else
            bgsound_off.spriteName = "icon_bgm";

        // The check mark is only turned on here; with Notification 0 it keeps whatever active
        // state it already had.
        if( GameManager.Instance.m_GameData.Notification == 1)
            chkeckon.gameObject.SetActive(true);
    }

    public void EffectSoundSetting()
    {
        // Turning effects on sets isEffect before playing the click so the click is heard; turning
        // them off plays no click.
        if (GameManager.Instance.m_GameData.Effect_Snd == false)
        {
            Singleton<SoundManager>.Instance.isEffect = true;
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            SecurityPlayerPrefs.SetBool("isEffect", true);
            effect_off.spriteName = "icon_sound";
            GameManager.Instance.m_GameData.Effect_Snd = true;
        }
        else if (GameManager.Instance.m_GameData.Effect_Snd == true)
        {
            Singleton<SoundManager>.Instance.isEffect = false;
            SecurityPlayerPrefs.SetBool("isEffect", false);
            effect_off.spriteName = "icon_sound_off";
            GameManager.Instance.m_GameData.Effect_Snd = false;
        }
    }

    public void BGSoundSetting()
    {
        // While SoundManager reports a fade, the press is ignored, leaving flags, prefs and icon
        // unchanged.
        if (Singleton<SoundManager>.Instance.isFading == true)
            return;

        if (GameManager.Instance.m_GameData.Bg_Snd == false)
        {
            Singleton<SoundManager>.Instance.isBGM = true;   
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            // Turning music back on in this popup starts the intro track.
            Singleton<SoundManager>.Instance.PlayBGM("intro_bgm", true, true, 1f);
            SecurityPlayerPrefs.SetBool("isBGM", true);
            bgsound_off.spriteName = "icon_bgm";
            GameManager.Instance.m_GameData.Bg_Snd = true;
        }
        else if (GameManager.Instance.m_GameData.Bg_Snd == true)
        {
            Singleton<SoundManager>.Instance.isBGM = false;
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            Singleton<SoundManager>.Instance.StopBGM(false, 0.5f);
            SecurityPlayerPrefs.SetBool("isBGM", false);
            bgsound_off.spriteName = "icon_bgm_off";
            GameManager.Instance.m_GameData.Bg_Snd = false;
        }
    }

    public void NotificationSetting()
    {
        // Only the values 0 and 1 are handled; any other stored value makes the press do nothing.
        if (GameManager.Instance.m_GameData.Notification == 0)
        {
            GameManager.Instance.m_GameData.Notification = 1;
            SecurityPlayerPrefs.SetInt("notification", 1);
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            chkeckon.gameObject.SetActive(true);
            IGAWorks_Manager.instance.SetNotificationIcon(true);
        }
        else if (GameManager.Instance.m_GameData.Notification == 1)
        {
            GameManager.Instance.m_GameData.Notification = 0;
            SecurityPlayerPrefs.SetInt("notification", 0);
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            chkeckon.gameObject.SetActive(false);
            IGAWorks_Manager.instance.SetNotificationIcon(false);
        }
    }

    
    public void Support()
    {
        // Subject and body are escaped separately, so their text cannot break the mailto query.
        string mailto = "support@samplestudio.example";

        // Subject cannot contain any line-breaks or '&', but %20 can be used for spaces (cool trick!)
        string subject = MyEscapeURL("★" + Application.productName + "★ Support Mail");

        // NOTE: Line breaks ARE allowed in the body.
        string body = MyEscapeURL("-------------------------------------\n");

        Application.OpenURL("mailto:" + mailto + "?subject=" + subject + "&body=" + body);
    }

    public static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void LanguageClick()
    {
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupLanguage;
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public override void BackButtonClick()
    {
        GetComponent<Parent_Pop>().MoveToBottom();
    }
    public void displayhowtoplay()
    {
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupGuide;
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public void Save()
    {
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupNotice;
        // The shared NoticePop gets the confirmation text and Save_Action before the push, so the
        // save starts only if the player presses its confirm button.
        Popup_Manager.INSTANCE.popup_list[(int)PopupType.PopupNotice].GetComponent<NoticePop>().notice_setting(Singleton<TableDataManager>.Instance.GetLocalizeText(191), Save_Action);
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public void Save_Action()
    {
        // Save and load use the same saved-game name, so a load reads back what the last save
        // wrote.
        GPGS_Manager.Instance.OpenSavedGame("jw_sd", GPGS_Manager.SaveGameType.Save, true, LoadingType.Circle);
    }

    public void Load()
    {
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupNotice;
        Popup_Manager.INSTANCE.popup_list[(int)PopupType.PopupNotice].GetComponent<NoticePop>().notice_setting(Singleton<TableDataManager>.Instance.GetLocalizeText(194), Load_Action);
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public void Load_Action()
    {
        GPGS_Manager.Instance.OpenSavedGame("jw_sd", GPGS_Manager.SaveGameType.Load, true, LoadingType.Circle);
    }
        
    public void CpApply()
    {
        Debug.Log("okcp : "+lb_InputField.text);
        string insert_cp = lb_InputField.text;

        // This is an exact, case-sensitive match against the fixed coupon code.
        bool isCorrectCP = insert_cp.Equals("JW2018");
        
        // There are three outcomes: an already redeemed code shows text 183, a first valid entry
        // opens the reward popup, and anything else shows text 182.
        if (GameManager.Instance.m_GameData.isUsedFacebookCoupon && isCorrectCP)
        {
            lb_InputField.text = Singleton<TableDataManager>.Instance.GetLocalizeText(183);
        }
        else if(isCorrectCP)
        {
            Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupOneButton;
            OneButtonPopup.TitleIndex = 18;
            OneButtonPopup.NoticeIndex = 131;
            OneButtonPopup.Count = 1000;
            OneButtonPopup.ImageName = "gold_01";
            // The gold and the used flag are granted only when the OneButtonPopup OK path runs,
            // which its OK button or its back key reaches. OnOKClickButton clears the static
            // action before invoking it.
            OneButtonPopup.OKButtonAction += () =>
            {
                GameManager.Instance.m_GameData.MyGold += 1000;
                SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
                // The world map gold display is refreshed only while that game state is active.
                if (GameManager.Instance.GetGameState() == GAMESTATE.WorldMap)
                    WorldMapUI.instance.GoldRefresh();

                GameManager.Instance.m_GameData.isUsedFacebookCoupon = true;
                SecurityPlayerPrefs.SetBool("isUsedFacebookCoupon", true);

                lb_InputField.text = Singleton<TableDataManager>.Instance.GetLocalizeText(131);
                OneButtonPopup.OKButtonAction = null;
            };
            Popup_Manager.INSTANCE.Popup_Push();
        }
        else
        {
            lb_InputField.text = Singleton<TableDataManager>.Instance.GetLocalizeText(182);
        }
    }

    // 개인정보 보호
    public void PrivacyPolicy()
    {
        // When CheckGDPR is true, the privacy URL is fetched through Unity Analytics and opened in
        // the browser; otherwise the in-game privacy popup is pushed.
        if (UI_Main.Instance.CheckGDPR())
        {
            OpenDataPrivacyUrl();
        }
        else
        {
            Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupPrivacyPolicy;
            Popup_Manager.INSTANCE.Popup_Push();
        }
    }

    void OnFailure(string reason)
    {
        Debug.LogWarning(string.Format("Failed to get data privacy url: {0}", reason));
    }

    void OpenUrl(string url)
    {
        Debug.Log(string.Format("Received data privacy URL: {0}", url));
        // Records that the browser was opened, so the next return to the app fetches the opt-out
        // status again.
        urlOpened = true;
        Application.OpenURL(url);
    }

    void OpenDataPrivacyUrl()
    {
        UnityEngine.Analytics.DataPrivacy.FetchPrivacyUrl(OpenUrl, OnFailure);
    }
    bool urlOpened = false;

    void OnApplicationFocus(bool hasFocus)
    {
        // Runs once per opened URL: the flag is cleared before the opt-out status is fetched after
        // the player comes back to the app.
        if (hasFocus && urlOpened)
        {
            urlOpened = false;
            UnityEngine.Analytics.DataPrivacy.FetchOptOutStatus();
        }
    }

    // 이용약관.
    public void TermsofService()
    {
        Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupTermsofService;
        Popup_Manager.INSTANCE.Popup_Push();
    }

    public void FacebookLogin()
    {
        if (!FaceBook_Manager.isLoggedIn)
        {
            // The label follows isSuccess. An empty msg is only logged and does not change the
            // label.
            FaceBook_Manager.Instance.FBLogin((isSuccess, msg) =>
            {
                if (string.IsNullOrEmpty(msg))
                {
                    Debug.Log("[OptionPop]FB Login Failed in FacebookLogin.");
                }

                lb_fbLink.text = (isSuccess == true) ? "Logout" : "Login";
            });
        }
        else
        {
            // Logout updates the label at once, without waiting for any result.
            FaceBook_Manager.Instance.FBLogout();
            lb_fbLink.text = "Login";
        }
    }

    public void OpenFBSite()
    {
        Application.OpenURL("https://www.facebook.com/samplestudio");
    }

    public void OpenTWSite()
    {
        Application.OpenURL("https://twitter.com/samplestudio");
    }
}
