/*
 * Boots the game, switches between screens and reports results to Google Play. Awake publishes the
 * static Instance and sets frame pacing. Start shows the main screen and runs Process, which loads
 * tables in batches one frame apart, then player data, settings, language and the network clock,
 * and advances the loading bar after each batch. SetGameState toggles the world camera and map,
 * ends the current UI root and shows the roots tagged with the requested state. Achievement
 * thresholds are cached in the AcvNext fields and compared against progress, and each unlock
 * advances a persisted index by one step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. GPGS_LeaderBoardUpdate also writes through it, so Awake must have run before
    /// scores are reported.
    /// </summary>
    public static GameManager Instance;

    public Camera WorldCamera;
    public Camera UICamera;
    public Camera MatchCamera;
    public GameObject m_WorldMap;

    /// <summary>
    /// Holds the root that SetGameState last made current. It is null until the first SetGameState
    /// call, and GetGameState reads it, so GetGameState depends on that call having happened.
    /// </summary>
    [HideInInspector] public UI_Base m_CrruntUI;
    /// <summary>
    /// Each root carries the GAMESTATE it belongs to. SetGameState shows the roots that match the
    /// requested state, hides the rest and skips null entries.
    /// </summary>
    public List<UI_Base> m_UIRootInfo = new List<UI_Base>();

    //--------------------									
    //data										
    //--------------------
    public WorldData m_WorldData;
    /// <summary>
    /// Filled from stored prefs by GameDataLoad during Process. GameSetting and GetCurrentTime read
    /// it, so they run after that load.
    /// </summary>
    public GameData m_GameData = new GameData();

    //--------------------
    //--------------------

    public bool m_isTouch = true;

    /// <summary>
    /// When true, Process skips the opening loading-screen step and ends by switching to ThreeMatch
    /// instead of staying on Main.
    /// </summary>
    public bool isPlayFromEditor = false;

    public int rewardTruckgrade = 0;

    public int m_FoodTruckAlbumIndex = 0;

    public bool carportmovechk = false;

    public int m_fulladdisplaycnt = 0;

    /// <summary>
    /// Becomes true 180 seconds after GameResultAddChk is called; Init resets it to false.
    /// </summary>
    public bool m_gameresult_add_displaychk = false;
    /// <summary>
    /// Cleared by ResumeAdsTimechk and set true again 60 seconds later by Add_Display_Time.
    /// </summary>
    public bool m_add_displaychk = false;
    public bool playstatechk = false;
    public bool gameresultchk = false;
    public bool resumechk = false;
    public bool OnResumechk = false;
    /// <summary>
    /// GetCurrentTime sets this only the first time a hot-time window is reached on the current
    /// day. Every call to GetCurrentTime first clears it.
    /// </summary>
    public bool dailyrewardchk = false;
    public bool playquitchk = false;
    public bool newstageclear = false;
    public bool unclokgoldchk = false;
    //--------------------
    public bool m_specialmissionchk = false;
    public bool m_specialmissionstart = false;
    //--------------------
    public bool m_restatchk = false;
    public bool m_replaychk = false;
    public bool m_addfreedisplaychk = false;
    public bool m_Achivementloginchk = false;
    public bool m_LeadBoardloginchk = false;
    public bool m_coupongoldechk = false;
    public int m_coupongold = 0;
    public int m_rewardtrucklevel = 0;
    public bool m_trucktutorialstatus = false;
    public bool m_specialPopchk = false;
    public bool gamecontinuefree = false;
    public bool freemovechk = false;
    public bool m_ratechk = false;
    public bool m_ratepopchk = false;
    //------------
    public bool m_startCarport = false;
    public int m_randomGrade = 0;
    public bool m_randombestgrade = false;
    //------------
    public bool m_adsRewardchk = false;
    //------------
    //------------
    public bool m_playnextdir = false;
    public int AcvNextStage = 0;
    public int AcvNextStar = 0;
    public int AcvNextCombo = 0;
    public int AcvNextScore = 0;
    /// <summary>
    /// Holds the threshold chosen by GPGS_AchivenmentCompare. Because it is a field, a type that
    /// the switch does not handle reuses the previous value.
    /// </summary>
    int acv_value = 0;
    bool stage_must_clear = false;

    //--------------------
    void Awake()
    {
        // Published first, so scripts that start after this Awake can reach the manager.
        Instance = this;

        // Preallocates DOTween room for 3000 tweeners and 1000 sequences, so the pools need not
        // grow while many tweens run.
        DOTween.SetTweensCapacity(3000, 1000);
        // Unity ignores targetFrameRate while vSync is on, so vSync is turned off for the 60 fps
        // cap to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        Init();
    }

    void Init()
    {

        m_gameresult_add_displaychk = false;
        m_add_displaychk = false;
        m_rewardtrucklevel = 16;
        playstatechk = false;
        gameresultchk = false;
        m_isTouch = true;
    }

    //--------------------
    void Start()
    {

        // The Main state hides the world map, so the map is switched back on right after the UI
        // switch.
        SetGameState(GAMESTATE.Main);
        m_WorldMap.SetActive(true);
        // Loading runs as a coroutine so the loading UI can redraw between batches.
        StartCoroutine(Process());
    }

    //--------------------
    IEnumerator Process()
    {
        // Only a normal launch opens the loading screen and credits an extra progress step. Such a
        // launch calls TableLoadPlus six times; an editor launch calls it five times.
        if (isPlayFromEditor == false)
        {
            UI_Main.Instance.ProgressLoading();
            TableLoadPlus();
            yield return null;
        }

        // Each batch is followed by TableLoadPlus and a one-frame yield, so the progress bar
        // advances and renders between loads.
        Singleton<TableDataManager>.Instance.Load_GateWay();
        Singleton<TableDataManager>.Instance.Load_GoldBox();
        TableLoadPlus();
        yield return null;

        Singleton<TableDataManager>.Instance.Load_Shop();
        Singleton<TableDataManager>.Instance.Load_DailyReward();
        Singleton<TableDataManager>.Instance.Load_MissionGold();
        Singleton<TableDataManager>.Instance.Load_BuyGold();
        // The achievement table must be loaded before GameSetting, which scans it to compute the
        // next thresholds.
        Singleton<TableDataManager>.Instance.Load_Achivement();
        Singleton<TableDataManager>.Instance.Load_FreeCoinReward();
        Singleton<TableDataManager>.Instance.Load_PackageItem();
        Singleton<TableDataManager>.Instance.Load_FreeBoxReward();
        TableLoadPlus();
        yield return null;

        // World 0 is the only world loaded at startup.
        m_WorldData = DataManager.LoadWorld(0);

        // Player data is loaded before GameSetting and before the first-play and hot-time checks
        // below, since all of them read m_GameData.
        GameDataLoad();
        GameSetting();
        TableLoadPlus();
        yield return null;

        // A first launch takes the device language. Later launches restore the index stored under
        // "CurrenLanguage", which defaults to 0. In both cases the localizing table is loaded
        // afterwards in the chosen language.
        if (m_GameData.GamePlayFirst == true)
        {
            Singleton<TableDataManager>.Instance.LocalTextSetting(Native_Brige.GetLanguage());
        }
        else
        {
            Singleton<TableDataManager>.Instance.currentLanguage = (TableDataManager.LOCALIZE_DATA_TYPE) SecurityPlayerPrefs.GetInt("CurrenLanguage", 0);
        }

        Singleton<TableDataManager>.Instance.Load_LocalizingTable();
        TableLoadPlus();
        yield return null;

        // **********************
        // interet 시간 로컬타임
        // **********************
        GetCurrentTime();
        TableLoadPlus();
        yield return null;

        // The loading screen closes only after every batch has run, including the network time
        // request, which runs on this thread and can wait up to the socket timeout.
        UI_Main.Instance.ProgressLoadingEnd();
        // Editor launches go straight to the match screen. Normal launches stay on the Main state
        // set in Start.
        if (isPlayFromEditor == true)
        {
            SetGameState(GAMESTATE.ThreeMatch);
            yield break;
        }
    }

    /// <summary>
    /// The NTP host GetNetworkTime asks; a setting so a local time server can stand in.
    /// </summary>
    public static string NtpServer = "time3.google.com";

    //--------------------
    static public DateTime GetNetworkTime()
    {
        // The whole request runs synchronously on the caller's thread. Any failure, from DNS
        // lookup to a receive timeout, falls into the catch.
        try
        {
            // NTP message size - 16 bytes of the digest (RFC 2030)
            var ntpData = new byte[48];

            //Setting the Leap Indicator, Version Number and Mode values
            ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)
            // Only the first resolved address is used; an empty list throws and lands in the
            // catch.
            var addresses = Dns.GetHostEntry(NtpServer).AddressList;

            //The UDP port number assigned to NTP is 123
            var ipEndPoint = new IPEndPoint(addresses[0], 123);
            //NTP uses UDP

            using (var socket = new Socket(ipEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                // Connecting a UDP socket only fixes the remote endpoint, so Send and Receive need
                // no address.
                socket.Connect(ipEndPoint);

                //Stops code hang if NTP is blocked
                socket.ReceiveTimeout = 3000;

                socket.Send(ntpData);
                // The reply overwrites the same 48-byte buffer, so the fields read below come from
                // the server's answer.
                socket.Receive(ntpData);
                socket.Close();
            }

            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;


            //Get the seconds part
            ulong intPart = BitConverter.ToUInt32(ntpData, serverReplyTime);

            //Get the seconds fraction
            ulong fractPart = BitConverter.ToUInt32(ntpData, serverReplyTime + 4);

            //Convert From big-endian to little-endian
            intPart = SwapEndianness(intPart);
            // BitConverter reads in host byte order while NTP sends big-endian values, so both
            // words are swapped.
            fractPart = SwapEndianness(fractPart);

            // The fraction counts units of 1/2^32 second. For example, fractPart 0x80000000 gives
            // 2147483648*1000/4294967296 = 500 ms, and that product fits in a ulong.
            var milliseconds = intPart * 1000 + (fractPart * 1000) / 0x100000000L;

            //**UTC** time
            var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

            // The result has UTC kind, so its Hour and Day are UTC values, not the device's local
            // time.
            return networkDateTime;
        }
        catch (Exception)
        {
            Debug.Log("인터넷이 안돼서 시간못가져옴");
            // A DateTime of zero ticks marks failure; GetCurrentTime tests Ticks == 0 to detect
            // it.
            return new DateTime(0);
        }
    }

    /// <summary>
    /// Reverses the order of the low four bytes, so 0x11223344 becomes 0x44332211; higher bits are
    /// dropped.
    /// </summary>
    static uint SwapEndianness(ulong x)
    {
        return (uint) (((x & 0x000000ff) << 24) +
                       ((x & 0x0000ff00) << 8) +
                       ((x & 0x00ff0000) >> 8) +
                       ((x & 0xff000000) >> 24));
    }

    /// <summary>
    /// Decides the hot-time reward from network UTC time. Both reward flags start false on each
    /// call, so offline play, a failed request or an hour outside the three windows leaves them
    /// false.
    /// </summary>
    public void GetCurrentTime()
    {
        dailyrewardchk = false;
        m_adsRewardchk = false;
        if (Native_Brige.isOnline() == true)
        {
			DateTime currentDate = GetNetworkTime();
            Debug.Log("현재 시간 : " + currentDate);
            // On failure the method leaves here without touching the hot-time flags or
            // supersaletimechk.
            if(currentDate.Ticks == 0)
                return;
            
            int currentday = currentDate.Day;
            int currenthour = currentDate.Hour;

            // A new day-of-month value resets all three window flags in prefs and in memory, so
            // each window grants its reward once per day.
            if (m_GameData.HotTimeDay != currentday)
            {
                SecurityPlayerPrefs.SetInt("HotTimeDay", currentday);
                SecurityPlayerPrefs.SetBool("HotTimeHour1", false);
                SecurityPlayerPrefs.SetBool("HotTimeHour2", false);
                SecurityPlayerPrefs.SetBool("HotTimeHour3", false);
                m_GameData.HotTimeDay = currentday;
                m_GameData.HotTimeHour1 = false;
                m_GameData.HotTimeHour2 = false;
                m_GameData.HotTimeHour3 = false;
            }

            // The windows are hours [2,5), [10,13) and [19,22) UTC. At 11:30 with HotTimeHour2
            // false, dailyrewardchk becomes true and the flag is stored. A later call at 12:00
            // leaves dailyrewardchk false but still sets the sale flag.
            if (2 <= currenthour && currenthour < 5) // 2 시 
            {
                if (!m_GameData.HotTimeHour1)
                {
                    dailyrewardchk = true;
                    m_GameData.HotTimeHour1 = true;
                    SecurityPlayerPrefs.SetBool("HotTimeHour1", true);
                }

                // The sale flag is set for the whole window, whether or not the reward was already
                // given, and nothing here clears it.
                Singleton<TimeManager>.Instance.supersaletimechk = true;
            }
            else if (10 <= currenthour && currenthour < 13) // 10 시 
            {
                if (!m_GameData.HotTimeHour2)
                {
                    dailyrewardchk = true;
                    m_GameData.HotTimeHour2 = true;
                    SecurityPlayerPrefs.SetBool("HotTimeHour2", true);
                }

                Singleton<TimeManager>.Instance.supersaletimechk = true;
            }
            else if (19 <= currenthour && currenthour < 22) // 19 시 
            {
                if (!m_GameData.HotTimeHour3)
                {
                    dailyrewardchk = true;
                    m_GameData.HotTimeHour3 = true;
                    SecurityPlayerPrefs.SetBool("HotTimeHour3", true);
                }

                Singleton<TimeManager>.Instance.supersaletimechk = true;
            }
        }
    }

    //--------------------------------------------
    //광고가 붙어도 게임결과창까지는 광고없도록
    public void GameResultAddChk()
    {
        // Starts a one-shot 180-second timer; each call starts its own coroutine.
        StartCoroutine(AddTimechk());
    }

    IEnumerator AddTimechk()
    {
        yield return new WaitForSeconds(180.0f);
        m_gameresult_add_displaychk = true;
    }
    //--------------------------------------------
    //--------------------
    //--------------------
    //--------------------
    public void ResumeAdsTimechk()
    {
        Debug.Log("ResumeAdsTimechk::::::::" + m_add_displaychk);
        // The flag is reset before the 60-second wait. Timers started by earlier calls keep
        // running and set the flag when they finish.
        m_add_displaychk = false;
        StartCoroutine(Add_Display_Time());
    }

    IEnumerator Add_Display_Time()
    {
        yield return new WaitForSeconds(60.0f);
        m_add_displaychk = true;
    }

    public void TableLoadPlus()
    {
        // Advances the loading bar by one step; Process calls this once per batch.
        UI_Main.Instance.ProgressState();
    }

    //--------------------
    public void GameDataLoad()
    {

        m_GameData.LoadData_PlayerPrefs(false);

    }

    //--------------------
    public void GameSetting()
    {
        // Caches each achievement type's next target from its stored progress index; -1 means that
        // type has no further step.
        AcvNextStage = GPGS_AchievemenetNextValue(AchievementType.Stage, m_GameData.AcvStageIndex);
        AcvNextStar = GPGS_AchievemenetNextValue(AchievementType.Star, m_GameData.AcvStarIndex);
        AcvNextCombo = GPGS_AchievemenetNextValue(AchievementType.Combo, m_GameData.AcvComboIndex);
        AcvNextScore = GPGS_AchievemenetNextValue(AchievementType.Score, m_GameData.AcvScoreIndex);

        //------
        m_playnextdir = false;
        //------

        if (m_GameData.GamePlayFirst == true)
        {
            // A first launch clears the in-memory list, then gives three item slots a count of 2
            // each, both in prefs under "MyItem0" to "MyItem2" and in the list.
            m_GameData.MyItemCnt.Clear();

            for (int i = 0; i < 3; i++)
            {
                SecurityPlayerPrefs.SetInt("MyItem" + i, 2);

                m_GameData.MyItemCnt.Add(2);
            }
        }

        m_specialPopchk = SecurityPlayerPrefs.GetBool("SpecialPopchk", false);

        if (m_GameData.GamePlayFirst == true)
        {
            // Stores that the first launch is done and sets up the free-ad and mission-day timers
            // once.
            SecurityPlayerPrefs.SetBool("GamePalyFirst", false);
            Singleton<TimeManager>.Instance.AddFreeSetting();
            Singleton<TimeManager>.Instance.MissionDaySetting();
        }

        // The ad timers and the banner start only for players without ad-free status.
        if (m_GameData.AdsFreeChk == false)
        {
            GameResultAddChk();
            ResumeAdsTimechk();
            AdMob_Manager.Instance.Init_Banner();
        }

        if (Singleton<TimeManager>.Instance.AddFreeCheck())
        {
            m_addfreedisplaychk = true;
        }

        // When the mission-day check passes, the sale timer and mission day are set up again, and
        // mission progress restarts at level 0 in prefs and memory.
        if (Singleton<TimeManager>.Instance.MissionDayChk())
        {
            Singleton<TimeManager>.Instance.SetSaleTimer(1);

            Singleton<TimeManager>.Instance.MissionDaySetting();

            SecurityPlayerPrefs.SetInt("nowmissionlevel", 0);
            m_GameData.NowMissionLevel = 0;
        }
    }


    //--------------------
    public GAMESTATE GetGameState()
    {
        // Reads the current root, so an earlier SetGameState call is needed.
        return m_CrruntUI.m_GameState;
    }
    
    public void SetGameState(GAMESTATE gamestate)
    {
        // Camera and map are set before the same-state check below, so repeating the current state
        // still reapplies them.
        switch (gamestate)
        {
            case GAMESTATE.Main:
                WorldCamera.enabled = true;
                m_WorldMap.SetActive(false);
                break;

            case GAMESTATE.WorldMap:
                WorldCamera.enabled = true;
                m_WorldMap.SetActive(true);
                break;

            case GAMESTATE.ThreeMatch:
                WorldCamera.enabled = false;
                m_WorldMap.SetActive(false);
                break;

            case GAMESTATE.CarPort:
                WorldCamera.enabled = false;
                m_WorldMap.SetActive(false);
                break;
            case GAMESTATE.InitGame:
                break;
        }

        // Requesting the current state returns here without restarting its UI. A different state
        // ends the old root before the new one is shown.
        if (m_CrruntUI != null)
        {
            if (m_CrruntUI.m_GameState != gamestate)
            {
                m_CrruntUI.EndUI();
            }
            else
            {
                return;
            }
        }

        // If several roots share the state, all of them are shown and the last one in the list
        // becomes current.
        for (int i = 0, imax = m_UIRootInfo.Count; i < imax; i++)
        {
            if (m_UIRootInfo[i] == null)
                continue;

            if (m_UIRootInfo[i].m_GameState == gamestate)
            {
                m_UIRootInfo[i].gameObject.SetActive(true);
                m_CrruntUI = m_UIRootInfo[i];
            }
            else
            {
                m_UIRootInfo[i].gameObject.SetActive(false);
            }
        }

        // StartUI runs only after every root has been shown or hidden.
        m_CrruntUI.StartUI();
    }

    //--------------------	
    public void GameStart(int stage)
    {
        StartCoroutine(Co_GameStart(stage));
    }

    IEnumerator Co_GameStart(int stage)
    {
        // Returns pooled objects and yields one frame, so the match starts on the frame after the
        // pool is restored.
        ObjectPool.Instance.Restore_All();
        yield return null;

        MatchManager.Instance.StartGame(stage);
    }

    // Google Play Game Service
    #region Google Play Game Service

    public void GPGS_LeaderBoardUpdate(int type, int value)
    {
        // Nothing is stored or reported unless logged in. Type 0 also saves the value as the local
        // best score; type 1 and any unlisted type do nothing.
        if (m_GameData.LoginChk == false)
            return;

        switch (type)
        {
            case 0:
                Instance.m_GameData.MyBestScore = value;
                SecurityPlayerPrefs.SetInt("GPGSmybestscore", Instance.m_GameData.MyBestScore);
                GPGS_Manager.Instance.ReportScore("LEADERBOARD_ID_0", value);
                break;
            case 1:
                break;
            case 2:
                GPGS_Manager.Instance.ReportScore("LEADERBOARD_ID_2", value);
                break;
            case 3:
                GPGS_Manager.Instance.ReportScore("LEADERBOARD_ID_3", value);
                break;
        }
    }

    /// <summary>
    /// Assumes rows of one achievement type sit next to each other in threshold order: it finds the
    /// first row of the type and steps index rows ahead. With rows Stage 10, Stage 20, Star 5,
    /// Stage index 1 gives 20. Stage index 2 lands on Star and gives -1, as does an index past the
    /// end, an empty table or a missing type.
    /// </summary>
    public int GPGS_AchievemenetNextValue(AchievementType type, int index)
    {
        for (int i = 0; i < Singleton<TableDataManager>.Instance.m_achivement.Count; i++)
        {
            if (type == Singleton<TableDataManager>.Instance.m_achivement[i].type)
            {
                int nextindex = i + index;
                if (nextindex >= Singleton<TableDataManager>.Instance.m_achivement.Count)
                {
                    return -1;
                }
                else
                {
                    if (Singleton<TableDataManager>.Instance.m_achivement[nextindex].type != type)
                    {
                        return -1;
                    }

                    return Singleton<TableDataManager>.Instance.m_achivement[nextindex].value;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// At most one step is unlocked per call. With AcvNextStar 30 and current_value 45, only the
    /// step at 30 is reported; the next call compares against the new threshold.
    /// </summary>
    public void GPGS_AchivenmentCompare(AchievementType type, int current_value)
    {
        if (m_GameData.LoginChk == false)
            return;
        switch (type)
        {
            case AchievementType.Stage:
                acv_value = AcvNextStage;
                break;
            case AchievementType.Star:
                acv_value = AcvNextStar;
                break;
            case AchievementType.Combo:
                acv_value = AcvNextCombo;
                break;
            case AchievementType.Score:
                acv_value = AcvNextScore;
                break;
        }
        // A value of -1 means every step of this type is done.
        if (acv_value == -1)
            return;
        if (current_value >= acv_value)
        {
            GPGS_AchivementUpdate(type);
        }
    }

    /// <summary>
    /// Picks the achievement name from the index before incrementing it, then recomputes the next
    /// threshold and persists the new index so progress survives restarts. Reporting happens last,
    /// once for the chosen step.
    /// </summary>
    public void GPGS_AchivementUpdate(AchievementType type)
    {
        string acv_name = string.Empty;
        switch (type)
        {
            case AchievementType.Stage:
                switch (m_GameData.AcvStageIndex)
                {
                    case 0:
                        acv_name = "ACHIEVEMENT_STAGE_ID_0";
                        break;
                    case 1:
                        acv_name = "ACHIEVEMENT_STAGE_ID_1";
                        break;
                    case 2:
                        acv_name = "ACHIEVEMENT_STAGE_ID_2";
                        break;
                    case 3:
                        acv_name = "ACHIEVEMENT_STAGE_ID_3";
                        break;
                    case 4:
                        acv_name = "ACHIEVEMENT_STAGE_ID_4";
                        break;
                    case 5:
                        acv_name = "ACHIEVEMENT_STAGE_ID_5";
                        break;
                    case 6:
                        acv_name = "ACHIEVEMENT_STAGE_ID_6";
                        break;
                }
                m_GameData.AcvStageIndex++;
                AcvNextStage = GPGS_AchievemenetNextValue(AchievementType.Stage, m_GameData.AcvStageIndex);
                SecurityPlayerPrefs.SetInt("AcvStageIndex", m_GameData.AcvStageIndex);
                break;
            case AchievementType.Star:
                switch (m_GameData.AcvStarIndex)
                {
                    case 0:
                        acv_name = "ACHIEVEMENT_STAR_ID_0";
                        break;
                    case 1:
                        acv_name = "ACHIEVEMENT_STAR_ID_1";
                        break;
                    case 2:
                        acv_name = "ACHIEVEMENT_STAR_ID_2";
                        break;
                    case 3:
                        acv_name = "ACHIEVEMENT_STAR_ID_3";
                        break;
                    case 4:
                        acv_name = "ACHIEVEMENT_STAR_ID_4";
                        break;
                    case 5:
                        acv_name = "ACHIEVEMENT_STAR_ID_5";
                        break;
                    case 6:
                        acv_name = "ACHIEVEMENT_STAR_ID_6";
                        break;
                    case 7:
                        acv_name = "ACHIEVEMENT_STAR_ID_7";
                        break;
                    case 8:
                        acv_name = "ACHIEVEMENT_STAR_ID_8";
                        break;
                }
                m_GameData.AcvStarIndex++;
                AcvNextStar = GPGS_AchievemenetNextValue(AchievementType.Star, m_GameData.AcvStarIndex);
                SecurityPlayerPrefs.SetInt("AcvStarIndex", m_GameData.AcvStarIndex);
                break;
            case AchievementType.Combo:
                switch (m_GameData.AcvComboIndex)
                {
                    case 0:
                        acv_name = "ACHIEVEMENT_COMBO_ID_0";
                        break;
                    case 1:
                        acv_name = "ACHIEVEMENT_COMBO_ID_1";
                        break;
                    case 2:
                        acv_name = "ACHIEVEMENT_COMBO_ID_2";
                        break;
                    case 3:
                        acv_name = "ACHIEVEMENT_COMBO_ID_3";
                        break;
                    case 4:
                        acv_name = "ACHIEVEMENT_COMBO_ID_4";
                        break;
                }
                m_GameData.AcvComboIndex++;
                AcvNextCombo = GPGS_AchievemenetNextValue(AchievementType.Combo, m_GameData.AcvComboIndex);
                SecurityPlayerPrefs.SetInt("AcvComboIndex", m_GameData.AcvComboIndex);
                break;
            case AchievementType.Score:
                switch (m_GameData.AcvScoreIndex)
                {
                    case 0:
                        acv_name = "ACHIEVEMENT_SCORE_ID_0";
                        break;
                    case 1:
                        acv_name = "ACHIEVEMENT_SCORE_ID_1";
                        break;
                    case 2:
                        acv_name = "ACHIEVEMENT_SCORE_ID_2";
                        break;
                    case 3:
                        acv_name = "ACHIEVEMENT_SCORE_ID_3";
                        break;
                    case 4:
                        acv_name = "ACHIEVEMENT_SCORE_ID_4";
                        break;
                    case 5:
                        acv_name = "ACHIEVEMENT_SCORE_ID_5";
                        break;
                    case 6:
                        acv_name = "ACHIEVEMENT_SCORE_ID_6";
                        break;
                    case 7:
                        acv_name = "ACHIEVEMENT_SCORE_ID_7";
                        break;
                }
                m_GameData.AcvScoreIndex++;
                AcvNextScore = GPGS_AchievemenetNextValue(AchievementType.Score, m_GameData.AcvScoreIndex);
                SecurityPlayerPrefs.SetInt("AcvScoreIndex", m_GameData.AcvScoreIndex);
                break;
        }
        // The full value of 100 is sent for every step, so each step is reported as complete.
        GPGS_Manager.Instance.ReportProgress(acv_name, 100.0f);
    }

    #endregion

    public void setStageMustClear(bool isApply)
    {
        stage_must_clear = isApply;
    }

    public bool getStageMustClear()
    {
        return stage_must_clear;
    }
}
