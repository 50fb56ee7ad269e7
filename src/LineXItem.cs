/*
 * Makes the Line_X special piece, whose plain burst runs the LineX ability on its own cell and
 * colour. A combined burst with a Butterfly, Line_X or Line_Y partner runs the matching combined
 * ability before Complete. CheckCombine accepts only those three partners, so a Line_C partner is
 * refused.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LineXItem : Item
{
	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );
	}

	public IEnumerator CoroutineBrust( Action Complete)
	{
		m_AbilityMgr.Ability_LineX( this.m_Board, this.m_Color );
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
		switch ( combinetype )
		{
			case ItemType.Butterfly:
				{
					m_AbilityMgr.Ability_LineXButterfly();
				}
				break;
			case ItemType.Line_X:
				{
					// After the line-line ability the coroutine waits one frame before Complete;
					// the butterfly case does not wait.
					m_AbilityMgr.Ability_LineLine();
					yield return new WaitForSeconds(0f);
				}
				break;
			case ItemType.Line_Y:
				{
					m_AbilityMgr.Ability_LineLine();
					yield return new WaitForSeconds(0f);
				}
				break;
		}


		Complete();
		yield return null;
	}

	public override bool CheckCombine( ItemType combinetype )
	{
		base.CheckCombine( combinetype );

		bool check = true;

		switch (combinetype)
		{
			case ItemType.Butterfly:
				break;
			case ItemType.Line_X:
				break;
			case ItemType.Line_Y:
				break;
			default:
				check = false;
				break;
		}

		return check;
	}

	public override void MissionApply()
	{
		MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Line, 1);

		// Every burst counts one Line, and a Line_X or Line_Y partner also counts Line_Line.
		switch (m_Conbinetype)
		{
			case ItemType.Line_Y:
			case ItemType.Line_X:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Line_Line, 1);
				break;
		}
	}
}
