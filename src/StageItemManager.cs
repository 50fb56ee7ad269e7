/*
 * Builds the world map's stage buttons from the stage points of a chain of motion paths, tracks
 * the player's place on that map, and moves the Character along a path to the next stage before
 * starting that level. Start counts each path's stage points, which are control points with z of
 * zero. Init then reads the saved part and stage, turns them into one global stage index, and
 * calls StageSetting to create the buttons. That global index, TotalnowStage, is also the index
 * into TotalStage, and plus one it is the stage number used by the game tables and GameStart.
 * After a match, GoldBoxAchive or DirNextStage move progress on, check gateway star needs through
 * GateWayChk, and save the part and stage, while coroutines keep only the parts near the camera
 * active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class StageItemManager : MonoBehaviour
{
    /// <summary>
    /// Part recorded when a level is started, copied from CurrentPart.
    /// </summary>
    public int nowPart;

    /// <summary>
    /// Prefab cloned once per stage button in StageSetting.
    /// </summary>
    public StageItem StageItem;

    /// <summary>
    /// Moved along the motion paths with world positions, but compared to the camera by local y.
    /// </summary>
    public GameObject Character;

    public float speed;

    public GameObject worldmap;

    public UIPanel panel;

    /// <summary>
    /// One parent object per motion path, at the same index. StageSetting parents each path's
    /// buttons here, and the part visibility code assumes these are ordered by increasing local y.
    /// </summary>
    public GameObject[] part;

    public MotionPath TestPath;

    public int Gold;

    public int NeedStar;

    public int NowStar;

    /// <summary>
    /// Set by GoldBoxAchive when the current stage has a chest; while it is true, GoldBoxAchive
    /// does not move on.
    /// </summary>
    public bool goldboxchk;

    /// <summary>
    /// True while a level started by NextStagePlay or DirNextStage is in play. GoldBoxAchive only
    /// moves on when it is set, and MyPostionSetting uses it to recenter the camera.
    /// </summary>
    public bool nextplaychk;

    /// <summary>
    /// Stars handed to the played stage's button by DirNextStage.
    /// </summary>
    public int rewardstar;

    /// <summary>
    /// Global 0-based index of the stage being played, used to reach its button in TotalStage.
    /// </summary>
    public int nowplaystage;

    /// <summary>
    /// When this flag or carportclick is set, MyPostionSetting leaves the Character and camera
    /// where they are, then clears both flags.
    /// </summary>
    public bool stageclickchk;

    public bool carportclick;

    public GameObject nowworldpostion;

    public bool stagestarchange;

    /// <summary>
    /// Set by laststageitemhck when the current stage is the last playable one; NextStageMove then
    /// does nothing.
    /// </summary>
    public bool laststagechk;

    public bool charactermovechk;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static StageItemManager Instance;

    public GameManager m_GameMgr;

    /// <summary>
    /// One path per part; its control points with z equal to zero mark stages.
    /// </summary>
    public MotionPath[] motionPath;
 
    /// <summary>
    /// For each path, how many control points have z of zero; filled in Start.
    /// </summary>
    public int[] StageCount;

    /// <summary>
    /// Count of playable stages: every stage point, minus one per path.
    /// </summary>
    public int MaxStage;

    /// <summary>
    /// Index into motionPath and part.
    /// </summary>
    public int CurrentPart;

    /// <summary>
    /// Index into the current path's stageindex.
    /// </summary>
    public int CurrentStage;

    /// <summary>
    /// Global 0-based index of the current stage across all parts: the sum of StageCount[i] - 1
    /// over earlier parts, plus CurrentStage.
    /// </summary>
    public int TotalnowStage;

    /// <summary>
    /// When true, moveCharacter does not start the next level after the move; it is cleared
    /// afterwards.
    /// </summary>
    public bool playExitchk;

    /// <summary>
    /// Buttons at or after the current stage that still have a chest; rebuilt by StageSetting.
    /// </summary>
    private List<StageItem> GoldBoxStage = new List<StageItem>();

    /// <summary>
    /// Buttons at or after the current stage that have a gateway star requirement, read by
    /// GateWayChk.
    /// </summary>
    private List<StageItem> GateWayStage = new List<StageItem>();

    /// <summary>
    /// Every button in global order, so a button's list index equals its StageNumber; destroyed and
    /// rebuilt by StageSetting.
    /// </summary>
    private List<StageItem> TotalStage = new List<StageItem>();

    public ParticleSystem arrivedeffect;

    private void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        // Each path's stageindex maps a stage's position on that path to its control point index.
        // It is sized for every control point, but only StageCount[i] entries are filled.
        StageCount = new int[motionPath.Length];
        int stagePointCount = 0;
        for (int i = 0; i < motionPath.Length; i++)
        {
            motionPath[i].stageindex = new int[motionPath[i].controlPoints.Length];
            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                if (motionPath[i].controlPoints[j].z == 0f)
                {
                    motionPath[i].stageindex[StageCount[i]] = j;
                    StageCount[i]++;
                    stagePointCount++;
                }
            }
        }
        // Example: two paths with 5 and 4 stage points give 9 - 2 = 7 playable stages, because the
        // final point of each path gets no button.
        MaxStage = stagePointCount - motionPath.Length;
    }

    /// <summary>
    /// Needs Start to have run first, since it reads StageCount.
    /// </summary>
    public void Init()
    {
        m_GameMgr = GameManager.Instance;
        CurrentPart = m_GameMgr.m_GameData.CurrentPart;
        CurrentStage = m_GameMgr.m_GameData.CurrentStage;
        // A saved part past the last path is clamped to the last path's final stage point.
        if (StageCount.Length <= CurrentPart)
        {
            CurrentPart = StageCount.Length - 1;
            CurrentStage = StageCount[CurrentPart] - 1;
        }
        TotalnowStage = 0;
        // Example: StageCount {5, 4} with part 1 and stage 2 gives 4 + 2 = 6.
        for (int i = 0; i < motionPath.Length; i++)
        {
            if (CurrentPart > i)
            {
                TotalnowStage += StageCount[i] - 1;
            }
        }
        TotalnowStage += CurrentStage;
        Debug.Log("MaxStage:::::::::::::" + MaxStage);
        Debug.Log("TotalnowStage:::::::::::::" + TotalnowStage);
        arrivedeffect.Stop();
        arrivedeffect.gameObject.SetActive(false);
        stagestarchange = false;
        playExitchk = false;
        InitPartSetting();
        StageSetting();
    }

    /// <summary>
    /// Destroys and recreates every stage button. Then, if the current stage is already cleared and
    /// sits at the end of its part, it moves progress to the next part.
    /// </summary>
    public void StageSetting()
    {
        if (CurrentPart < 0)
        {
            return;
        }
        GoldBoxStage.Clear();
        GateWayStage.Clear();
        for (int i = 0; i < TotalStage.Count; i++)
        {
            UnityEngine.Object.Destroy(TotalStage[i].gameObject);
        }
        TotalStage.Clear();
        string sprite = string.Empty;
        int totalCount = 0;
        bool isAheadOfCurrent = false;
        for (int i = 0; i < motionPath.Length; i++)
        {
            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                // A path with no stage points adds no buttons.
                if (StageCount[i] <= 0)
                {
                    break;
                }
                // The last control point of a path never gets a button, matching the one point per
                // path left out of MaxStage.
                if (motionPath[i].controlPoints[j].z == 0f && j < motionPath[i].controlPoints.Length - 1)
                {
                    StageItem stageItem = UnityEngine.Object.Instantiate<StageItem>(StageItem);
                    stageItem.theme = i;
                    stageItem.transform.parent = part[i].transform;
                    stageItem.gameObject.transform.localPosition = motionPath[i].controlPoints[j] + motionPath[i].transform.localPosition;
                    // totalCount runs across all paths, so StageNumber is the global 0-based
                    // index; the tables are keyed by StageNumber + 1.
                    stageItem.StageNumber = totalCount;
                    stageItem.stagePart = i;
                    stageItem.StageNumberSetting();
                    sprite = string.Empty;
                    // Chests and gateways are only collected for the current stage and those after
                    // it. A chest is skipped once its stage has stars.
                    if (stageItem.StageNumber >= TotalnowStage)
                    {
                        if (Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find((GoldBoxStage r) => r.stage == stageItem.StageNumber + 1) != null && stageItem.acquiredStar <= 0)
                        {
                            stageItem.gold = Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find((GoldBoxStage r) => r.stage == stageItem.StageNumber + 1).gold;
                            stageItem.GoldBoxSetting();
                            GoldBoxStage.Add(stageItem);
                        }
                        if (Singleton<TableDataManager>.Instance.m_GateWayStage.Find((GateWayStage r) => r.stage == stageItem.StageNumber + 1) != null)
                        {
                            stageItem.NeedStar = Singleton<TableDataManager>.Instance.m_GateWayStage.Find((GateWayStage r) => r.stage == stageItem.StageNumber + 1).star;
                            GateWayStage.Add(stageItem);
                        }
                        isAheadOfCurrent = false;
                        // Stages past the current one get the go art and no stars.
                        // isAheadOfCurrent can only turn on after the current stage, since
                        // StageNumber rises through the loop.
                        if (stageItem.StageNumber > TotalnowStage)
                        {
                            isAheadOfCurrent = true;
                            sprite = "go";
                        }
                    }
                    if (!isAheadOfCurrent)
                    {
                        if (GameManager.Instance.m_GameData.GetBestStarCount(stageItem.StageNumber + 1) > 0)
                        {
                            stageItem.stagestarsetting(GameManager.Instance.m_GameData.GetBestStarCount(stageItem.StageNumber + 1));
                        }
                        // The dictionary indexer throws if the mission table has no entry for this
                        // stage.
                        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(stageItem.StageNumber + 1).ToString()])
                        {
                            case MissionType.OrderN:
                            case MissionType.OrderS:
                                sprite = "button0";
                                break;
                            case MissionType.Wafer:
                                sprite = "button1";
                                break;
                            case MissionType.Food:
                                sprite = "button2";
                                break;
                            case MissionType.Bear:
                                sprite = "button3";
                                break;
                            case MissionType.IceCream:
                                sprite = "button4";
                                break;
                            case MissionType.Jam:
                                sprite = "button5";
                                break;
                            case MissionType.Stele:
                                sprite = "button6";
                                break;
                        }
                    }
                    stageItem.BGSetting(sprite);
                    stageItem.transform.localScale = Vector3.one;
                    stageItem.gameObject.SetActive(true);
                    TotalStage.Add(stageItem);
                    totalCount++;
                }
            }
        }
        if (StageCount.Length <= CurrentPart)
        {
            CurrentPart = StageCount.Length - 1;
            CurrentStage = StageCount[CurrentPart] - 1;
        }
        for (int i = 0; i < TotalStage.Count; i++)
        {
            if (TotalnowStage == TotalStage[i].StageNumber && TotalStage[i].acquiredStar > 0)
            {
                // Advances only when a later path exists, the current stage is the last playable
                // one of its part, and the gateway allows it. Example: StageCount[CurrentPart] of
                // 5 and CurrentStage 3 give 4 >= 4. GateWayChk may push its popup here.
                if (CurrentPart < motionPath.Length - 1 && CurrentStage + 1 >= StageCount[CurrentPart] - 1 && GateWayChk())
                {
                    TotalnowStage++;
                    CurrentStageSetting();
                    // After the increment, TotalnowStage + 1 is the new current stage's table
                    // number, and its button is TotalStage[i + 1].
                    switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage + 1).ToString()])
                    {
                        case MissionType.OrderN:
                        case MissionType.OrderS:
                            sprite = "button0";
                            break;
                        case MissionType.Wafer:
                            sprite = "button1";
                            break;
                        case MissionType.Food:
                            sprite = "button2";
                            break;
                        case MissionType.Bear:
                            sprite = "button3";
                            break;
                        case MissionType.IceCream:
                            sprite = "button4";
                            break;
                        case MissionType.Jam:
                            sprite = "button5";
                            break;
                        case MissionType.Stele:
                            sprite = "button6";
                            break;
                    }
                    if (i + 1 < TotalStage.Count)
                    {
                        TotalStage[i + 1].BGSetting(sprite);
                    }
                    Debug.Log("StageItemManager : " + CurrentPart + " " + CurrentStage);
                    SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
                    SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
                }
            }
        }
    }

    public void EnterWorldMap()
    {
        WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
        laststageitemhck();
        // Right after a new clear, unless play was exited, visibility is set once and the marker
        // coroutine is not started. Otherwise both loop every 0.2 seconds until OnDisable stops
        // them.
        if (GameManager.Instance.newstageclear)
        {
            if (!playExitchk)
            {
                StartCoroutine(PartSetting(false));
            }
            else
            {
                StartCoroutine(PartSetting(true));
                StartCoroutine(mytruckpostionsetting());
            }
        }
        else
        {
            StartCoroutine(PartSetting(true));
            StartCoroutine(mytruckpostionsetting());
        }
    }

    public void laststageitemhck()
    {
        laststagechk = false;
        // Example: with MaxStage 7, stage index 6, the final playable one, counts as last.
        if (MaxStage - 1 <= TotalnowStage)
        {
            laststagechk = true;
        }
    }

    public void InitPartSetting()
    {
        int cameraPart = 0;
        // cameraPart is the last part below the camera before the first part that is not, or 0 if
        // none is. Example: parts at y 0, 1000, 2000 and 3000 with the camera at 1500 give 1, so
        // parts 0 to 2 are active and part 3 is not.
        for (int i = 0; i < part.Length; i++)
        {
            if (GameManager.Instance.WorldCamera.transform.localPosition.y > part[i].transform.localPosition.y)
            {
                cameraPart = i;
                continue;
            }
            break;
        }
        for (int i = 0; i < part.Length; i++)
        {
            if (i == cameraPart || i == cameraPart - 1 || i == cameraPart + 1)
            {
                part[i].SetActive(true);
            }
            else
            {
                part[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same visibility rule as InitPartSetting. With loop false it runs once and ends before any
    /// yield.
    /// </summary>
    private IEnumerator PartSetting(bool loop = true)
    {
        while (true)
        {
            int cameraPart = 0;
            for (int i = 0; i < part.Length; i++)
            {
                if (GameManager.Instance.WorldCamera.transform.localPosition.y > part[i].transform.localPosition.y)
                {
                    cameraPart = i;
                    continue;
                }
                break;
            }
            for (int i = 0; i < part.Length; i++)
            {
                if (i == cameraPart || i == cameraPart - 1 || i == cameraPart + 1)
                {
                    part[i].SetActive(true);
                }
                else
                {
                    part[i].SetActive(false);
                }
            }
            if (!loop)
            {
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    private IEnumerator mytruckpostionsetting()
    {
        while (true)
        {
            // The marker shows when the Character's local y is more than 600 units from the
            // camera's.
            if (Mathf.Abs(Character.transform.localPosition.y - GameManager.Instance.WorldCamera.transform.localPosition.y) > 600f)
            {
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(true);
            }
            else
            {
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void MyBestFoodTruckSetting()
    {
    }

    /// <summary>
    /// Puts the Character on the current stage point, raised a little more after a new clear, and
    /// places the camera 0.2 above it. On the first four stages of part 0 the camera stays at -0.2
    /// instead.
    /// </summary>
    public void returnmypostion()
    {
        float u = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
        Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPath(u);
        Character.gameObject.SetActive(true);
        if (GameManager.Instance.newstageclear)
        {
            pos += new Vector3(0.02f, 0.23f, 0f);
        }
        else
        {
            pos += new Vector3(0.02f, 0.15f, 0f);
        }
        Character.transform.position = pos;
        worldmap.transform.position = Vector3.zero;
        float posy = Character.transform.position.y + 0.2f;
        if (CurrentPart == 0 && CurrentStage < 4)
        {
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0f, -0.2f, 0f);
        }
        else
        {
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0f, posy, 0f);
        }
        StartCoroutine(PartSetting(false));
    }

    public void MyPostionSetting()
    {
        // Rebuilt before the normalized position is read from it.
        motionPath[CurrentPart].Rebuild();
        if (!stageclickchk && !carportclick)
        {
            part[CurrentPart].SetActive(true);
            float u = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
            Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPath(u);
            Character.gameObject.SetActive(true);
            if (GameManager.Instance.newstageclear)
            {
                pos += new Vector3(0.02f, 0.23f, 0f);
            }
            else
            {
                pos += new Vector3(0.02f, 0.15f, 0f);
            }
            Character.transform.position = pos;
            worldmap.transform.position = Vector3.zero;
            float posy = Character.transform.position.y + 0.2f;
            if (CurrentPart == 0 && CurrentStage < 4)
            {
                GameManager.Instance.WorldCamera.transform.position = new Vector3(0f, -0.2f, 0f);
            }
            else if (nextplaychk || nowplaystage == TotalnowStage)
            {
                GameManager.Instance.WorldCamera.transform.position = new Vector3(0f, posy, 0f);
            }
        }
        carportclick = false;
        stageclickchk = false;
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
    }

    public void CloudSetting()
    {
    }

    private void MyDirSetting()
    {
    }

    /// <summary>
    /// Returns false, and shows the gateway popup, when the next stage is a gateway that needs more
    /// stars than the player has. If there is no next stage or no gateway, it returns true.
    /// </summary>
    public bool GateWayChk()
    {
        bool result = true;
        // nextstage is a global 0-based index, matched against StageNumber. Example: current stage
        // 9, a gateway on 10 needing 30 stars, and MyStar 25 return false. GateWayStage only holds
        // buttons from the last StageSetting.
        int nextstage = TotalnowStage + 1;
        if (nextstage < MaxStage && GateWayStage.Find((StageItem r) => r.StageNumber == nextstage) != null)
        {
            NeedStar = GateWayStage.Find((StageItem r) => r.StageNumber == nextstage).NeedStar;
            if (NeedStar > GameManager.Instance.m_GameData.MyStar)
            {
                Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupGateWay;
                Popup_Manager.INSTANCE.Popup_Push();
                result = false;
            }
        }
        return result;
    }

    public void StageSartSetting(int cnt)
    {
        // nowplaystage indexes TotalStage directly, because list index and StageNumber match.
        TotalStage[nowplaystage].aquiredStarSetting(cnt);
    }

    public void GoldBoxAchive()
    {
        foreach (StageItem item in GoldBoxStage)
        {
            // Only a chest on the current stage opens, and it sets goldboxchk, so the move below
            // is skipped.
            if (item.StageNumber == TotalnowStage)
            {
                Gold = item.gold;
                goldboxchk = true;
                item.cgoldbox.openAniSetting();
            }
        }
        // Without a chest, it moves on only when a level from this map is in play and neither
        // m_ratepopchk nor addfree_popupchk is set.
        if (!goldboxchk && nextplaychk && !GameManager.Instance.m_ratepopchk && !Popup_Manager.INSTANCE.addfree_popupchk)
        {
            NextStageMove();
        }
    }

    public void NextStageMove()
    {
        // On the last playable stage nothing happens, and the flags stay as they are.
        if (!laststagechk)
        {
            // Held by a gateway, the truck and the progress stay on the cleared stage.
            if (!GateWayChk())
            {
                GameManager.Instance.newstageclear = false;
                nextplaychk = false;
                return;
            }
            CharactermoveStart();
        }
    }

    public void CharactermoveStart()
    {
        StartCoroutine(moveCharacter());
    }

    private IEnumerator moveCharacter()
    {
        // Touch stays off for the whole move. It is turned back on at the end only when the
        // mission table has an entry for the new stage.
        GameManager.Instance.m_isTouch = false;
        float dur = 1f;
        float t = 0f;
        float tVal = 0f;
        motionPath[CurrentPart].Rebuild();
        float currentlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
        // Requires a next stage point on this path, CurrentStage + 1 < StageCount[CurrentPart].
        // CurrentStageSetting keeps this true by moving on at a part's last stage point.
        float nextlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage + 1]);
        float tDelta = nextlength - currentlength;
        Debug.Log("CurrentStage::::::::::::::::::::::" + CurrentStage);
        Vector3 pos1 = motionPath[CurrentPart].PointOnNormalizedPath(currentlength);
        Character.transform.position = pos1;
        yield return new WaitForSeconds(0.2f);
        while (t < dur)
        {
            // The fixed 0.02 added each frame makes the move shorter than dur. At 60 frames per
            // second, t grows by about 0.037 a frame and reaches 1 after 28 frames, near half a
            // second.
            t += Time.deltaTime + 0.02f;
            // tVal runs linearly from the current stage's normalized position to the next one's.
            tVal = currentlength + tDelta * t / dur;
            Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPath(tVal);
            Character.transform.position = pos;
            yield return null;
        }
        CurrentStage++;
        TotalnowStage++;
        if (GameManager.Instance.m_WorldData.m_DicMissionType.ContainsKey((TotalnowStage + 1).ToString()))
        {
            string sprite = string.Empty;
            switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage + 1).ToString()])
            {
                case MissionType.OrderN:
                case MissionType.OrderS:
                    sprite = "button0";
                    break;
                case MissionType.Wafer:
                    sprite = "button1";
                    break;
                case MissionType.Food:
                    sprite = "button2";
                    break;
                case MissionType.Bear:
                    sprite = "button3";
                    break;
                case MissionType.IceCream:
                    sprite = "button4";
                    break;
                case MissionType.Jam:
                    sprite = "button5";
                    break;
                case MissionType.Stele:
                    sprite = "button6";
                    break;
            }
            // TotalnowStage is now the new current stage's index, and its table number is one
            // higher.
            TotalStage[TotalnowStage].BGSetting(sprite);
            // The effect is placed 10 local units below the Character.
            arrivedeffect.transform.localPosition = Character.transform.localPosition + new Vector3(0f, -10f, 0f);
            Singleton<SoundManager>.Instance.PlayEffect("5m", false);
            arrivedeffect.gameObject.SetActive(true);
            arrivedeffect.Play();
            yield return new WaitForSeconds(0.7f);
            arrivedeffect.gameObject.SetActive(false);
            arrivedeffect.Stop();
            Character.transform.position += new Vector3(0.02f, 0.15f, 0f);
            // Reaching the part's final stage point moves to stage 0 of the next path.
            if (CurrentStage >= StageCount[CurrentPart] - 1)
            {
                CurrentStageSetting();
            }
            Debug.Log("StageItemManager : " + CurrentPart + " " + CurrentStage);
            SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
            SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
            Debug.Log("StageItemManager : " + SecurityPlayerPrefs.GetInt("CurrenPart", 0) + " " + SecurityPlayerPrefs.GetInt("CurrentStage", 0));
            GameManager.Instance.newstageclear = false;
            nextplaychk = false;
            // When playExitchk is true, the move follows leaving play, so no new level is started.
            if (!playExitchk)
            {
                NextStagePlay();
            }
            GameManager.Instance.playquitchk = false;
            playExitchk = false;
            GameManager.Instance.m_isTouch = true;
        }
    }

    public void NextStagePlay()
    {
        nextplaychk = true;
        GameManager.Instance.playquitchk = false;
        // The stage about to start is recorded for StageSartSetting and MyPostionSetting;
        // GameStart takes the 1-based number.
        Instance.nowPart = Instance.CurrentPart;
        Instance.nowplaystage = Instance.TotalnowStage;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        GameManager.Instance.GameStart(Instance.TotalnowStage + 1);
    }

    public void CurrentStageSetting()
    {
        // Callers must make sure a next path exists, since motionPath is indexed right after the
        // increment. The Character is placed on the new path's first stage point using the Truck
        // variants of the path functions.
        CurrentPart++;
        CurrentStage = 0;
        motionPath[CurrentPart].Rebuild_Truck();
        float u = motionPath[CurrentPart].GetNormalizedUVTruck(motionPath[CurrentPart].stageindex[CurrentStage]);
        Debug.Log(motionPath[CurrentPart].stageindex[CurrentStage]);
        Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPathTruck(u);
        Character.transform.position = pos;
        MyDirSetting();
    }

    private void OnDisable()
    {
        // Stops the endless visibility and marker coroutines, along with any move in progress.
        StopAllCoroutines();
    }

    /// <summary>
    /// Skips the truck animation when the gateway lets it on. The stars are applied, any chest on
    /// the current stage pays out and is saved at once, then progress advances, is saved, and the
    /// next level starts.
    /// </summary>
    public void DirNextStage()
    {
        // Held by a gateway, the stage closes to the map as Close does, with no move on.
        if (!GateWayChk())
        {
            nextplaychk = false;
            MatchManager.Instance.EndGame();
            return;
        }
        // The next stage starts with no tap, so the map places the truck when it is entered again.
        stageclickchk = false;
        // Stars go to the played stage's button before progress moves.
        TotalStage[nowplaystage].DirachiveStarSetting(rewardstar);
        // The chest's gold is added to MyGold and saved here, instead of going through the open
        // animation that GoldBoxAchive uses.
        foreach (StageItem item in GoldBoxStage)
        {
            if (item.StageNumber == TotalnowStage)
            {
                Gold = item.gold;
                GameManager.Instance.m_GameData.MyGold += Gold;
                item.cgoldbox.gameObject.SetActive(false);
                SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
            }
        }
        CurrentStage++;
        TotalnowStage++;
        string sprite = string.Empty;
        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage + 1).ToString()])
        {
            case MissionType.OrderN:
            case MissionType.OrderS:
                sprite = "button0";
                break;
            case MissionType.Wafer:
                sprite = "button1";
                break;
            case MissionType.Food:
                sprite = "button2";
                break;
            case MissionType.Bear:
                sprite = "button3";
                break;
            case MissionType.IceCream:
                sprite = "button4";
                break;
            case MissionType.Jam:
                sprite = "button5";
                break;
            case MissionType.Stele:
                sprite = "button6";
                break;
        }
        // Same button and part steps as the end of moveCharacter, without the animation.
        TotalStage[TotalnowStage].BGSetting(sprite);
        if (CurrentStage >= StageCount[CurrentPart] - 1)
        {
            CurrentStageSetting();
        }
        Debug.Log("StageItemManager : " + CurrentPart + " " + CurrentStage);
        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
        nextplaychk = true;
        GameManager.Instance.playquitchk = false;
        Instance.nowPart = Instance.CurrentPart;
        Instance.nowplaystage = Instance.TotalnowStage;
        GameManager.Instance.GameStart(Instance.TotalnowStage + 1);
    }
}
