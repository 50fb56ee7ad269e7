/*
 * Drives the title screen: layout changes for squarer screens, a loading bar, a country check and
 * entry into the game. ProgressLoading resets and shows the bar, ProgressState advances it by one
 * step per call, and ProgressLoadingEnd hides it, starts intro music, turns on the light
 * particles, logs loading time and calls PlayClick. On a first play PlayClick starts the next
 * stage in ThreeMatch; otherwise it opens the WorldMap. ButtonClick switches state by the clicked
 * object's name.
 */
using UnityEngine;

public class UI_Main : UI_Base
{
    public static UI_Main Instance;
    public UISprite Title_BG;
    public GameObject[] Particle_Light;
    public UIAnchor Top_Anchor;
    public UISprite titleTxt;
    public UIAnchor Bottom_Anchor;

    public UISprite Progress_bar;
    public UISprite Progress_barbg;
    public UILabel Porcess_txt;
    public UILabel titelbtn;

    int m_Process = 0;
    /// <summary>
    /// Number of ProgressState calls that fill the bar.
    /// </summary>
    int m_MaxProcess = 6;

    private void Awake()
    {
        Instance = this;

        // The ratio is height over width. For example, 2048/1536 = 1.33 is below 1.5, so both
        // anchors shrink to 0.8 with new offsets, while 1920/1080 = 1.78 keeps the layout.
        float aspectRatio = (float)Screen.height / (float)Screen.width;
        Debug.Log("화면 비율 : " + aspectRatio);
        if (aspectRatio < 1.5)
        {
            Title_BG.transform.localPosition = new Vector3(0, -45, 0);
            Top_Anchor.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Top_Anchor.relativeOffset = new Vector2(0, 0.01f);
            Bottom_Anchor.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            Bottom_Anchor.relativeOffset = new Vector2(0, 0.1f);
        }
    }
    /// <summary>
    /// Returns true when the country code from Native_Brige matches one of the listed codes, each
    /// country being listed in both its three-letter and two-letter form; any other value returns
    /// false.
    /// </summary>
    public bool CheckGDPR()
    {
        Debug.Log(" On Check GDPR");
        Debug.Log(" Native Contry : " + Native_Brige.GetCountry_ISO_3166_1());
        switch (Native_Brige.GetCountry_ISO_3166_1())
        {
            case "GRC":
            case "GR":
            case "NLD":
            case "NL":
            case "DNK":
            case "DK":
            case "DEU":
            case "DE":
            case "LVA":
            case "LV":
            case "ROU":
            case "RO":
            case "LUX":
            case "LU":
            case "LTU":
            case "LT":
            case "MLT":
            case "MT":
            case "BEL":
            case "BE":
            case "BGR":
            case "BG":
            case "SWE":
            case "SE":
            case "ESP":
            case "ES":
            case "SVK":
            case "SK":
            case "SVN":
            case "SI":
            case "IRL":
            case "IE":
            case "EST":
            case "EE":
            case "GBR":
            case "GB":
            case "AUT":
            case "AT":
            case "ITA":
            case "IT":
            case "CZE":
            case "CZ":
            case "HRV":
            case "HR":
            case "CYP":
            case "CY":
            case "PRT":
            case "PT":
            case "POL":
            case "PL":
            case "FRA":
            case "FR":
            case "FIN":
            case "FI":
            case "HUN":
            case "HU":
                return true;
            default:
                return false;
        }
    }

    public void ProgressLoading()
    {
        Progress_bar.fillAmount = 0;
        Progress_bar.gameObject.SetActive(true);
        Progress_barbg.gameObject.SetActive(true);
        Porcess_txt.gameObject.SetActive(true);

    }
    public void ProgresstxtDisplay()
    {
        Porcess_txt.gameObject.SetActive(true);

    }
    public void ProgressLoadingEnd()
    {
        Porcess_txt.gameObject.SetActive(false);
        Progress_bar.gameObject.SetActive(false);
        Progress_barbg.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlayBGM("intro_bgm", true);
        for (int i = 0; i < Particle_Light.Length; i++)
        {
            Particle_Light[i].SetActive(true);
        }

        // Loading time is realtime since startup minus Timechk's LogoTime, cast to long so
        // fractional seconds are dropped. The Timechk object is destroyed afterward whether or not
        // the time was logged.
        if (Timechk.instance != null)
        {
            if (Timechk.instance.isLoadingChek)
            {
                GoogleAnalytics_Manager.Instance.LogEvent_LoadingTime((long)(Time.realtimeSinceStartup - Timechk.instance.LogoTime));
            }

            Timechk.instance.Destroy();

        }
        PlayClick();
    }

    public void ProgressState()
    {
        m_Process++;
        // Each call adds 1/6. One call gives 0.1667 and the text 16%, and five give 83%, because
        // FloorToInt truncates; from the sixth call on the text is set to 100%.
        Progress_bar.fillAmount = (float)m_Process / (float)m_MaxProcess;
        Porcess_txt.text = string.Format("{0}%", Mathf.FloorToInt(Progress_bar.fillAmount * 100));
         
        if(m_Process >= m_MaxProcess)
        {
            Porcess_txt.text = "100%";
            ProgresstxtDisplay();
        }
    }

    public override void StartUI()
    {
    }

    public override void EndUI()
    {
    }

    public void PlayClick()
    {
        GoogleAnalytics_Manager.Instance.LogEvent_NewUser(0, 1);
        
        StageItemManager.Instance.Init();
        AnimationManager.Instance.OnPlay();

        // nowPart and nowplaystage are copied from the current values first. On a first play,
        // TotalnowStage + 1 is passed to GameStart and nextplaychk is set; otherwise the state
        // only switches to WorldMap.
        StageItemManager.Instance.nowPart = StageItemManager.Instance.CurrentPart;
        StageItemManager.Instance.nowplaystage = StageItemManager.Instance.TotalnowStage;
        GameManager.Instance.m_startCarport = true;
        if (GameManager.Instance.m_GameData.GamePlayFirst)
        {
            GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
            GameManager.Instance.GameStart(StageItemManager.Instance.TotalnowStage + 1);
            StageItemManager.Instance.nextplaychk = true;
        }
        else
        {
            GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
        }
    }

    public void ButtonClick(GameObject obj)
    {
        // Matches the clicked object's name; names other than the three listed do nothing.
        switch (obj.name)
        {
            case "Button 1":
                GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
                break;
            case "Button 2":
                GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
                break;
            case "Button 3":
                GameManager.Instance.SetGameState(GAMESTATE.CarPort);
                break;
        }
    }
}
