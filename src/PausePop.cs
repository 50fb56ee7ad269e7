/*
 * Runs the in-game pause popup. Init fills localized labels and sound icons. OnEnable and
 * OnDisable swap the banner ad for a medium ad while the popup is shown, unless the player is
 * ad-free. The buttons toggle sound, resume, restart through the game-info route, or quit. Resume
 * and restart use the Parent_Pop return-to-game animation and quit uses the move-to-bottom one,
 * and each sets GameManager or StageItemManager flags that later logic reads.
 */
using UnityEngine;

public class PausePop : BackClickPop {

    public UILabel title;
    public UILabel resume;
    public UILabel gameinfo;
    public UILabel quit;
    public UISprite effect_off;
    public UISprite bgsound_off;

    public void Init()
    {
        title.text = Singleton<TableDataManager>.Instance.GetLocalizeText(54);
        resume.text = Singleton<TableDataManager>.Instance.GetLocalizeText(55);
        gameinfo.text = Singleton<TableDataManager>.Instance.GetLocalizeText(204);
        quit.text = Singleton<TableDataManager>.Instance.GetLocalizeText(37);
        // The resume ad check runs once per OnResumechk, which is cleared first so a second Init
        // does not repeat it.
        if (GameManager.Instance.OnResumechk == true)
        {
            GameManager.Instance.OnResumechk = false;
            Popup_Manager.INSTANCE.ResumeAdsChk();
        }
        optionchk();
    }

    void OnEnable()
    {
        if (!GameManager.Instance.m_GameData.AdsFreeChk)
        {
            AdMob_Manager.Instance.AdMob_Banner_Hide();
            AdMob_Manager.Instance.AdMob_Medium_Show();
        }
    }

    void OnDisable()
    {
        if (!GameManager.Instance.m_GameData.AdsFreeChk)
        {
            AdMob_Manager.Instance.AdMob_Medium_Hide();
            AdMob_Manager.Instance.AdMob_Banner_Show();
        }
    }

    public void optionchk()
    {
        // Unlike the options popup, the icons come from the stored prefs, and a missing key counts
        // as on.
        bool isEffect = SecurityPlayerPrefs.GetBool("isEffect", true);
        bool isBGM = SecurityPlayerPrefs.GetBool("isBGM", true);
        //  사운드
        if (!isEffect)
            effect_off.spriteName = "icon_sound_off";
        else
            effect_off.spriteName = "icon_sound";

        //  BGM
        if (!isBGM)
            bgsound_off.spriteName = "icon_bgm_off";
        else
            bgsound_off.spriteName = "icon_bgm";
    }

    public void EffectSoundSetting()
    {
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
        if (Singleton<SoundManager>.Instance.isFading == true)
            return;

        if (GameManager.Instance.m_GameData.Bg_Snd == false)
        {
            Singleton<SoundManager>.Instance.isBGM = true;
            Singleton<SoundManager>.Instance.PlayEffect("button_click", false, 1f);
            // Random.Range with int bounds excludes the upper bound, so this plays play_bgm1 or
            // play_bgm2.
            Singleton<SoundManager>.Instance.PlayBGM(string.Format("play_bgm{0}", Random.Range(1, 3)), true, true, 1f);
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

     public void moveToGameinfo()
     {
         // m_replaychk is one of the flags Parent_Pop.Popup_pop_Game checks to restart the current
         // stage.
         GameManager.Instance.m_replaychk = true;
         GetComponent<Parent_Pop>().ComeBackGame();
         // Leaving with five or fewer moves left is also counted as a stage failure.
         if(MatchManager.Instance.m_CSD.limit_Move <= 5)
            MatchManager.Instance.StageFailCount(true);

         MatchManager.Instance.Analytics_GameEnd(false);
     }

    public void QuitClick()
    {
        if (!GameManager.Instance.m_GameData.AdsFreeChk)
        {
            AdMob_Manager.Instance.AdMob_Banner_Hide();
        }

        // Without a fresh stage clear, the quit is flagged as a quit and next-stage play is
        // cancelled; after a clear, it is flagged as an exit instead.
        if (GameManager.Instance.newstageclear == false)        
        {
            GameManager.Instance.playquitchk = true;
            StageItemManager.Instance.nextplaychk = false;
        }
        else
        {
            StageItemManager.Instance.playExitchk = true;
        }

        // Both branches close the popup; when addisplaychk is true, the ad display is set up
        // first.
        if (Popup_Manager.INSTANCE.addisplaychk())
        {
            Popup_Manager.INSTANCE.adddisplaysetting();
            GetComponent<Parent_Pop>().MoveToBottom();
        }
        else
        {
            GetComponent<Parent_Pop>().MoveToBottom();
        }
        MatchManager.Instance.Analytics_GameEnd(false);
    }

    public void resumeClick()
    {
        GetComponent<Parent_Pop>().ComeBackGame();
        GameManager.Instance.resumechk = true;
    }
    /// <summary>
    /// The back key resumes the game rather than quitting.
    /// </summary>
    public override void BackButtonClick()
    {
        resumeClick();
    }
}
