using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class UI_ThreeMatch : UI_Base
{
    public static UI_ThreeMatch Instance;
    public GameObject ThreeMatch_Obj;

    [HideInInspector]
    public GameManager GameMgr;

    public MatchManager MatchMgr;
    #region Base
    public Transform BOTTOM_UI;
    public Transform TruckPoint;
    public Transform Top_Point;
    public Transform Bottom_Point;
    public UISprite m_TopBG;
    public GameObject m_Circle_Effect;
    public UILabel Stage;
    public UILabel MoveLabel;
    public UILabel MoveTitle;
    public UISprite m_TruckSprite;
    #endregion

    #region Mission
    public List<GoalItem> m_ListGoalItem;
    public UILabel m_ScoreMission;
    public GameObject m_ScoreClearCheck;
    #endregion

    #region Score
    public Transform Score1_trm;
    public Transform Score2_trm;
    public Transform Score3_trm;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public UISprite ScoreGauge;
    public UILabel ScoreLabel;

    private float Start1_Score_Percent;
    private float Start2_Score_Percent;
    private float Start3_Gauge_Percent;
    #endregion

    #region Cash_Item
    public UILabel FreeTruckLabel;
    public List<UILabel> List_CashItemLabel;
    public List<GameObject> List_CashItemPlus;
    public List<GameObject> List_CashItem;
    public List<GameObject> List_CashItemUnLockEffect;
    public List<int> List_CashItemUnLock;
    public int[] CashUseCnt = new int[3];
    [NonSerialized]
    public CashItem SelectCashItem = CashItem.None;
    public GameObject UI_Block;
    GameObject SelectCashItemObject;
    #endregion

    #region JellyMon Evolve
    public GameObject UI_JellyMonText;
    #endregion

    #region Editor Mode
    public UIButton m_StartButton;
    public UIButton m_EditorButton;
    public UIButton m_EndButton;

    public GameObject EditorMode;
    #endregion

    #region Prefabs
    public GameObject PF_GetMissionItem;
    public GameObject PF_ScoreText;
    public GameObject PF_TextCombo;
    public GameObject PF_TextBonus;
    public GameObject PF_TextPlus;
    public GameObject PF_BonusStar;
    public GameObject PF_BonusCircle;
    public GameObject PF_GetStarEffect;
    public GameObject PF_MoveWarning;
    public GameObject PF_Cash_Hammer;
    public GameObject PF_Cash_Bomb;
    public GameObject PF_Cash_Thunder;
    public GameObject PF_TruckText;
    public GameObject PF_StelePiece;
    #endregion

    #region Tutorial
    public List<TutorialTarget> List_Tutorial_Target;
    #endregion

    public int CurrentTruckGrade;

    #region Color
    Color32 _orange = new Color32(255, 125, 0, 255);
    Color32 _orange_effect = new Color32(125, 60, 0, 255);
    Color32 _red = new Color32(255, 40, 40, 255);
    Color32 _red_effect = new Color32(125, 20, 20, 255);
    Color32 _yellow = new Color32(255, 255, 0, 255);
    Color32 _yellow_effect = new Color32(125, 125, 0, 255);
    Color32 _purple = new Color32(255, 0, 255, 255);
    Color32 _purple_effect = new Color32(125, 0, 125, 255);
    Color32 _blue = new Color32(0, 160, 255, 255);
    Color32 _blue_effect = new Color32(0, 80, 125, 255);
    Color32 _green = new Color32(16, 228, 16, 255);
    Color32 _green_effect = new Color32(8, 114, 8, 255);
    Color32 _white = Color.white;
    Color32 _white_effect = new Color32(56, 58, 58, 255);
    #endregion

    float speed = 4f;

    #region Unity_Method
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ObjectPool.Instance.CreatePool(PF_GetMissionItem, 20);
        ObjectPool.Instance.CreatePool(PF_ScoreText, 20);
    }
    #endregion

    #region Base_Method
    public override void StartUI()
    {
        ThreeMatch_Obj.SetActive(true);
        GameMgr = GameManager.Instance;
        MatchMgr = MatchManager.Instance;
    }

    public override void EndUI()
    {
        if (ThreeMatch_Obj != null)
        {
            ThreeMatch_Obj.SetActive(false);
        }
    }

    public void StartUI_Animation(bool anim)
    {
        MoveLabel.color = Color.white;
        MoveLabel.effectColor = new Color32(3, 63, 69, 255);
        MoveTitle.color = Color.white;
        MoveTitle.effectColor = new Color32(3, 63, 69, 255);
    }

    public void OnEnable()
    {
        showAdMobBannerInThreeMatch();
    }

    public void showAdMobBannerInThreeMatch()
    {
        if (GameManager.Instance.m_GameData.AdsFreeChk == false)
        { 
            AdMob_Manager.Instance.AdMob_Banner_Show();
        }
    }
    #endregion

    #region ButtonClick_Method
    public void ButtonClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Pause":
                if (MatchMgr.m_StepType == StepType.Switching)
                {
                    Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupPause;
                    Popup_Manager.INSTANCE.Popup_Push();
                }
                else if (MatchMgr.m_MatchState == MatchState.GameClear && Popup_Manager.INSTANCE.popup_stack.Count <= 0)
                {
                    Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupPause;
                    Popup_Manager.INSTANCE.Popup_Push();
                }
                break;
            case "C_Item1":
                SelectCashItemObject = obj;
                if (SelectCashItem == CashItem.Hammer)
                {
                    CashItemSelect(CashItem.None);
                }
                else
                {
                    CashItemSelect(CashItem.Hammer);
                }
                break;
            case "C_Item2":
                SelectCashItemObject = obj;
                if (SelectCashItem == CashItem.Bomb)
                {
                    CashItemSelect(CashItem.None);
                }
                else
                {
                    CashItemSelect(CashItem.Bomb);
                }
                break;
            case "C_Item3":
                SelectCashItemObject = obj;
                if (SelectCashItem == CashItem.Lightning)
                {
                    CashItemSelect(CashItem.None);
                }
                else
                {
                    CashItemSelect(CashItem.Lightning);
                }
                break;
            case "Button_Start":
                if (MatchMgr.m_StepType == StepType.Switching)
                {
                    MatchMgr.StartGame();
                }
                break;
            case "Button_End":
                if (MatchMgr.m_StepType == StepType.Switching)
                {
                    MissionManager.Instance.m_FailType = FailType.Limit_Move;
                    MatchMgr.SetMatchState(MatchState.GameFail);
                }
                break;
            case "Button_Editor":
                break;
        }
    }
    #endregion

    #region UI_Update
    public void UI_Init()
    {
        Stage.text = string.Format("{0} STAGE", MatchMgr.m_StageIndex);

        // editor, 체험판
        if (MatchMgr.m_StageIndex > 10000)
        {
            Stage.text = string.Format("S{0} STAGE", MatchMgr.m_StageIndex % 10);
        }

        // 아이템 해금 체크
        for (int i = 0; i < List_CashItemUnLock.Count; ++i)
        {
            if (List_CashItemUnLock[i] > MatchMgr.m_StageIndex)
            {
                List_CashItem[i].SetActive(true);
            }
            else
            {
                List_CashItem[i].SetActive(false);
            }

            if (List_CashItemUnLock[i] == MatchMgr.m_StageIndex)
            {
                List_CashItemUnLockEffect[i].SetActive(true);
            }
            else
            {
                List_CashItemUnLockEffect[i].SetActive(false);
            }
        }

        //GameManager에 있는 가진 수량을 캐쉬아이템에 적용
        for (int i = 0; i < GameMgr.m_GameData.MyItemCnt.Count; ++i)
        {
            CashItemUpdate(i);
        }

        CashUseCnt[0] = 0;
        CashUseCnt[1] = 0;
        CashUseCnt[2] = 0;

        if (GameManager.Instance.m_GameData.ItemTutorial1)
        {
            List_CashItemUnLockEffect[0].SetActive(false);
        }
        if (GameManager.Instance.m_GameData.ItemTutorial2)
        {
            List_CashItemUnLockEffect[1].SetActive(false);
        }
        if (GameManager.Instance.m_GameData.ItemTutorial3)
        {
            List_CashItemUnLockEffect[2].SetActive(false);
        }

        UI_Block.SetActive(false);
        UI_JellyMonText.SetActive(false);
    }

    public void MissionInit(List<MissionInfo> listInfo, bool isScoreMission = false)
    {
        if (!isScoreMission)
        {
            m_ScoreMission.gameObject.SetActive(false);
            m_ScoreClearCheck.SetActive(false);

            for (int i = 0, imax = m_ListGoalItem.Count; i < imax; ++i)
            {
                m_ListGoalItem[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < listInfo.Count; ++i)
            {
                m_ListGoalItem[i].gameObject.SetActive(true);
                m_ListGoalItem[i].SetInfo(listInfo[i], i);
            }
            switch (listInfo.Count)
            {
                case 1:
                    m_ListGoalItem[0].transform.localPosition = Vector3.zero;
                    break;
                case 2:
                    m_ListGoalItem[0].transform.localPosition = new Vector3(-30, 0, 0);
                    m_ListGoalItem[1].transform.localPosition = new Vector3(30, 0, 0);
                    break;
                case 3:
                    m_ListGoalItem[0].transform.localPosition = new Vector3(-60, 0, 0);
                    m_ListGoalItem[1].transform.localPosition = new Vector3(0, 0, 0);
                    m_ListGoalItem[2].transform.localPosition = new Vector3(60, 0, 0);
                    break;
                case 4:
                    m_ListGoalItem[0].transform.localPosition = new Vector3(-75, 0, 0);
                    m_ListGoalItem[1].transform.localPosition = new Vector3(-25, 0, 0);
                    m_ListGoalItem[2].transform.localPosition = new Vector3(25, 0, 0);
                    m_ListGoalItem[3].transform.localPosition = new Vector3(75, 0, 0);
                    break;
            }
        }
        else
        {
            m_ScoreMission.text = string.Format("{0} Score", listInfo[0].count);
            m_ScoreMission.gameObject.SetActive(true);
            m_ScoreMission.color = Color.white;
            m_ScoreClearCheck.SetActive(false);

            for (int i = 0; i < m_ListGoalItem.Count; ++i)
            {
                m_ListGoalItem[i].gameObject.SetActive(false);
            }
        }
    }

    public void MissionUpdate(int index, MissionInfo info)
    {
        if (info.kind != MissionKind.Score)
        {
            m_ListGoalItem[index].SetLabel(info.count);

            Sequence se = DOTween.Sequence();
            se.Append(m_ListGoalItem[index].transform.DOScale(1.4f, 0.1f));
            se.Append(m_ListGoalItem[index].transform.DOScale(1f, 0.05f));

            var ps = ObjectPool.Instance.GetObject<ParticleManager>(PF_GetStarEffect, this.transform);
            ps.Play(m_ListGoalItem[index].transform.position);
            ps.transform.position = m_ListGoalItem[index].transform.position + Vector3.up * -0.01f;
        }
        else
        {
            if (info.count <= 0)
            {
                m_ScoreMission.color = new Color(150f / 255f, 150f / 255f, 150f / 255f);
                m_ScoreClearCheck.SetActive(true);
            }
        }
    }

    public void MoveLimitSetting(int cnt)
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(MoveLabel.transform.DOScale(1.5f, 0.05f))
            .Append(MoveLabel.transform.DOScale(1f, 0.05f))
             .OnComplete(() => MoveLabel.text = cnt.ToString());
    }

    public IEnumerator GetMissionItemAnim(GameObject target, int index, MissionKind kind, int sequence, bool scale, Action action)
    {
        var sr = ObjectPool.Instance.GetObject<UISprite>(PF_GetMissionItem, transform);
        sr.transform.localScale = Vector3.one;
        sr.spriteName = GoalItem.GetMissionSpriteName(kind);
        sr.SetRect(0, 0, 72, 72);

        Vector3 FirstPos = GameManager.Instance.MatchCamera.WorldToScreenPoint(target.transform.position);
        FirstPos = GameManager.Instance.UICamera.ScreenToWorldPoint(FirstPos);
        FirstPos.z = 0;
        sr.transform.position = FirstPos;
        sr.transform.localEulerAngles = Vector3.zero;
        sr.transform.localScale = Vector3.one;

        if (scale)
        {
            sr.transform.DOScale(1.5f, 0.2f).SetLoops(2, LoopType.Yoyo);
            yield return new WaitForSeconds(0.2f);
        }

        Vector3 EndPos = m_ListGoalItem[index].transform.position;
        Vector3 MiddlePos = new Vector3(0.9f, (FirstPos.y + EndPos.y) * 0.5f, 0) + GameManager.Instance.UICamera.transform.position;

        float speed = 0.02f;
        float Delta = 0;
        float accel = 0f;

        speed -= 0.003f * sequence;
        if (speed < 0)
        {
            speed = 0;
        }

        while (true)
        {
            accel = Time.deltaTime * 0.01f;
            speed += accel;
            Delta += speed;

            sr.transform.localEulerAngles = new Vector3(0, 0, 360 * Delta);
            sr.transform.position = Bezier.Bezier2(FirstPos, MiddlePos, EndPos, Delta);

            if (Delta > 1)
            {
                break;
            }
            yield return null;
        }

        // Restore
        ObjectPool.Instance.Restore(sr.gameObject);
        action();
    }

    public IEnumerator GetMissionItemAnim_Stele(GameObject target, int index, MissionKind kind, int sequence, bool scale, int steletype, Action action)
    {
        var sr = ObjectPool.Instance.GetObject<UISprite>(PF_GetMissionItem, transform);
        sr.transform.localScale = Vector3.one;
        sr.spriteName = GoalItem.GetMissionSpriteName(kind) + "_0" + steletype.ToString();
        sr.MakePixelPerfect();

        Vector3 FirstPos = GameManager.Instance.MatchCamera.WorldToScreenPoint(target.transform.position);
        FirstPos = GameManager.Instance.UICamera.ScreenToWorldPoint(FirstPos);
        FirstPos.z = 0;
        sr.transform.position = FirstPos;
        sr.transform.localEulerAngles = Vector3.zero;
        sr.transform.localScale = Vector3.one;

        if (scale)
        {
            sr.transform.DOScale(1.3f, 0.2f);
        }
        bool isAnd = false;
        Sequence seq = DOTween.Sequence();
        seq.Append(sr.transform.DORotate(new Vector3(0f, 0f, -10f), 0.1f).SetEase(Ease.Linear));
        seq.Append(sr.transform.DORotate(new Vector3(0f, 0f, 10f), 0.1f).SetEase(Ease.Linear).SetLoops(6, LoopType.Yoyo));
        seq.Append(sr.transform.DORotate(new Vector3(0f, 0f, 0f), 0.1f).SetEase(Ease.Linear));
        seq.OnComplete(()=> {
            isAnd = true;
        });
        ParticleManager ps = ObjectPool.Instance.GetObject<ParticleManager>(PF_StelePiece, this.transform);
        switch (steletype)
        {
            case 1:
                ps.SetShapeBox(new Vector3(0.252f, 0.126f, 0f));
                break;
            case 2:
                ps.SetShapeBox(new Vector3(0.126f, 0.252f, 0f));
                break;
            case 3:
                ps.SetShapeBox(new Vector3(0.252f, 0.252f, 0f));
                break;
            case 4:
                ps.SetShapeBox(new Vector3(0.378f, 0.252f, 0f));
                break;
            case 5:
                ps.SetShapeBox(new Vector3(0.252f, 0.378f, 0f));
                break;
        } 
        ps.Play(sr.transform.position, 3, -2f);
        while (true)
        {
            if (isAnd)
            {
                break;
            }
            yield return null;
        }
        if (scale)
        {
            sr.transform.DOScale(1f, 0.2f);
        }
        Singleton<SoundManager>.Instance.PlayEffect("object_down");
        Vector3 EndPos = m_ListGoalItem[index].transform.position;
        Vector3 MiddlePos = new Vector3(0.9f, (FirstPos.y + EndPos.y) * 0.5f, 0) + GameManager.Instance.UICamera.transform.position;

        float speed = 0.02f;
        float Delta = 0;
        float accel = 0f;

        speed -= 0.003f * sequence;
        if (speed < 0)
        {
            speed = 0;
        }

        while (true)
        {
            accel = Time.deltaTime * 0.01f;
            speed += accel;
            Delta += speed;

            sr.transform.localEulerAngles = new Vector3(0, 0, 360 * Delta);
            sr.transform.position = Bezier.Bezier2(FirstPos, MiddlePos, EndPos, Delta);

            if (Delta > 1)
            {
                break;
            }
            yield return null;
        }

        // Restore
        ObjectPool.Instance.Restore(sr.gameObject);
        action();
    }

    public void ScoreText(int Score, Vector3 pos, ColorType type)
    {
        UILabel label = ObjectPool.Instance.GetObject<UILabel>(PF_ScoreText, this.transform);
        label.text = Score.ToString();

        switch (type)
        {
            case ColorType.ORANGE:
                label.color = _orange;
                label.effectColor = _orange_effect;
                break;
            case ColorType.RED:
                label.color = _red;
                label.effectColor = _red_effect;
                break;
            case ColorType.YELLOW:
                label.color = _yellow;
                label.effectColor = _yellow_effect;
                break;
            case ColorType.PURPLE:
                label.color = _purple;
                label.effectColor = _purple_effect;
                break;
            case ColorType.BLUE:
                label.color = _blue;
                label.effectColor = _blue_effect;
                break;
            case ColorType.GREEN:
                label.color = _green;
                label.effectColor = _green_effect;
                break;
            default:
                label.color = _white;
                label.effectColor = _white_effect;
                break;
        }

        Vector3 screentext = GameManager.Instance.MatchCamera.WorldToScreenPoint(pos);
        Vector3 uitext = GameManager.Instance.UICamera.ScreenToWorldPoint(screentext);
        label.transform.position = new Vector3(uitext.x, uitext.y, 0);
        label.transform.localScale = Vector3.zero;

        Sequence se = DOTween.Sequence();
        se.Append(label.transform.DOScale(1.5f, 0.2f).SetEase(Ease.OutCubic));
        se.Append(label.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack));
        se.AppendInterval(2f);
        se.Insert(0.5f, label.transform.DOMoveY(uitext.y + 0.1f, 0.4f, false).SetEase(Ease.OutQuad));
        se.Insert(0.7f, DOTween.ToAlpha(() => label.color, _color => label.color = _color, 0f, 0.3f));
        se.OnComplete(() => ObjectPool.Instance.Restore(label.gameObject));
    }

    public void ComboText(int combo)
    {
        if (combo > 3)
        {
            var text = ObjectPool.Instance.GetObject<Text_Ani>(PF_TextCombo, this.transform);
            if (combo == 4)
            {
                text.SetTextAni(0);
                Singleton<SoundManager>.Instance.PlayEffect("compose_well_done");
            }
            else if (combo == 5)
            {
                text.SetTextAni(1);
                Singleton<SoundManager>.Instance.PlayEffect("compose_perfect");
            }
            else if (combo == 6)
            {
                text.SetTextAni(2);
                Singleton<SoundManager>.Instance.PlayEffect("compose_victory");
            }
            else if (combo == 7)
            {
                text.SetTextAni(3);
                Singleton<SoundManager>.Instance.PlayEffect("compose_fantastic");
            }
            else if (combo == 8)
            {
                text.SetTextAni(4);
                Singleton<SoundManager>.Instance.PlayEffect("compose_amazing");
            }
            else //follow me
            {
                text.SetTextAni(5);
                Singleton<SoundManager>.Instance.PlayEffect("compose_follow me");
            }
        }
    }

    public void ShufflingText()
    {
        var text = ObjectPool.Instance.GetObject<Text_Ani>(PF_TextCombo, this.transform);
        text.SetTextAni(6);
    }

    public void BonusTime()
    {
        // 치트모드면 잔여 Move 확인할 수 있음
        if(Cheat.Instance.ShowLeftMove)
        {
            this.Stage.text = MatchMgr.m_CSD.limit_Move.ToString();
        }

        var bonus = ObjectPool.Instance.GetObject<EffectRestore>(PF_TextBonus, this.transform);
        bonus.transform.localScale = Vector3.one;
        bonus.SetRestoreTime(1.1f);
    }

    public IEnumerator Co_BonusTimeEffect(Board board, bool truckbonus)
    {
        // 보드에서 ++ 표시가 올라오는 지점 = ui에서 월드화시킨것
        Vector3 screepos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
        Vector3 uiboardpos = GameManager.Instance.UICamera.ScreenToWorldPoint(screepos);

        Vector3 from;
        if (truckbonus)
        {
            from = TruckPoint.position;
        }
        else
        {
            from = MoveLabel.transform.position;
        }

        Vector3 to = new Vector3(uiboardpos.x, uiboardpos.y, 0f);

        yield return new WaitForEndOfFrame();
    }

    public void MoveWarning()
    {
        GameObject moveWarning = ObjectPool.Instance.GetObject(PF_MoveWarning, this.transform);
        moveWarning.transform.localScale = new Vector3(1f, 1f, 1f);

        MoveLabel.color = Color.red;
        MoveLabel.effectColor = new Color32(75, 0, 0, 255);
        MoveTitle.color = Color.red;
        MoveTitle.effectColor = new Color32(75, 0, 0, 255);
        Singleton<SoundManager>.Instance.PlayEffect("5move_reminder");
    }

    public void MoveWarning_Sound()
    {
        Singleton<SoundManager>.Instance.PlayEffect("5move_reminder");
    }

    public void ScoreUIInit()
    {
        Star1.SetActive(false);
        Star2.SetActive(false);
        Star3.SetActive(false);
        ScoreGauge.fillAmount = 0f;
        ScoreLabel.text = "0";

        float bar_width = 156f;
        float unit_Start = -bar_width / 2f;
        float unit_End = Score3_trm.localPosition.x;
        float unit_Width = unit_End - unit_Start;

        if(MatchMgr.m_CSD.scoreStar3 == 0)
        {
            return;
        }

        Start1_Score_Percent = (float)MatchMgr.m_CSD.scoreStar1 / (float)MatchMgr.m_CSD.scoreStar3;
        Score1_trm.localPosition = new Vector3(unit_Start + unit_Width * Start1_Score_Percent, Score1_trm.localPosition.y, 0f);

        Start2_Score_Percent = (float)MatchMgr.m_CSD.scoreStar2 / (float)MatchMgr.m_CSD.scoreStar3;
        Score2_trm.localPosition = new Vector3(unit_Start + unit_Width * Start2_Score_Percent, Score2_trm.localPosition.y, 0f);

        Start3_Gauge_Percent = (bar_width / 2f + unit_End) / bar_width;
    }

    public void ScoreUpdate(int score, bool init = false)
    {
        Sequence se = DOTween.Sequence();
        se.Append(ScoreLabel.transform.DOScale(1.2f, 0.07f))
            .Append(ScoreLabel.transform.DOScale(1f, 0.03f))
            .OnComplete(() => ScoreLabel.text = score.ToString());

        float Score_percent = (float)score / (float)MatchMgr.m_CSD.scoreStar3;

        if(Score_percent >= Start1_Score_Percent)
        {
            if(!Star1.activeInHierarchy)
            {
                var ps = ObjectPool.Instance.GetObject<ParticleManager>(PF_GetStarEffect, this.transform);
                ps.Play(Star1.transform.position);
                ps.transform.position = Star1.transform.position;
                if(!init)
                Singleton<SoundManager>.Instance.PlayEffect("star1");
            }
            Star1.SetActive(true);
        }
        if(Score_percent >= Start2_Score_Percent)
        {
            if(!Star2.activeInHierarchy)
            {
                var ps = ObjectPool.Instance.GetObject<ParticleManager>(PF_GetStarEffect, this.transform);
                ps.Play(Star2.transform.position);
                ps.transform.position = Star2.transform.position;
                if (!init)
                    Singleton<SoundManager>.Instance.PlayEffect("star2");
            }
            Star2.SetActive(true);
        }
        if(Score_percent >= 1f)
        {
            if (!Star3.activeInHierarchy)
            {
                var ps = ObjectPool.Instance.GetObject<ParticleManager>(PF_GetStarEffect, this.transform);
                ps.Play(Star3.transform.position);
                ps.transform.position = Star3.transform.position;
                if (!init)
                    Singleton<SoundManager>.Instance.PlayEffect("star3");
            }
            Star3.SetActive(true);
        }

        ScoreGauge.fillAmount = Score_percent * Start3_Gauge_Percent;
    }
    #endregion

    #region CashItem_Method
    public void CashItemSelect(CashItem c_item)
    {
        if (MatchMgr.m_StepType != StepType.Switching)
            return;
        if (SelectCashItem == c_item)
            return;

        if (c_item != CashItem.None)
        {
            //해금이 되있지 않으면 버튼 비활성화
            if (List_CashItem[(int)c_item].activeSelf)
                return;
            //수량이 0개 이하이면 팝업 띄우기
            if (GameMgr.m_GameData.MyItemCnt[(int)c_item] <= 0)
            {
                Popup_Manager.INSTANCE.popup_index = (int)PopupType.PopupItemBuy;
                Popup_Manager.INSTANCE.popup_list[(int)PopupType.PopupItemBuy].GetComponent<ItemBuyPop>().itemkind = (int)c_item;
                Popup_Manager.INSTANCE.Popup_Push();
                return;
            }
        }
        SelectCashItem = c_item;
        switch (SelectCashItem)
        {
            case CashItem.None:
                UI_Block.SetActive(false);
                MatchMgr.SetTouchState(TouchState.Switching);
                UISprite[] sp_childs = SelectCashItemObject.GetComponentsInChildren<UISprite>();
                for (int i = 0; i < sp_childs.Length; ++i)
                {
                    if (sp_childs[i].depth >= 1001)
                    {
                        sp_childs[i].depth -= 1001;
                    }
                }
                UILabel[] lb_childs = SelectCashItemObject.GetComponentsInChildren<UILabel>();
                for (int i = 0; i < lb_childs.Length; ++i)
                {
                    if (lb_childs[i].depth >= 1001)
                    {
                        lb_childs[i].depth -= 1001;
                    }
                }
                break;
            case CashItem.Hammer:
            case CashItem.Bomb:
            case CashItem.Lightning:
                if (SelectCashItem == CashItem.Hammer && List_CashItemUnLock[0] > MatchMgr.m_StageIndex)
                {
                    return;
                }
                if (SelectCashItem == CashItem.Bomb && List_CashItemUnLock[1] > MatchMgr.m_StageIndex)
                {
                    return;
                }
                if (SelectCashItem == CashItem.Lightning && List_CashItemUnLock[2] > MatchMgr.m_StageIndex)
                {
                    return;
                }

                if (SelectCashItem == CashItem.Hammer && List_CashItemUnLock[0] <= MatchMgr.m_StageIndex)
                {
                    GameManager.Instance.m_GameData.ItemTutorial1 = true;
                    SecurityPlayerPrefs.SetBool("ItemTutorial1", GameManager.Instance.m_GameData.ItemTutorial1);
                    if (List_CashItemUnLockEffect[0].activeInHierarchy)
                    {
                        List_CashItemUnLockEffect[0].SetActive(false);
                    }
                }
                if (SelectCashItem == CashItem.Bomb && List_CashItemUnLock[1] <= MatchMgr.m_StageIndex)
                {
                    GameManager.Instance.m_GameData.ItemTutorial2 = true;
                    SecurityPlayerPrefs.SetBool("ItemTutorial2", GameManager.Instance.m_GameData.ItemTutorial2);
                    if (List_CashItemUnLockEffect[1].activeInHierarchy)
                    {
                        List_CashItemUnLockEffect[1].SetActive(false);
                    }
                }
                if (SelectCashItem == CashItem.Lightning && List_CashItemUnLock[2] <= MatchMgr.m_StageIndex)
                {
                    GameManager.Instance.m_GameData.ItemTutorial3 = true;
                    SecurityPlayerPrefs.SetBool("ItemTutorial3", GameManager.Instance.m_GameData.ItemTutorial3);
                    if (List_CashItemUnLockEffect[2].activeInHierarchy)
                    {
                        List_CashItemUnLockEffect[2].SetActive(false);
                    }
                }

                UI_Block.SetActive(true);
                MatchMgr.SetTouchState(TouchState.CashItemUse);

                UISprite[] sp_childs2 = SelectCashItemObject.GetComponentsInChildren<UISprite>();
                for (int i = 0; i < sp_childs2.Length; ++i)
                {
                    if (sp_childs2[i].depth < 1001)
                    {
                        sp_childs2[i].depth += 1001;
                    }
                }
                UILabel[] lb_childs2 = SelectCashItemObject.GetComponentsInChildren<UILabel>();
                for (int i = 0; i < lb_childs2.Length; ++i)
                {
                    if (lb_childs2[i].depth < 1001)
                    {
                        lb_childs2[i].depth += 1001;
                    }
                }
                break;
            default:
                break;
        }
    }

    public void CashItemUse(Board board)
    {
        if (SelectCashItem == CashItem.Lightning)
        {
            // 번개 아이템만, 아이템이 없거나 아이템에 색이 없을 때는 사용 못함
            if (!board.IsItemExist || (board.m_Item.m_Color == ColorType.None))
            {
                return;
            }
        }

        StartCoroutine(C0_CashItemUse(board, SelectCashItem));
        CashItemUseApply();
    }

    public void CashItemUseApply()
    {
        GameMgr.m_GameData.MyItemCnt[(int)SelectCashItem] -= 1;
        SecurityPlayerPrefs.SetInt("MyItem" + (int)SelectCashItem 
            , GameMgr.m_GameData.MyItemCnt[(int)SelectCashItem]);
        CashItemUpdate((int)SelectCashItem);
        CashItemSelect(CashItem.None);
    }

    public void CashItemUpdate(int index)
    {
        List_CashItemLabel[index].gameObject.SetActive(false);
        List_CashItemPlus[index].gameObject.SetActive(false);

        if (List_CashItem[index].activeSelf)
        {
            return;
        }

        if (GameMgr.m_GameData.MyItemCnt[index] > 0)
        {
            List_CashItemLabel[index].gameObject.SetActive(true);
            //ping숫자가 바뀌는 연출이 필요할떄
            if (List_CashItemLabel[index].gameObject.activeInHierarchy)
            {
                Sequence se = DOTween.Sequence();
                se.Append(List_CashItemLabel[index].transform.DOScale(1.5f, 0.2f));
                se.Append(List_CashItemLabel[index].transform.DOScale(1f, 0.1f));
                se.OnComplete(() => List_CashItemLabel[index].text = GameMgr.m_GameData.MyItemCnt[index].ToString());
            }
            else //처음 ui 초기화 및 스테이지 시작 전에 세팅
            {
                List_CashItemLabel[index].text = GameMgr.m_GameData.MyItemCnt[index].ToString();
            }
            List_CashItemLabel[index].text = GameMgr.m_GameData.MyItemCnt[index].ToString();
        }
        else //수량이 0개 이하면 플러스 표시
        {
            List_CashItemPlus[index].gameObject.SetActive(true);
        }
    }

    IEnumerator C0_CashItemUse(Board board, CashItem c_item)
    {
        switch (c_item)
        {
            case CashItem.None:
                break;
            case CashItem.Hammer:
                yield return StartCoroutine(Co_Hammer_Scene(board, ()=>
                {
                    StartCoroutine(AbilityManager.Instance.Hammer(board, ()=> { }));
                }));
                CashUseCnt[0]++;
                break;
            case CashItem.Bomb:
                yield return StartCoroutine(Co_Bomb_Scene(board, () =>
                {
                    StartCoroutine(AbilityManager.Instance.CrossBomb(board, ()=> { }));
                }));
                CashUseCnt[1]++;
                break;
            case CashItem.Lightning:
                yield return StartCoroutine(Co_Thunder_Scene(board, () =>
                {
                    StartCoroutine(AbilityManager.Instance.ColorThunder(board, ()=> { }));
                }));
                CashUseCnt[2]++;
                break;
        }
    }

    public IEnumerator Co_Hammer_Scene(Board board, Action ability)
    {
        var anim = ObjectPool.Instance.GetObject<Animation>(PF_Cash_Hammer, this.transform);
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
        Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
        anim.transform.position = new Vector3(uipos.x, uipos.y, 0);
        anim.transform.localPosition += new Vector3(300f, -150f, 0f);
        anim.Play();
        yield return new WaitForSeconds(0.55f);
        EffectManager.Instance.HammerEffect(board.transform.position);
        ability();
        while (anim.isPlaying)
        {
            yield return null;
        }
        ObjectPool.Instance.Restore(anim.gameObject);
    }

    public IEnumerator Co_Bomb_Scene(Board board, Action ability)
    {
        UISpriteAnimation anim = ObjectPool.Instance.GetObject<UISpriteAnimation>(PF_Cash_Bomb, this.transform);
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
        Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
        anim.transform.position = new Vector3(uipos.x, uipos.y, 0);
        anim.transform.localPosition += new Vector3(0f, 15f, 0f);
        anim.Play();
        Singleton<SoundManager>.Instance.PlayEffect("bomb_in");
        yield return new WaitForSeconds(0.38f);
        Singleton<SoundManager>.Instance.PlayEffect("bomb_on");
        yield return new WaitForSeconds(0.12f);
        EffectManager.Instance.HammerEffect(board.transform.position);
        ability();
        ObjectPool.Instance.Restore(anim.gameObject);
    }

    public IEnumerator Co_Thunder_Scene(Board board, Action ability)
    {
        var anim = ObjectPool.Instance.GetObject<Animation>(PF_Cash_Thunder, this.transform);
        anim.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 screenpos = GameManager.Instance.MatchCamera.WorldToScreenPoint(board.transform.position);
        Vector3 uipos = GameManager.Instance.UICamera.ScreenToWorldPoint(screenpos);
        anim.transform.position = new Vector3(uipos.x, uipos.y, 0);
        anim.transform.localPosition += new Vector3(0f, 15f, 0f);
        anim.Play();
        Singleton<SoundManager>.Instance.PlayEffect("popup");
        yield return new WaitUntil(()=>!anim.isPlaying);
        Singleton<SoundManager>.Instance.PlayEffect("tm");
        ability();
        ObjectPool.Instance.Restore(anim.gameObject);
    }
    #endregion
    #region JellyMon_Method
    public void TextSetVisible(bool visible)
    {
    }

    public void JellyMon_Select(bool active)
    {
        UI_Block.SetActive(active);
        UI_JellyMonText.SetActive(active);
    }
    #endregion
}
