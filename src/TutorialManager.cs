/*
 * Runs a paged tutorial overlay over the match board. TutorialInfo components hold the data for
 * each page (stage, page, masks, talk-box height, character side, text index, seeds).
 * Tutorial_Start selects and sorts one stage's pages, and Tutorial_Set shows the page at
 * CurrentInfoIndex, then advances that index. A page ends through OnClick_Next or a
 * MatchManager.SwitchingApply event; both reach Co_Tutorial_End, which clears the page with
 * Tutorial_Init(true) and waits for the match step before showing the next page. Tutorial_Init
 * with no argument ends the whole run and returns every pooled mask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Settings for one page, placed on scene objects; TutorialManager matches them by m_Stage and
/// m_Page and reads the other fields when the page is shown.
/// </summary>
public class TutorialInfo : MonoBehaviour
{
    public enum CharactorPosition
    {
        Left,
        Center,
        Right,
    }
    /// <summary>
    /// Stage this page belongs to; it is compared with the stage passed to Tutorial_Start and with
    /// each TutorialTarget's Stage.
    /// </summary>
    public int m_Stage;
    //미션,보드     
    public int m_Page;
    //터치마스크
    public List<BoardInfo> List_MaskBoard;
    //기타 오브젝트 마스크
    public List<TargetInfo> List_MaskTarget;
    //대화창 위치 중앙 350 하단 -350
    [Range(340,-400)]
    public float m_TalkBox_Hight;
    //화살표 방향 false top
    public bool m_ArrowBottom;
    //버튼 두줄일때 위치 조정
    public bool m_BtnBottom;
    public CharactorPosition m_CharacterPosition;
    /// <summary>
    /// Key passed to TableDataManager.GetLocalizeText for the talk-box text.
    /// </summary>
    public int m_TextTableIndex;
    /// <summary>
    /// When non-empty, it is copied into Board.List_Seed and Board.isTutorialSeed is set, as the
    /// last step of showing the page.
    /// </summary>
    public List<ColorType> List_Seed;
}

public class TutorialManager : MonoBehaviour
{
    [HideInInspector]
    public static TutorialManager Instance;
    [HideInInspector]
    public MatchManager MatchMgr;
    /// <summary>
    /// Every page for every stage; Tutorial_Start filters it into List_CurrentInfo.
    /// </summary>
    public List<TutorialInfo> List_TutoInfo;
    [HideInInspector]
    public List<TutorialInfo> List_CurrentInfo = new List<TutorialInfo>();
    public TutorialInfo CurrentInfo;

    public GameObject Root;
    //손가락
    public UISprite Finger;
    //화살표
    public GameObject Arrow;
    //대화창
    public UISprite TalkBox;
    //넘어가기 버튼
    public GameObject Btn_Next;
    //스킵 버튼
    public GameObject Btn_Skip;
    //캐릭터
    public GameObject Character;
    //마스크 어둡게
    public GameObject PF_Mask;
    [HideInInspector]
    public bool isTutorial; //튜토리얼 중인가?
    [HideInInspector]
    public int CurrentInfoIndex;
    [HideInInspector]
    public List<GameObject> List_Mask;
    public object seq_id;

    /// <summary>
    /// The character's local y plus 60, captured once in Awake and used for all three character
    /// positions.
    /// </summary>
    private float originalCharPosY;
    /// <summary>
    /// Looping finger animation, built only when a page has two or more touch points and killed in
    /// Tutorial_Init.
    /// </summary>
    private Sequence Finger_Seq;

    public void Awake()
    {
        Instance = this;
        originalCharPosY = Character.transform.localPosition.y + 60;
    }
    /// <summary>
    /// Hides the overlay and releases page resources. With pageinit true, the page list, index and
    /// isTutorial are kept so Co_Tutorial_End can show the next page. With false, the run is
    /// cleared, and because isTutorial was just set to false, MatchManager.ShowGravity is then
    /// called.
    /// </summary>
    public void Tutorial_Init(bool pageinit = false)
    {

        if (pageinit == false)
        {
            List_CurrentInfo.Clear();
            CurrentInfo = null;
            CurrentInfoIndex = 0;
            isTutorial = false;
        }
        // Removed on every call so that the handler Tutorial_Set adds for multi-touch pages does
        // not stack across pages.
        MatchManager.SwitchingApply -= Tutorial_End;
        Root.SetActive(false);
        Btn_Skip.SetActive(false);
        Btn_Next.SetActive(false);
        Arrow.transform.DOKill();
        Arrow.SetActive(false);
        Finger.gameObject.SetActive(false);
        Finger_Seq.Kill();
        if (isTutorial==false)
        {
            MatchManager.Instance.ShowGravity();
        }
        for (int i = 0; i < List_Mask.Count; i++)
        {
            ObjectPool.Instance.Restore(List_Mask[i]);
        }
        List_Mask.Clear();
    }

    /// <summary>
    /// Returns the first entry with that stage and page, or null if there is none.
    /// </summary>
    public TutorialInfo GetTutorialInfo(int stage, int page)
    {
        return List_TutoInfo.Find(find => find.m_Stage == stage && find.m_Page == page);
    }

    public void Tutorial_Stage_Init()
    {
        JellyMon.firstFullJellyMon = true;
    }

    /// <summary>
    /// 스테이지 처음 일때 초기화
    /// page는 배열상 0부터시작
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="start_page"></param>
    /// <param name="end_page"></param>
    /// <returns></returns>
    public bool Tutorial_Start(int stage, int start_page = 0, int end_page = 10)
    {
        MatchMgr = MatchManager.Instance;
        // Pages are kept when start_page <= m_Page <= end_page, both ends inclusive, and then
        // sorted by m_Page. If none are found it returns false and shows nothing. The first page
        // shown is List_CurrentInfo[CurrentInfoIndex], which Tutorial_Init resets to 0.
        List_CurrentInfo = List_TutoInfo.FindAll(find => find.m_Stage == stage && find.m_Page >= start_page && find.m_Page <= end_page);
        List_CurrentInfo.Sort((a, b) => a.m_Page.CompareTo(b.m_Page));
        if (List_CurrentInfo.Count == 0)
        {
            return false;
        }
        Tutorial_Set(List_CurrentInfo);
        return true;
    }

    /// <summary>
    /// Shows one page in this order: talk box, character, masks, finger, arrow, buttons and seeds.
    /// Once CurrentInfoIndex has passed the last entry, it ends the run through Tutorial_Init
    /// instead.
    /// </summary>
    public void Tutorial_Set(List<TutorialInfo> list_lnfo)
    {
        if (CurrentInfoIndex >= list_lnfo.Count)
        {
            Tutorial_Init();
            return;
        }
        CurrentInfo = list_lnfo[CurrentInfoIndex];
        // Incremented before the buttons are built, so on the last page CurrentInfoIndex equals
        // list_lnfo.Count and the Next label uses text 303.
        CurrentInfoIndex++;
        isTutorial = true;
        Root.SetActive(true);
        Singleton<SoundManager>.Instance.PlayEffect("popup");

        // The talk box starts at x -700 at the page's set height and slides to x 0 over 0.15 s.
        TalkBox.transform.localPosition = new Vector3(-700, CurrentInfo.m_TalkBox_Hight, 0);
        TalkBox.transform.DOLocalMoveX(0, 0.15f).SetEase(Ease.OutSine);
        UILabel tmp_Text = TalkBox.GetComponentInChildren<UILabel>();
        tmp_Text.text = Singleton<TableDataManager>.Instance.GetLocalizeText(CurrentInfo.m_TextTableIndex);

        switch (CurrentInfo.m_CharacterPosition)
        {
            case TutorialInfo.CharactorPosition.Left:
                Character.transform.localPosition = new Vector2(-226, originalCharPosY);
                Character.transform.localScale = Vector3.one;
                break;
            case TutorialInfo.CharactorPosition.Center:
                Character.transform.localPosition = new Vector2(-22, originalCharPosY);
                Character.transform.localScale = Vector3.one;
                break;
            // Right mirrors the character by scaling x to -1; Left and Center use normal scale.
            case TutorialInfo.CharactorPosition.Right:
                Character.transform.localPosition = new Vector2(226, originalCharPosY);
                //캐릭터의 원점을 중앙으로 옮겨주고
                Character.transform.localScale = new Vector3(-1, 1, 1);
                break;
        }

        List<Vector3> List_Touch = new List<Vector3>();
        // Edge of one board cell in overlay units; half of it (35.15) moves a point between a
        // cell's corner and its center.
        float cell_size = 70.3f;
        // Converts the field's world position to cell units.
        float x_Length = MatchMgr.GameField.transform.position.x / MatchDefine.BoardWidth;
        float y_Length = MatchMgr.GameField.transform.position.y / MatchDefine.BoardHeight;
        float dist_xy = cell_size / 2;
        // Each board mask is a cell-sized square. Example with x_Length and y_Length at 0 and no
        // addPos: coordinate (2,3) gives x = 2*70.3 - 35.15 = 105.45 and y = -3*70.3 - 35.15 =
        // -246.05. Rows are negated so higher rows go down the screen, and the touch point adds
        // 35.15 back, giving (140.6, -210.9).
        for (int i = 0; i < CurrentInfo.List_MaskBoard.Count; i++)
        {
            UIMask tmp_mask = ObjectPool.Instance.GetObject<UIMask>(PF_Mask, Root.transform);
            tmp_mask.transform.localScale = Vector3.one;
            tmp_mask.transform.localPosition = Vector3.zero;
            //좌표에 넣어주는 z값은 layer 관련
            tmp_mask.transform.localPosition += new Vector3(((int)CurrentInfo.List_MaskBoard[i].coordinate.x + x_Length) * cell_size - dist_xy + CurrentInfo.List_MaskBoard[i].addPos.x, (-(int)CurrentInfo.List_MaskBoard[i].coordinate.y + y_Length) * cell_size - dist_xy - CurrentInfo.List_MaskBoard[i].addPos.y, 0);
            tmp_mask.size = new Vector2(cell_size, cell_size);
            tmp_mask.Build();
            List_Mask.Add(tmp_mask.gameObject);
            if (CurrentInfo.List_MaskBoard[i].touch)
            {
                Board tmp_Board = MatchMgr.GetBoard((int)CurrentInfo.List_MaskBoard[i].coordinate.x, (int)CurrentInfo.List_MaskBoard[i].coordinate.y);
                // The item on a touchable cell is set to Root's z minus 1, which separates it in
                // depth from the overlay.
                tmp_Board.m_Item.transform.position = new Vector3(tmp_Board.m_Item.transform.position.x, tmp_Board.m_Item.transform.position.y, Root.transform.position.z - 1);
                //마스크 좌표이동
                List_Touch.Add(tmp_mask.transform.localPosition + new Vector3(dist_xy, dist_xy, -10));
            }
        }
        for (int i = 0; i < CurrentInfo.List_MaskTarget.Count; i++)
        {
            TutorialTarget tmp_Target = null;
            // WorldMap and CarPort find no target here, so those entries fall through to the error
            // log.
            switch (CurrentInfo.List_MaskTarget[i].type)
            {
                case UIType.WorldMap:
                    break;
                case UIType.CarPort:
                    break;
                case UIType.ThreeMatch:
                    tmp_Target = UI_ThreeMatch.Instance.List_Tutorial_Target.Find(find => find.Stage == CurrentInfo.m_Stage && find.Page == CurrentInfo.m_Page && find.Index == CurrentInfo.List_MaskTarget[i].index);
                    break;
                case UIType.Popup:
                    tmp_Target = Popup_Manager.INSTANCE.List_Tutorial_Target.Find(find => find.Stage == CurrentInfo.m_Stage && find.Page == CurrentInfo.m_Page && find.Index == CurrentInfo.List_MaskTarget[i].index);
                    break;
            }

            if (tmp_Target != null)
            {
                Transform tmp_Trans = tmp_Target.Obj.transform;
                UIMask tmp_mask = ObjectPool.Instance.GetObject<UIMask>(PF_Mask, Root.transform);
                tmp_mask.transform.localScale = Vector3.one;
                // The mask is placed at the target's world x and y at Root's depth, then shifted
                // by half its bound so the target sits at its center. For example, bound (200, 80)
                // shifts it by (-100, -40), and the touch point adds (100, 40) back.
                tmp_mask.transform.position = new Vector3(tmp_Trans.position.x, tmp_Trans.position.y, Root.transform.position.z);
                tmp_mask.transform.localPosition += new Vector3(-CurrentInfo.List_MaskTarget[i].bound.x / 2, -CurrentInfo.List_MaskTarget[i].bound.y / 2, 0);
                tmp_mask.size = new Vector2(CurrentInfo.List_MaskTarget[i].bound.x, CurrentInfo.List_MaskTarget[i].bound.y);
                tmp_mask.Build();
                List_Mask.Add(tmp_mask.gameObject);
                if (CurrentInfo.List_MaskTarget[i].touch)
                {
                    tmp_Trans.position = new Vector3(tmp_Trans.position.x, tmp_Trans.position.y, Root.transform.position.z - 1);
                    List_Touch.Add(tmp_mask.transform.localPosition + new Vector3(CurrentInfo.List_MaskTarget[i].bound.x / 2, CurrentInfo.List_MaskTarget[i].bound.y / 2, -10));
                }
                if (CurrentInfo.List_MaskTarget[i].arrow)
                {
                    Arrow.SetActive(true);
                    // The arrow sits bound.y/2 + 50 from the target center, below or above it, and
                    // bobs 20 units further that way every 0.4 s. For bound.y 80 that is 90 units
                    // off center.
                    float arrowOffsetY = 50;
                    float animationOffset = 20;
                    if (CurrentInfo.m_ArrowBottom)//화살표'v'방향
                    {
                        Arrow.transform.eulerAngles = Vector3.zero;
                        Arrow.transform.localPosition = tmp_mask.transform.localPosition + new Vector3(CurrentInfo.List_MaskTarget[i].bound.x / 2, CurrentInfo.List_MaskTarget[i].bound.y / 2, 0);
                        Arrow.transform.localPosition = Arrow.transform.localPosition - new Vector3(0, CurrentInfo.List_MaskTarget[i].bound.y / 2 + arrowOffsetY, 0);
                        Arrow.transform.DOLocalMoveY(Arrow.transform.localPosition.y - animationOffset, .4f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
                    }
                    else//화살표'^'방향
                    {
                        Arrow.transform.eulerAngles = new Vector3(0, 0, 180);
                        Arrow.transform.localPosition = tmp_mask.transform.localPosition + new Vector3(CurrentInfo.List_MaskTarget[i].bound.x / 2, CurrentInfo.List_MaskTarget[i].bound.y / 2, 0);
                        Arrow.transform.localPosition = Arrow.transform.localPosition + new Vector3(0, CurrentInfo.List_MaskTarget[i].bound.y / 2 + arrowOffsetY, 0);
                        Arrow.transform.DOLocalMoveY(Arrow.transform.localPosition.y + animationOffset, .4f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
                    }
                }
            }
            else
            {
                Debug.LogError("타겟을 찾지 못했습니다.!!");
            }
        }
        // One touch point shows a still finger; with two or more, only the first two are used, in
        // a loop.
        if (List_Touch.Count == 1)
        {
            Finger.gameObject.SetActive(true);
            Finger.transform.localPosition = List_Touch[0];
        }
        else if (List_Touch.Count > 1)
        {
            Finger.gameObject.SetActive(true);
            Finger.transform.localPosition = List_Touch[0];
            Finger_Seq = DOTween.Sequence();
            // Each loop resets the finger to point one at full opacity, moves it to point two over
            // 1 s, then fades it out over 0.2 s starting at time 1.
            Finger_Seq.AppendCallback(() =>
            {
                Finger.transform.localPosition = List_Touch[0];
                Finger.color = Color.white;
            });
            Finger_Seq.Append(Finger.transform.DOLocalMove(List_Touch[1], 1).SetEase(Ease.Linear));
            Finger_Seq.Insert(1, DOTween.ToAlpha(() => Finger.color, _color => Finger.color = _color, 0, 0.2f));
            Finger_Seq.SetLoops(-1, LoopType.Restart);
        }
        // With no touch points the page advances only by the Next button. With more than one, it
        // advances when MatchManager raises SwitchingApply, which calls Tutorial_End.
        if (List_Touch.Count == 1)
        {
            Btn_Next.SetActive(false);
        }
        else if (List_Touch.Count > 0)
        {
            // 터치로만 진행
            MatchManager.SwitchingApply += Tutorial_End;
            Btn_Next.SetActive(false);
        }
        else
        {
            Btn_Next.SetActive(true);
            SetBtnPostion(Btn_Next.transform, 0);
            if (CurrentInfoIndex == list_lnfo.Count)
            {
                Btn_Next.GetComponentInChildren<UILabel>().text = Singleton<TableDataManager>.Instance.GetLocalizeText(303);
            }
            else
            {
                Btn_Next.GetComponentInChildren<UILabel>().text = Singleton<TableDataManager>.Instance.GetLocalizeText(23);
            }
        }

        Btn_Skip.SetActive(true);
        Btn_Skip.GetComponentInChildren<UILabel>().text = Singleton<TableDataManager>.Instance.GetLocalizeText(301);

        // Skip takes slot 0 when it is alone and slot 1 when Next holds slot 0.
        if (Btn_Next.activeSelf)
        {
            SetBtnPostion(Btn_Skip.transform, 1);
        }
        else
        {
            SetBtnPostion(Btn_Skip.transform, 0);
        }

        if (CurrentInfo.List_Seed.Count > 0)
        {
            Board.isTutorialSeed = true;
            Board.List_Seed.Clear();
            for (int m = 0; m < CurrentInfo.List_Seed.Count; m++)
            {
                Board.List_Seed.Add(CurrentInfo.List_Seed[m]);
            }
        }
    }
    /// <summary>
    /// Slot 0 is x 100 and slot 1 is x -100; m_BtnBottom picks y -86 instead of -93.
    /// </summary>
    public void SetBtnPostion(Transform obj, int index)
    {
        if (CurrentInfo.m_BtnBottom)
        {
            if (index == 0)
            {
                obj.localPosition = new Vector3(100, -86, 0);
            }
            else
            {
                obj.localPosition = new Vector3(-100, -86, 0);
            }
        }
        else
        {
            if (index == 0)
            {
                obj.localPosition = new Vector3(100, -93, 0);
            }
            else
            {
                obj.localPosition = new Vector3(-100, -93, 0);
            }
        }
    }

    public void Tutorial_End()
    {
        StartCoroutine(Co_Tutorial_End());
    }

    /// <summary>
    /// Slides the talk box down to y -1000 over 0.1 s and waits 0.2 s before clearing the page,
    /// then polls each frame until the match step reaches Shuffle. If the step reaches Clear first,
    /// CurrentInfoIndex is set to 99, so Tutorial_Set ends the run for any list of 99 pages or
    /// fewer.
    /// </summary>
    IEnumerator Co_Tutorial_End()
    {
        TalkBox.transform.DOLocalMoveY(-1000, 0.1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.2f);
        Tutorial_Init(true);
        while (MatchMgr.m_StepType != StepType.Shuffle)
        {
            if (MatchMgr.m_StepType == StepType.Clear)
            {
                CurrentInfoIndex = 99;
                break;
            }
            yield return null;
        }
        Tutorial_Set(List_CurrentInfo);
    }

    public void OnClick_Next()
    {
        Tutorial_End();
    }
    /// <summary>
    /// Ends the whole run at once, without the talk-box slide.
    /// </summary>
    public void OnClick_Skip()
    {
        Tutorial_Init();
    }
}
