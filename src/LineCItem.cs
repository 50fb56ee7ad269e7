/*
 * Makes the Line_C special piece. A plain burst runs the cross ability on the piece's own cell and
 * colour, then calls Complete in the same frame. A combined burst picks a cross ability from the
 * partner type, and only the line partners wait a frame before Complete.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LineCItem : Item
{
	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );
	}

	public IEnumerator CoroutineBrust( Action Complete)
	{

		m_AbilityMgr.Ability_Cross( this.m_Board, this.m_Color );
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
		// Partner types not listed fall through to Complete with no ability run.
		switch ( combinetype )
		{
			case ItemType.Butterfly:
				{
					m_AbilityMgr.Ability_CrossButterfly();
				}
				break;
			case ItemType.Line_X:
				{
					m_AbilityMgr.Ability_CrossLine();
					// WaitForSeconds(0f) still moves Complete to a later frame.
					yield return new WaitForSeconds(0f);
				}
				break;
			case ItemType.Line_Y:
				{
					m_AbilityMgr.Ability_CrossLine();
					yield return new WaitForSeconds(0f);
				}
				break;
			case ItemType.Line_C:
				{
					m_AbilityMgr.Ability_CrossLine();
					yield return new WaitForSeconds(0f);
				}
				break;

		}


		Complete();
		yield return null;
	}

	public override bool CheckCombine( ItemType combinetype )
	{
		// The base result is not used; only Butterfly and the three line types return true.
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
			case ItemType.Line_C:
				break;
			default:
				check = false;
				break;
		}

		return check;
	}

	public override void MissionApply()
	{
		MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Cross, 1);

		// Every burst counts one Cross. A Line_X or Line_Y partner adds Cross_Line, and a Line_C
		// partner adds Cross_Cross.
		switch (m_Conbinetype)
		{
			case ItemType.Line_Y:
			case ItemType.Line_X:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Cross_Line, 1);
				break;
			case ItemType.Line_C:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Cross_Cross, 1);
				break;
		}
	}
}
