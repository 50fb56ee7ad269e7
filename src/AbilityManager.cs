using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// What special pieces, swapped pairs and cash items do to the board: each reached piece bursts
/// (and fires its own ability); m_Working counts the bursts and abilities still running.
/// </summary>
public class AbilityManager : MonoBehaviour
{
    public static AbilityManager Instance;

    /// <summary>
    /// Bursts and abilities not finished yet; the board falls only when it is 0.
    /// </summary>
    [HideInInspector] public int m_Working;

    private Board m_CombineBoard;
    private ColorType m_CombineColor;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        StopAllCoroutines();
        m_Working = 0;
    }

    /// <summary>
    /// Remembers a swapped pair: the main piece's cell and the partner's colour.
    /// </summary>
    public void CombineSet(Board board, Item partner)
    {
        m_CombineBoard = board;
        m_CombineColor = partner.m_Color;
    }

    public void Ability_LineX(Board board, ColorType color)
    {
        Work(Lines(board, 0, true, false), ItemType.Line_X, null);
    }

    public void Ability_LineY(Board board, ColorType color)
    {
        Work(Lines(board, 0, false, true), ItemType.Line_Y, null);
    }

    public void Ability_Cross(Board board, ColorType color)
    {
        Work(Lines(board, 0, true, true), ItemType.Line_C, null);
    }

    /// <summary>
    /// Two line pieces: the row and the column of the swap.
    /// </summary>
    public void Ability_LineLine()
    {
        Ability_Cross(m_CombineBoard, m_CombineColor);
    }

    /// <summary>
    /// A cross and a line piece: three rows and three columns around the swap.
    /// </summary>
    public void Ability_CrossLine()
    {
        Work(Lines(m_CombineBoard, 1, true, true), ItemType.Line_C, null);
    }

    public void Ability_LineXButterfly()
    {
        Ability_LineX(RandomBoard(), m_CombineColor);
    }

    public void Ability_LineYButterfly()
    {
        Ability_LineY(RandomBoard(), m_CombineColor);
    }

    public void Ability_CrossButterfly()
    {
        Ability_Cross(RandomBoard(), m_CombineColor);
    }

    /// <summary>
    /// Every piece of one colour found on the board.
    /// </summary>
    public void Ability_Rainbow(Board board, Action Complete)
    {
        if (board.m_Item is RainbowItem rainbow)
            rainbow.SetThunder();

        List<ColorType> colors = Find(b => b.m_Item != null && !b.m_Item.m_IsBrust && b.m_Item.m_Color != ColorType.None).Select(b => b.m_Item.m_Color).Distinct().ToList();
        Work(OfColor(colors.Count > 0 ? colors[Random.Range(0, colors.Count)] : ColorType.None), ItemType.Rainbow, Complete);
    }

    public void Ability_RainbowNormal(Board board, Action Complete)
    {
        Work(OfColor(m_CombineColor), ItemType.Rainbow, Complete);
    }

    /// <summary>
    /// Each piece of the partner's colour becomes a line piece and bursts.
    /// </summary>
    public void Ability_RainbowLine(Board board)
    {
        Change(OfColor(m_CombineColor), () => Random.value < 0.5f ? ItemType.Line_X : ItemType.Line_Y);
    }

    public void Ability_RainbowCross(Board board)
    {
        Change(OfColor(m_CombineColor), () => ItemType.Line_C);
    }

    /// <summary>
    /// Each piece of the partner's colour bursts with the cells around it.
    /// </summary>
    public void Ability_RainbowBomb(Board board)
    {
        foreach (Board b in OfColor(m_CombineColor))
            Work(Around(b, 1), ItemType.Bomb, null);
    }

    /// <summary>
    /// Each piece of the partner's colour bursts and sends a butterfly to one more piece.
    /// </summary>
    public void Ability_RainbowButterfly(Board board)
    {
        foreach (Board b in OfColor(m_CombineColor))
            Work(new List<Board> { b, RandomBoard() }, ItemType.Butterfly, null);
    }

    public void Ability_RainbowRainbow(Board board, Action Complete)
    {
        Work(Find(b => true), ItemType.Rainbow, Complete);
    }

    /// <summary>
    /// The cells within radius of board burst; done runs when they have, then the board falls.
    /// </summary>
    public void Ability_JellyMon(Board board, int radius, Action done)
    {
        MatchManager.Instance.m_StepType = StepType.Brust;
        Work(Around(board, radius), ItemType.JellyMon, () =>
        {
            done();
            MatchManager.Instance.BoardRefresh();
        });
    }

    public IEnumerator Hammer(Board board, Action done)
    {
        yield return Co_Cash(new List<Board> { board }, ItemType.None, done);
    }

    public IEnumerator CrossBomb(Board board, Action done)
    {
        yield return Co_Cash(Lines(board, 0, true, true), ItemType.Line_C, done);
    }

    public IEnumerator ColorThunder(Board board, Action done)
    {
        yield return Co_Cash(OfColor(board.m_Item.m_Color), ItemType.Rainbow, done);
    }

    private IEnumerator Co_Cash(List<Board> targets, ItemType type, Action done)
    {
        MatchManager.Instance.m_StepType = StepType.Brust;
        foreach (Board b in targets)
            b.Brust(type);

        yield return new WaitUntil(() => m_Working == 0);
        done();
        MatchManager.Instance.BoardRefresh();
    }

    private void Change(List<Board> targets, Func<ItemType> type)
    {
        foreach (Board b in targets)
        {
            if (b.m_Item.m_Type == ItemType.Normal)
                b.GenItem(type(), b.m_Item.m_Color);
        }
        Work(targets, ItemType.Rainbow, null);
    }

    /// <summary>
    /// Bursts the targets a moment later, then calls done.
    /// </summary>
    private void Work(List<Board> targets, ItemType type, Action done)
    {
        m_Working++;
        StartCoroutine(Co_Work(targets, type, done));
    }

    private IEnumerator Co_Work(List<Board> targets, ItemType type, Action done)
    {
        yield return new WaitForSeconds(0.1f);
        foreach (Board b in targets)
            b.Brust(type);

        m_Working--;
        if (done != null)
            done();
    }

    private List<Board> Find(Func<Board, bool> where)
    {
        List<Board> list = new List<Board>();
        for (int y = 0; y < MatchDefine.MaxY; y++)
        {
            for (int x = 0; x < MatchDefine.MaxX; x++)
            {
                Board b = MatchManager.Instance.GetBoard(x, y);
                if (where(b))
                    list.Add(b);
            }
        }
        return list;
    }

    /// <summary>
    /// The rows (row) and columns (col) within r of the cell.
    /// </summary>
    private List<Board> Lines(Board c, int r, bool row, bool col)
    {
        return Find(b => (row && Mathf.Abs(b.Y - c.Y) <= r) || (col && Mathf.Abs(b.X - c.X) <= r));
    }

    private List<Board> Around(Board c, int r)
    {
        return Find(b => Mathf.Abs(b.X - c.X) <= r && Mathf.Abs(b.Y - c.Y) <= r);
    }

    private List<Board> OfColor(ColorType color)
    {
        return Find(b => color != ColorType.None && b.m_Cage == null && b.m_Item != null && !b.m_Item.m_IsBrust && b.m_Item.m_Color == color);
    }

    private Board RandomBoard()
    {
        List<Board> list = Find(b => b.m_Item != null && !b.m_Item.m_IsBrust);
        return list[Random.Range(0, list.Count)];
    }
}
