using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A piece on a board cell: its colour and kind, the burst and combine hooks each kind overrides,
/// and the touch input (press, drag onto a neighbour, release).
/// </summary>
public class Item : MonoBehaviour
{
	/// <summary>
	/// Set when the current touch was dragged onto a neighbour, so its release is not a tap.
	/// </summary>
	public static bool SwitchingTouch;
	private static Item s_TouchItem;

	/// <summary>
	/// Sprites by colour, ORANGE first; a piece without colour uses entry 0.
	/// </summary>
	public List<Sprite> m_ListSprite = new List<Sprite>();
	public int DestoryScore = 20;
	public bool m_BrustScore = true;
	public bool m_BrustEffect = true;
	public bool m_BrustSound = true;

	[HideInInspector] public SpriteRenderer m_SpriteRender;
	[HideInInspector] public Board m_Board;
	[HideInInspector] public ColorType m_Color;
	[HideInInspector] public ItemType m_Type;
	[HideInInspector] public int m_Value;
	/// <summary>
	/// Kind of the partner this piece was combined with, None otherwise.
	/// </summary>
	[HideInInspector] public ItemType m_Conbinetype;
	/// <summary>
	/// Set once the piece starts to burst: it no longer matches, moves or bursts again.
	/// </summary>
	[HideInInspector] public bool m_IsBrust;

	protected MatchManager m_MatchMgr;
	protected UI_ThreeMatch m_UIMgr;
	protected AbilityManager m_AbilityMgr;

	public virtual void Awake()
	{
		m_MatchMgr = MatchManager.Instance;
		m_UIMgr = UI_ThreeMatch.Instance;
		m_AbilityMgr = AbilityManager.Instance;
		m_SpriteRender = GetComponent<SpriteRenderer>();
	}

	public virtual void Init( Board board, ItemType type, ColorType color, int val = 0, bool copy = false )
	{
		m_Board = board;
		m_Type = type;
		m_Value = val;
		m_Conbinetype = ItemType.None;
		m_IsBrust = false;
		transform.localPosition = board.transform.localPosition;
		transform.localScale = Vector3.one;
		SetColor( color );
	}

	/// <summary>
	/// The kinds start their own burst work after this and call Complete when it is over.
	/// </summary>
	public virtual void Brust( Action Complete, ItemType type = ItemType.None )
	{
		m_IsBrust = true;
	}

	public virtual void CombineBrust( ItemType combinetype, Action Complete )
	{
		m_IsBrust = true;
		m_Conbinetype = combinetype;
	}

	/// <summary>
	/// True when a swap with a piece of that kind runs CombineBrust instead of a match.
	/// </summary>
	public virtual bool CheckCombine( ItemType combinetype )
	{
		return false;
	}

	public virtual void MissionApply()
	{
	}

	public virtual int GetDestoryScore( bool combo )
	{
		return m_BrustScore ? DestoryScore : 0;
	}

	public virtual void SetSprite( int index )
	{
		m_SpriteRender.sprite = m_ListSprite[index];
	}

	/// <summary>
	/// Returns the piece to the pool.
	/// </summary>
	public virtual void Destroy()
	{
		ObjectPool.Instance.Restore( gameObject );
	}

	public void SetColor( ColorType color )
	{
		m_Color = color;
		SetSprite( color == ColorType.None ? 0 : (int)color - 1 );
	}

	/// <summary>
	/// One of the stage's colours.
	/// </summary>
	public ColorType GetColorRandom()
	{
		return (ColorType)Random.Range( 1, m_MatchMgr.m_CSD.colorCount + 1 );
	}

	protected virtual void OnDisable()
	{
		transform.DOKill();
		if (s_TouchItem == this)
			s_TouchItem = null;
	}

	public void OnMouseDown()
	{
		SwitchingTouch = false;
		s_TouchItem = null;
		if (m_MatchMgr.m_MatchState != MatchState.Playing || m_MatchMgr.m_StepType != StepType.Switching)
			return;

		s_TouchItem = this;
		EffectManager.Instance.TouchEffect( gameObject );
	}

	/// <summary>
	/// The touch moved onto this piece: a drag, which swaps the two pieces when swapping is on.
	/// </summary>
	public void OnMouseEnter()
	{
		Item from = s_TouchItem;
		if (from == null || from == this)
			return;

		SwitchingTouch = true;
		s_TouchItem = null;
		if (m_MatchMgr.m_TouchState == TouchState.Switching)
			m_MatchMgr.Switching( from.m_Board, m_Board );
	}

	/// <summary>
	/// A release without a drag is a tap: it uses the selected cash item or drops the full JellyMon here.
	/// </summary>
	public virtual void OnMouseUp()
	{
		s_TouchItem = null;
		if (SwitchingTouch || m_MatchMgr.m_MatchState != MatchState.Playing || m_MatchMgr.m_StepType != StepType.Switching)
			return;

		switch (m_MatchMgr.m_TouchState)
		{
			case TouchState.CashItemUse:
				m_UIMgr.CashItemUse( m_Board );
				break;
			case TouchState.JellyMonDrop:
				JellyMon.JellyMonDrop( m_Board );
				break;
		}
	}
}
