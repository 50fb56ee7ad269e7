/*
 * Handles the plain coloured piece. It scores its burst, optionally with the combo multiplier, and
 * plays a piece effect and sound before calling Complete. It also counts one colour mission per
 * destroyed piece. Combining adds nothing of its own, and CheckCombine defers to the base class.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class NormalItem : Item
{

	/// <summary>
	/// A combo multiplies the base score by the current combo count; ComboCnt 3 with DestoryScore
	/// 50 gives 150. With m_BrustScore off the piece scores 0.
	/// </summary>
	public override int GetDestoryScore( bool combo )
	{
		if (m_BrustScore)
		{
			if (combo)
				return m_MatchMgr.ComboCnt*DestoryScore;

			return DestoryScore;
		}

		return 0;
	}

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete, type ) );
	}

	public IEnumerator CoroutineBrust( Action Complete, ItemType type = ItemType.None)
	{
		if (m_BrustEffect)
		{
			// A burst caused by another item type adds a line-bomb effect, coloured by the item
			// the cell holds at that moment.
			if ( type == ItemType.None )
				EffectManager.Instance.PieceEffect(m_Board.transform.position, m_Color);
			else
			{
				EffectManager.Instance.PieceEffect(m_Board.transform.position, m_Color);
				EffectManager.Instance.LineBombEffect(m_Board.transform.position, m_Board.m_Item.m_Color);
			}
		}

		if (m_BrustSound)
			SoundManager.Instance.PlayEffect("combo1");

		Complete();

		yield return null;
	}

	public override void CombineBrust( ItemType combinetype, Action Complete)
	{
		base.CombineBrust( combinetype, Complete );

		StartCoroutine( CoroutineCombineBrust( combinetype, Complete ) );
	}

	public IEnumerator CoroutineCombineBrust( ItemType combinetype, Action Complete)
	{
		// Combining has no effect of its own, so Complete is called straight away.
		Complete();
		yield return null;
	}

	public override bool CheckCombine( ItemType combinetype )
	{
		return base.CheckCombine( combinetype );
	}

	public override void MissionApply()
	{
		// Each of the six colours counts one OrderN mission of that colour; None and Rnd count
		// nothing.
		switch (m_Color)
		{
			case ColorType.None:
				break;
			case ColorType.ORANGE:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Orange, 1);
				break;
			case ColorType.RED:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Red, 1);
				break;
			case ColorType.YELLOW:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Yellow, 1);
				break;
			case ColorType.PURPLE:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Purple, 1);
				break;
			case ColorType.BLUE:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Blue, 1);
				break;
			case ColorType.GREEN:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Green, 1);
				break;
			case ColorType.Rnd:
				break;
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}

}
