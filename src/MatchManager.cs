/*
 * Runs a stage of the match-three board as a chain of coroutines over a grid of Board cells that
 * is built once and refilled for each stage. StartGame resets shared and static state, loads the
 * stage, places its pieces and cages, and fills the rest while avoiding ready lines. It then opens
 * the mission banner. A drag reaches Switching, which Co_Switching turns into a move. Co_Resolve
 * then bursts matched groups, places the specials they made, drops and refills, repeating until
 * the board is still, and checks clear, fail and the need to shuffle. m_StepType gates input, and
 * m_Busy keeps BoardRefresh from starting a second resolve. A clear runs bonus time, scores stars
 * and saves records; a fail counts the loss; each ends with its popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Plays one stage: builds the 9x9 board, takes swaps, bursts matches, drops and refills, and ends
/// in a clear (bonus time, stars, saved records, clear popup) or a fail (fail popup).
/// </summary>
public class MatchManager : MonoBehaviour
{
    public static MatchManager Instance;
    /// <summary>
    /// Fired once per accepted swap.
    /// </summary>
    public static event Action SwitchingApply;

    /// <summary>
    /// Parent of the cells and pieces; cell X,Y sits at local (X * 0.72, -Y * 0.72).
    /// </summary>
    public Transform GameField;
    /// <summary>
    /// One piece prefab per ItemType, indexed by its value; kinds no stage uses may stay empty.
    /// </summary>
    public List<GameObject> PF_Items = new List<GameObject>();
    public GameObject PF_BottleCage;

    [HideInInspector] public int m_StageIndex;
    [HideInInspector] public Stage m_CSD;
    [HideInInspector] public StepType m_StepType;
    [HideInInspector] public MatchState m_MatchState;
    [HideInInspector] public TouchState m_TouchState;
    [HideInInspector] public UI_ThreeMatch m_UIMgr;
    [HideInInspector] public int ComboCnt;
    [HideInInspector] public int m_Score;
    /// <summary>
    /// Stars earned by the last clear.
    /// </summary>
    [HideInInspector] public int m_Star;

    /// <summary>
    /// Built once on the first stage and reused afterwards; indexed [x, y], with y growing
    /// downward.
    /// </summary>
    private Board[,] m_Boards;
    private int m_MaxCombo;
    /// <summary>
    /// The last score sent to the UI, so ScoreUpdate runs only when the score has changed.
    /// </summary>
    private int m_ShownScore;
    /// <summary>
    /// A resolve (bursts, drops, cascades) is running.
    /// </summary>
    private bool m_Busy;
    /// <summary>
    /// Special pieces made by this round's matches, put on their cells once the bursts are over.
    /// </summary>
    private List<(Board board, ItemType type, ColorType color)> m_Spawn = new List<(Board, ItemType, ColorType)>();

    void Awake()
    {
        Instance = this;
    }

    public void StartGame()
    {
        StartGame(m_StageIndex);
    }

    public void StartGame(int stage)
    {
        // Stopping coroutines first keeps a resolve left from an earlier stage from acting on the
        // rebuilt board.
        StopAllCoroutines();
        AbilityManager.Instance.Init();
        if (TutorialManager.Instance.isTutorial)
            TutorialManager.Instance.Tutorial_Init();

        m_StageIndex = stage;
        m_CSD = DataManager.LoadStage(stage);
        m_UIMgr = UI_ThreeMatch.Instance;
        m_Score = m_ShownScore = m_Star = ComboCnt = m_MaxCombo = 0;
        m_Busy = false;
        m_Spawn.Clear();
        m_MatchState = MatchState.Playing;
        m_StepType = StepType.Switching;
        m_TouchState = TouchState.Switching;
        m_UIMgr.CashItemSelect(CashItem.None);
        // The tutorial seed list and the JellyMon flags are static, so they carry over between
        // stages unless reset here.
        Board.isTutorialSeed = false;
        Board.List_Seed.Clear();
        JellyMon.m_BrustJellyMon = null;
        JellyMon.JellyMon_Fly = false;
        MissionManager.Instance.Init(m_CSD.missionInfo);
        BoardCreate();

        m_UIMgr.UI_Init();
        m_UIMgr.ScoreUIInit();
        m_UIMgr.MissionInit(m_CSD.missionInfo, m_CSD.missionType == MissionType.Score);
        m_UIMgr.MoveLabel.text = m_CSD.limit_Move.ToString();
        // Only stage indices up to 10000 count plays in the stage records.
        if (stage <= 10000)
            GameManager.Instance.m_GameData.SSD_TotalPlayCnt_Plus(stage);

        PopupPush(PopupType.PopupMission);
        // popup_list is indexed by PopupType value, which is how the banner's MissionPop is
        // reached.
        Popup_Manager.INSTANCE.popup_list[(int)PopupType.PopupMission].GetComponent<MissionPop>().MissioninfoSetting(m_CSD);
    }

    /// <summary>
    /// Back to the world map.
    /// </summary>
    public void EndGame()
    {
        StopAllCoroutines();
        AbilityManager.Instance.Init();
        m_MatchState = MatchState.None;
        m_StepType = StepType.None;
        GameManager.Instance.SetGameState(GAMESTATE.WorldMap);
    }

    public void SetMatchState(MatchState state)
    {
        m_MatchState = state;
        // The state is set before the end coroutine starts, so any check of m_MatchState sees the
        // end at once.
        if (state == MatchState.GameClear)
            StartCoroutine(Co_GameClear());
        else if (state == MatchState.GameFail)
            StartCoroutine(Co_GameFail());
    }

    public void SetTouchState(TouchState state)
    {
        m_TouchState = state;
    }

    /// <summary>
    /// The cell at X,Y; null off the board or before the first stage.
    /// </summary>
    public Board GetBoard(int x, int y)
    {
        return m_Boards != null && InBoard(x, y) ? m_Boards[x, y] : null;
    }

    /// <summary>
    /// Called when the mission banner closes: the stage's tutorial pages, if it has any.
    /// </summary>
    public void TutorialCheck()
    {
        TutorialManager.Instance.Tutorial_Stage_Init();
        TutorialManager.Instance.Tutorial_Start(m_StageIndex);
    }

    /// <summary>
    /// Puts every piece back on its cell, undoing the lift a tutorial page gives its pieces.
    /// </summary>
    public void ShowGravity()
    {
        if (m_Boards == null)
            return;

        foreach (Board b in m_Boards)
        {
            if (b.m_Item != null)
                b.m_Item.transform.localPosition = b.transform.localPosition;
        }
    }

    /// <summary>
    /// Counts a lost play in the stage's record (isFail), or clears the run of losses.
    /// </summary>
    public void StageFailCount(bool isFail)
    {
        // Stage indices above 10000 keep no fail record.
        if (m_StageIndex > 10000)
            return;

        GameData gd = GameManager.Instance.m_GameData;
        SSD sd = gd.SSD_GetData(m_StageIndex);
        // FailCount counts losses in a row and StageFailCount(false) resets it, while TotalFailCnt
        // only grows. For example, FailCount 2 becomes 3 on a loss and 0 on a reset.
        sd.FailCount = isFail ? sd.FailCount + 1 : 0;
        if (isFail)
            sd.TotalFailCnt++;

        gd.SSD_Save(m_StageIndex, sd);
    }

    public void Analytics_GameEnd(bool clear)
    {
        GoogleAnalytics_Manager.Instance.LogEvent_GameEnd(m_StageIndex, clear);
    }

    /// <summary>
    /// A drag from cell a onto its neighbour b while the board is idle.
    /// </summary>
    public void Switching(Board a, Board b)
    {
        // Neighbours are one step apart in x or y. A diagonal pair sums to 2 and is refused, as is
        // any drag while the step is not Switching.
        if (m_MatchState != MatchState.Playing || m_StepType != StepType.Switching || Mathf.Abs(a.X - b.X) + Mathf.Abs(a.Y - b.Y) != 1 || !CanSwap(a) || !CanSwap(b))
            return;

        // The step leaves Switching before the coroutine starts, so a second drag in the same
        // frame is refused.
        m_StepType = StepType.Matching;
        StartCoroutine(Co_Switching(a, b));
    }

    /// <summary>
    /// Goals, score and JellyMon eating for a piece that starts to burst.
    /// </summary>
    public void BrustApply(Item item)
    {
        item.MissionApply();
        int score = item.GetDestoryScore(ComboCnt > 1);
        if (score > 0)
        {
            m_Score += score;
            MissionManager.Instance.MissionApply(item.gameObject, MissionType.Score, MissionKind.Score, score);
            m_UIMgr.ScoreText(score, item.transform.position, item.m_Color);
        }

        // Colourless pieces feed no JellyMon.
        if (item.m_Color == ColorType.None)
            return;

        foreach (Board b in m_Boards)
        {
            JellyMon jelly = b.m_Item as JellyMon;
            // Every JellyMon of the burst colour that is not full eats once per burst piece, so
            // three red pieces bursting feed each hungry red JellyMon three times.
            if (jelly != null && jelly.m_Color == item.m_Color && !jelly.m_IsFull)
            {
                jelly.EatCount();
                jelly.Animation_Eat();
            }
        }
    }

    /// <summary>
    /// After an ability from outside a swap (cash item, JellyMon drop): fall, refill, cascades, idle.
    /// </summary>
    public void BoardRefresh()
    {
        // Refused while a resolve runs or the stage is over. Since a and b are null, any specials
        // formed here are placed by shape.
        if (m_Busy || m_MatchState != MatchState.Playing)
            return;

        ComboCnt = 0;
        StartCoroutine(Co_Resolve(null, null, false));
    }

    private void BoardCreate()
    {
        if (m_Boards == null)
        {
            m_Boards = new Board[MatchDefine.MaxX, MatchDefine.MaxY];
            for (int y = 0; y < MatchDefine.MaxY; y++)
            {
                for (int x = 0; x < MatchDefine.MaxX; x++)
                {
                    GameObject go = new GameObject("Board " + x + " " + y);
                    go.transform.SetParent(GameField);
                    go.transform.localPosition = new Vector3(x * MatchDefine.BoardWidth, -y * MatchDefine.BoardHeight, 0);
                    Board b = go.AddComponent<Board>();
                    b.X = x;
                    b.Y = y;
                    m_Boards[x, y] = b;
                }
            }
        }

        foreach (Board b in m_Boards)
            b.Clear();

        // Board's static bottle panel list is emptied before this stage's cages are placed.
        Board.m_ListBottlePanel.Clear();
        // Stage pieces go in first, then cages, then the Normal fill, so fill colours are chosen
        // against the fixed pieces.
        foreach (PlaceInfo p in m_CSD.items)
            m_Boards[p.x, p.y].GenItem(p.type, p.color);

        foreach (PlaceInfo p in m_CSD.cages)
            Instantiate(PF_BottleCage, GameField).GetComponent<BottleCagePanel>().Init(m_Boards[p.x, p.y], p.color);

        // Cells are filled row by row, so each fill colour is chosen against the pieces already
        // placed around it.
        foreach (Board b in m_Boards)
        {
            if (!b.IsItemExist)
                b.GenItem(ItemType.Normal, NoMatchColor(b));
        }

        if (!HasPossibleMove())
        {
            Shuffle();
            // The existing summary of Shuffle says pieces reach their new cells through
            // Co_MoveAll; here ShowGravity snaps them into place at once instead.
            ShowGravity();
        }
    }

    private IEnumerator Co_Switching(Board a, Board b)
    {
        EffectManager.Instance.SwitchEffect(a.transform.position);
        // The pieces are taken before the swap, so afterwards ia sits on b and ib on a.
        Item ia = a.m_Item;
        Item ib = b.m_Item;
        yield return Co_Swap(a, b);

        // A combination is tested both ways, ia first. main is the piece that accepts the other's
        // type, and null when neither does.
        Item main = ia.CheckCombine(ib.m_Type) ? ia : ib.CheckCombine(ia.m_Type) ? ib : null;
        // With no combination and no line at either cell, the swap is undone: no move is spent and
        // the step returns to Switching.
        if (main == null && !HasMatchAt(a) && !HasMatchAt(b))
        {
            yield return Co_Swap(a, b);
            m_StepType = StepType.Switching;
            yield break;
        }

        m_CSD.limit_Move--;
        m_UIMgr.MoveLimitSetting(m_CSD.limit_Move);
        // The warning fires on the swap that leaves exactly 5 moves.
        if (m_CSD.limit_Move == 5)
            m_UIMgr.MoveWarning();

        SwitchingApply?.Invoke();
        ComboCnt = 0;
        if (main != null)
        {
            Item partner = main == ia ? ib : ia;
            AbilityManager.Instance.CombineSet(main.m_Board, partner);
            // The main piece bursts as a combination with the partner's type, while the partner
            // bursts plainly.
            main.m_Board.CombineBrust(partner.m_Type);
            partner.m_Board.Brust();
        }
        // The swapped cells are passed in so that a special made by this swap lands on one of
        // them.
        yield return Co_Resolve(a, b, false);
    }

    private IEnumerator Co_Swap(Board a, Board b)
    {
        Item item = a.m_Item;
        a.SetItem(b.m_Item);
        b.SetItem(item);
        yield return Co_MoveAll(0.15f);
    }

    /// <summary>
    /// Bursts matches, waits for the bursts, drops and refills, and repeats while matches form
    /// (each round raises ComboCnt). Then, unless it is the bonus time: clear, fail, the Shuffle
    /// step (a new board when no swap is left) and back to Switching.
    /// </summary>
    private IEnumerator Co_Resolve(Board a, Board b, bool bonus)
    {
        // m_Busy stays set for the whole loop, and BoardRefresh reads it to refuse a second
        // resolve.
        m_Busy = true;
        while (true)
        {
            // Each round waits until AbilityManager reports no work running, so nothing falls or
            // refills while an ability is still working.
            yield return new WaitUntil(() => AbilityManager.Instance.m_Working == 0);
            if (m_ShownScore != m_Score)
            {
                m_ShownScore = m_Score;
                m_UIMgr.ScoreUpdate(m_Score);
            }

            // Specials are placed once the bursts have emptied their cells; if a cell holds a
            // piece again, its special is skipped.
            foreach (var s in m_Spawn)
            {
                if (!s.board.IsItemExist)
                    s.board.GenItem(s.type, s.color);
            }
            m_Spawn.Clear();

            if (HasHole())
                yield return Co_Drop();

            List<List<List<Board>>> groups = FindGroups();
            if (groups.Count > 0)
            {
                ComboCnt++;
                m_MaxCombo = Mathf.Max(m_MaxCombo, ComboCnt);
                m_UIMgr.ComboText(ComboCnt);
                m_StepType = StepType.Brust;
                BrustGroups(groups, a, b);
                // Only the first round uses the swapped cells; cascades place their specials by
                // shape.
                a = b = null;
                // Loops back to wait for the new bursts before anything drops.
                continue;
            }

            // Bonus time settles the board and skips the clear, fail and shuffle checks.
            if (bonus)
                break;

            // Clear is checked before fail, so meeting the goals on the last move clears the
            // stage.
            if (MissionManager.Instance.IsClear())
            {
                m_Busy = false;
                SetMatchState(MatchState.GameClear);
                yield break;
            }

            // A time bomb at 0 or below fails the stage even with moves left, and the fail type is
            // then None rather than Limit_Move.
            bool bombOut = m_Boards.Cast<Board>().Any(c => c.m_Item is TimeBombItem && c.m_Item.m_Value <= 0);
            if (m_CSD.limit_Move <= 0 || bombOut)
            {
                MissionManager.Instance.m_FailType = bombOut ? FailType.None : FailType.Limit_Move;
                m_Busy = false;
                SetMatchState(MatchState.GameFail);
                yield break;
            }

            m_StepType = StepType.Shuffle;
            yield return new WaitForSeconds(0.1f);
            // After the short pause, an ability still working or a new hole sends the loop round
            // again instead of ending it.
            if (AbilityManager.Instance.m_Working > 0 || HasHole())
                continue;

            if (!HasPossibleMove())
            {
                m_UIMgr.ShufflingText();
                yield return new WaitForSeconds(0.5f);
                Shuffle();
                yield return Co_MoveAll(0.2f);
            }
            break;
        }

        m_Busy = false;
        // In bonus time the step stays as the caller set it.
        if (!bonus)
            m_StepType = StepType.Switching;
    }

    /// <summary>
    /// Pieces fall down their column past caged cells, and new pieces come in from the top.
    /// </summary>
    private IEnumerator Co_Drop()
    {
        m_StepType = StepType.Drop;
        for (int x = 0; x < MatchDefine.MaxX; x++)
        {
            // The column is listed bottom row first and skips caged cells, so caged pieces stay
            // put and falling pieces pass over them.
            List<Board> col = new List<Board>();
            for (int y = MatchDefine.MaxY - 1; y >= 0; y--)
            {
                if (m_Boards[x, y].m_Cage == null)
                    col.Add(m_Boards[x, y]);
            }

            // w is the next free slot from the bottom, and each piece moves down to it, so empty
            // slots collect at the top. With slot 0 empty and slot 1 full, the piece moves to slot
            // 0 and w becomes 1.
            int w = 0;
            for (int r = 0; r < col.Count; r++)
            {
                Item item = col[r].m_Item;
                if (item == null)
                    continue;

                if (r != w)
                {
                    col[r].m_Item = null;
                    col[w].SetItem(item);
                }
                w++;
            }

            for (int r = w; r < col.Count; r++)
            {
                Item item = col[r].GenItem(ItemType.Normal, DropColor());
                // New pieces start (Count - w) cells above their own cell. With two new pieces in
                // a nine-cell column, row 1's piece starts at row -1 and row 0's at row -2,
                // keeping their spacing as they slide in.
                item.transform.localPosition += new Vector3(0, (col.Count - w) * MatchDefine.BoardHeight, 0);
            }
        }
        yield return Co_MoveAll(0.15f);
    }

    /// <summary>
    /// Moves every piece that is off its cell back onto it.
    /// </summary>
    private IEnumerator Co_MoveAll(float time)
    {
        foreach (Board b in m_Boards)
        {
            if (b.m_Item != null && b.m_Item.transform.localPosition != b.transform.localPosition)
                b.m_Item.transform.DOLocalMove(b.transform.localPosition, time);
        }
        // The wait is the tween time plus 0.05 s, even when nothing moved.
        yield return new WaitForSeconds(time + 0.05f);
    }

    private ColorType DropColor()
    {
        // Tutorial seed colours are used first, in list order, each one once.
        if (Board.isTutorialSeed && Board.List_Seed.Count > 0)
        {
            ColorType color = Board.List_Seed[0];
            Board.List_Seed.RemoveAt(0);
            return color;
        }
        // Random.Range with ints excludes the top value, so colorCount 5 gives colour values 1 to
        // 5.
        return (ColorType)Random.Range(1, m_CSD.colorCount + 1);
    }

    private void BrustGroups(List<List<List<Board>>> groups, Board a, Board b)
    {
        foreach (List<List<Board>> g in groups)
        {
            // A cell where runs cross appears in both runs; Distinct makes it burst once.
            List<Board> cells = g.SelectMany(r => r).Distinct().ToList();
            List<Board> longest = g.OrderByDescending(r => r.Count).First();
            bool cross = g.Any(IsRow) && g.Any(r => !IsRow(r));
            // A run of 5 or more makes a Rainbow. Otherwise two crossing runs make a Line_C, and
            // otherwise a run of 4 makes a Line_X (row) or Line_Y (column); a plain 3 makes
            // nothing. An L of 3 and 3 gives Line_C, and a row of 5 crossed by a column still
            // gives a Rainbow.
            ItemType type = longest.Count >= 5 ? ItemType.Rainbow : cross ? ItemType.Line_C : longest.Count == 4 ? (IsRow(longest) ? ItemType.Line_X : ItemType.Line_Y) : ItemType.None;
            if (type != ItemType.None)
            {
                // The special goes on a swapped cell if the group holds one. Otherwise it goes on
                // a cell shared by two runs for a cross, or else mid-run at index Count / 2, which
                // is index 2 of a run of 4.
                Board at = cells.Contains(a) ? a : cells.Contains(b) ? b : cross ? cells.First(c => g.Count(r => r.Contains(c)) > 1) : longest[longest.Count / 2];
                // The Rainbow is colourless; other specials take the matched colour of the group's
                // first cell.
                m_Spawn.Add((at, type, type == ItemType.Rainbow ? ColorType.None : MatchColor(cells[0])));
            }

            foreach (Board c in cells)
            {
                c.Brust();
                foreach (Board n in Neighbours(c))
                {
                    // A spiral piece next to any matched cell bursts along with the group.
                    if (n.m_Item is SpiralItem)
                        n.Brust();
                }
            }
        }
    }

    private static bool IsRow(List<Board> run)
    {
        // FindRuns keeps only runs of three or more, so the second cell exists; an equal Y means a
        // row.
        return run[0].Y == run[1].Y;
    }

    /// <summary>
    /// Runs of 3+ in rows and columns, joined into groups where they share a cell (L and T shapes).
    /// </summary>
    private List<List<List<Board>>> FindGroups()
    {
        List<List<List<Board>>> groups = new List<List<List<Board>>>();
        foreach (List<Board> run in FindRuns())
        {
            // A run joins every group it shares a cell with, and those groups merge into one, so a
            // run that bridges two groups joins them.
            List<List<List<Board>>> hit = groups.Where(g => g.Any(r => r.Intersect(run).Any())).ToList();
            List<List<Board>> merged = new List<List<Board>> { run };
            foreach (List<List<Board>> g in hit)
            {
                merged.AddRange(g);
                groups.Remove(g);
            }
            groups.Add(merged);
        }
        return groups;
    }

    private List<List<Board>> FindRuns()
    {
        List<List<Board>> runs = new List<List<Board>>();
        // Pass 0 reads rows through m_Boards[j, i], and pass 1 reads columns through m_Boards[i,
        // j].
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; i < MatchDefine.MaxY; i++)
            {
                List<Board> run = new List<Board>();
                for (int j = 0; j <= MatchDefine.MaxX; j++)
                {
                    // j goes one past the edge to a null sentinel whose None colour closes the
                    // line's last run.
                    Board b = j == MatchDefine.MaxX ? null : pass == 0 ? m_Boards[j, i] : m_Boards[i, j];
                    ColorType color = b == null ? ColorType.None : MatchColor(b);
                    if (run.Count > 0 && color != MatchColor(run[0]))
                    {
                        if (run.Count >= 3)
                            runs.Add(run);
                        run = new List<Board>();
                    }
                    // Cells that cannot match never join a run, so they split a line of one
                    // colour.
                    if (color != ColorType.None)
                        run.Add(b);
                }
            }
        }
        return runs;
    }

    /// <summary>
    /// The colour a cell matches with, None when its piece cannot match.
    /// </summary>
    private ColorType MatchColor(Board b)
    {
        Item item = b.m_Item;
        // Empty cells, bursting pieces, caged cells and JellyMon pieces do not match.
        if (item == null || item.m_IsBrust || b.m_Cage != null || item is JellyMon)
            return ColorType.None;

        return item.m_Color;
    }

    private int Run(Board b, ColorType color, int dx, int dy)
    {
        int n = 0;
        // Counts same-colour cells walking away from b, without counting b itself.
        for (int x = b.X + dx, y = b.Y + dy; InBoard(x, y) && MatchColor(m_Boards[x, y]) == color; x += dx, y += dy)
            n++;

        return n;
    }

    private bool MakesMatch(Board b, ColorType color)
    {
        // Two more cells on either axis make three with b, so two reds to the left and none to the
        // right already count. b's own piece is not read, so any colour can be tested on any cell.
        return Run(b, color, 1, 0) + Run(b, color, -1, 0) >= 2 || Run(b, color, 0, 1) + Run(b, color, 0, -1) >= 2;
    }

    private bool HasMatchAt(Board b)
    {
        ColorType color = MatchColor(b);
        return color != ColorType.None && MakesMatch(b, color);
    }

    private static bool InBoard(int x, int y)
    {
        return x >= 0 && y >= 0 && x < MatchDefine.MaxX && y < MatchDefine.MaxY;
    }

    private IEnumerable<Board> Neighbours(Board b)
    {
        if (b.X > 0) yield return m_Boards[b.X - 1, b.Y];
        if (b.X < MatchDefine.MaxX - 1) yield return m_Boards[b.X + 1, b.Y];
        if (b.Y > 0) yield return m_Boards[b.X, b.Y - 1];
        if (b.Y < MatchDefine.MaxY - 1) yield return m_Boards[b.X, b.Y + 1];
    }

    private bool CanSwap(Board b)
    {
        // Spiral pieces, caged cells and bursting pieces cannot be swapped.
        return b.m_Item != null && b.m_Cage == null && !b.m_Item.m_IsBrust && !(b.m_Item is SpiralItem);
    }

    private bool HasHole()
    {
        return m_Boards.Cast<Board>().Any(b => b.m_Item == null);
    }

    /// <summary>
    /// A stage colour that makes no line of three with the pieces already around the cell.
    /// </summary>
    private ColorType NoMatchColor(Board b)
    {
        int count = m_CSD.colorCount;
        // Starts at a random colour and cycles through them all: with colorCount 4 and start 2 it
        // tries values 3, 4, 1, 2. If every colour makes a line, it returns start + 1, the first
        // colour tried.
        int start = Random.Range(0, count);
        for (int i = 0; i < count; i++)
        {
            ColorType color = (ColorType)((start + i) % count + 1);
            if (!MakesMatch(b, color))
                return color;
        }
        return (ColorType)(start + 1);
    }

    /// <summary>
    /// True when some swap of two neighbours makes a match or a combined pair.
    /// </summary>
    private bool HasPossibleMove()
    {
        foreach (Board b in m_Boards)
        {
            foreach (Board n in Neighbours(b))
            {
                if (!CanSwap(b) || !CanSwap(n))
                    continue;

                if (b.m_Item.CheckCombine(n.m_Item.m_Type))
                    return true;

                // The pair is exchanged on m_Item alone, without SetItem or movement, and restored
                // right after the test.
                Item item = b.m_Item;
                b.m_Item = n.m_Item;
                n.m_Item = item;
                bool match = HasMatchAt(b) || HasMatchAt(n);
                n.m_Item = b.m_Item;
                b.m_Item = item;
                if (match)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deals the movable pieces to new cells until there is no match and a swap exists; failing
    /// that, recolours the normal pieces. The pieces move to their new cells with Co_MoveAll.
    /// </summary>
    private void Shuffle()
    {
        // Caged, spiral and bursting pieces keep their cells; only swappable pieces are dealt.
        List<Board> cells = m_Boards.Cast<Board>().Where(CanSwap).ToList();
        List<Item> items = cells.Select(c => c.m_Item).ToList();
        // Up to 100 Fisher-Yates deals are tried; the first with no ready run and at least one
        // move is kept.
        for (int t = 0; t < 100; t++)
        {
            for (int i = items.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                Item item = items[i];
                items[i] = items[j];
                items[j] = item;
            }
            for (int i = 0; i < cells.Count; i++)
                cells[i].SetItem(items[i]);

            if (FindRuns().Count == 0 && HasPossibleMove())
                return;
        }

        List<Board> normals = cells.Where(c => c.m_Item.m_Type == ItemType.Normal).ToList();
        // After 100 failed deals every normal piece is first set to None, so each new colour is
        // chosen against only the pieces already recoloured.
        normals.ForEach(c => c.m_Item.SetColor(ColorType.None));
        normals.ForEach(c => c.m_Item.SetColor(NoMatchColor(c)));
    }

    private IEnumerator Co_GameClear()
    {
        m_StepType = StepType.Clear;
        yield return new WaitForSeconds(0.5f);
        // Bonus time runs before stars are counted, so its points count toward them.
        yield return Co_BonusTime();

        // A clear earns at least one star: 3 at scoreStar3 or more, 2 at scoreStar2 or more, and 1
        // below that.
        m_Star = m_Score >= m_CSD.scoreStar3 ? 3 : m_Score >= m_CSD.scoreStar2 ? 2 : 1;
        GameManager gm = GameManager.Instance;
        GameData gd = gm.m_GameData;
        // Stage indices above 10000 raise NowMissionLevel and end in the mission reward popup,
        // with no stage record or achievements.
        if (m_StageIndex > 10000)
        {
            gd.NowMissionLevel++;
            SecurityPlayerPrefs.SetInt("nowmissionlevel", gd.NowMissionLevel);
            SecurityPlayerPrefs.Save();
            Analytics_GameEnd(true);
            yield return new WaitForSeconds(0.5f);
            PopupPush(PopupType.PopupMissionReward);
            yield break;
        }

        gd.SSD_TotalClearCnt_Plus(m_StageIndex);
        SSD sd = gd.SSD_GetData(m_StageIndex);
        // Only stars above the old best are added to MyStar: a best of 1 and a new result of 3
        // adds 2, and a lower result adds 0.
        int newStar = Mathf.Max(0, m_Star - sd.BestStartCnt);
        sd.BestScore = Mathf.Max(sd.BestScore, m_Score);
        sd.BestStartCnt = Mathf.Max(sd.BestStartCnt, m_Star);
        sd.FailCount = 0;
        gd.SSD_Save(m_StageIndex, sd);
        gd.SetBestStarCount(m_StageIndex, sd.BestStartCnt);
        gd.MyStar += newStar;
        SecurityPlayerPrefs.SetInt("MyStar", gd.MyStar);

        gm.GPGS_AchivenmentCompare(AchievementType.Stage, m_StageIndex);
        gm.GPGS_AchivenmentCompare(AchievementType.Star, gd.MyStar);
        gm.GPGS_AchivenmentCompare(AchievementType.Combo, m_MaxCombo);
        gm.GPGS_AchivenmentCompare(AchievementType.Score, m_Score);
        // The leaderboard is sent a score only when it beats MyBestScore.
        if (m_Score > gd.MyBestScore)
            gm.GPGS_LeaderBoardUpdate(0, m_Score);

        // When the index is one past TotalnowStage, newstageclear is set and the stars go to
        // StageItemManager as rewardstar.
        if (m_StageIndex == StageItemManager.Instance.TotalnowStage + 1)
        {
            gm.newstageclear = true;
            StageItemManager.Instance.rewardstar = m_Star;
        }
        // One save after all the writes above.
        SecurityPlayerPrefs.Save();
        Analytics_GameEnd(true);
        yield return new WaitForSeconds(0.5f);
        PopupPush(PopupType.PopupGameClear);
    }

    /// <summary>
    /// Each move left turns a random normal piece into a line piece that bursts; when no normal
    /// piece is left the board falls and refills first.
    /// </summary>
    private IEnumerator Co_BonusTime()
    {
        if (m_CSD.limit_Move <= 0)
            yield break;

        m_UIMgr.BonusTime();
        yield return new WaitForSeconds(1f);
        while (m_CSD.limit_Move > 0)
        {
            List<Board> normals = BonusNormals();
            // With no normal piece left, a bonus resolve drops and refills before the search runs
            // again; if there is still none, bonus time ends.
            if (normals.Count == 0)
            {
                yield return Co_Resolve(null, null, true);
                normals = BonusNormals();
            }
            if (normals.Count == 0)
                break;

            m_CSD.limit_Move--;
            m_UIMgr.MoveLimitSetting(m_CSD.limit_Move);
            Board bd = normals[Random.Range(0, normals.Count)];
            // Either line direction, with even odds, keeping the piece's colour.
            bd.GenItem(Random.value < 0.5f ? ItemType.Line_X : ItemType.Line_Y, bd.m_Item.m_Color);
            yield return m_UIMgr.Co_BonusTimeEffect(bd, false);
            bd.Brust();
            yield return new WaitForSeconds(0.05f);
        }

        ComboCnt = 0;
        // A last bonus resolve settles what the line bursts started, with combos counted from 0.
        yield return Co_Resolve(null, null, true);
    }

    private List<Board> BonusNormals()
    {
        return m_Boards.Cast<Board>().Where(c => c.m_Cage == null && c.m_Item != null && !c.m_Item.m_IsBrust && c.m_Item.m_Type == ItemType.Normal).ToList();
    }

    private IEnumerator Co_GameFail()
    {
        m_StepType = StepType.Fail;
        StageFailCount(true);
        Analytics_GameEnd(false);
        yield return new WaitForSeconds(0.5f);
        PopupPush(PopupType.PopupGameFail);
    }

    private void PopupPush(PopupType type)
    {
        // The popup is chosen through popup_index before Popup_Push is called.
        Popup_Manager.INSTANCE.popup_index = (int)type;
        Popup_Manager.INSTANCE.Popup_Push();
    }
}
