using UnityEngine;

/// <summary>
/// A bottle cage over a cell: its piece is held until a key of the cage's colour bursts.
/// </summary>
public class BottleCagePanel : MonoBehaviour
{
    [HideInInspector] public Board m_Board;
    [HideInInspector] public ColorType m_Color;

    public void Init(Board board, ColorType color)
    {
        m_Board = board;
        m_Color = color;
        board.m_Cage = this;
        Board.m_ListBottlePanel.Add(this);
        transform.localPosition = board.transform.localPosition + new Vector3(0, 0, -0.5f);
    }

    /// <summary>
    /// Opens the cage when the key has its colour, freeing the cell.
    /// </summary>
    public void BottleBrust(KeyItem key)
    {
        if (key.m_Color != m_Color)
            return;

        m_Board.m_Cage = null;
        Board.m_ListBottlePanel.Remove(this);
        EffectManager.Instance.BrustEffect(transform.position, m_Color);
        Destroy(gameObject);
    }
}
