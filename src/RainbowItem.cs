/*
 * Makes the rainbow special piece. Its plain burst and most of its combined bursts hand work to
 * AbilityManager, with the partner type choosing the ability. Whether the coroutine or the ability
 * calls Complete depends on the case. MissionApply counts the rainbow and, for line, cross, bomb
 * and rainbow partners, the combined kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RainbowItem : Item
{
	public Animator	ani_Rainbow;
	public ParticleManager pt_Rainbow;


	public override void Init( Board board, ItemType type, ColorType color,int val = 0, bool copy = false)
	{
		base.Init( board, type, color, val, copy);
		// Sprite 0 is the normal look; SetThunder switches to sprite 1.
		SetSprite( 0 );
	}

	public void SetThunder()
	{
		SetSprite( 1 );
	}

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );
	}

	public IEnumerator CoroutineBrust( Action Complete)
	{
		// Complete is handed to the ability, which decides when the burst is done.
		m_AbilityMgr.Ability_Rainbow( this.m_Board, Complete );

		yield return null;
	}

	public override void CombineBrust( ItemType combinetype, Action Complete)
	{
		base.CombineBrust( combinetype, Complete );

		StartCoroutine( CoroutineCombineBrust( combinetype, Complete ) );
	}

	public IEnumerator CoroutineCombineBrust( ItemType combinetype, Action Complete)
	{
		// Special partners run their combined ability, wait one frame, then call Complete here.
		switch ( combinetype )
		{
			case ItemType.Butterfly:
				{
					m_AbilityMgr.Ability_RainbowButterfly( this.m_Board );
					yield return new WaitForSeconds(0f);
					Complete();
					yield break;
				}
			case ItemType.Line_X:
			case ItemType.Line_Y:
				{
					m_AbilityMgr.Ability_RainbowLine( this.m_Board );
					yield return new WaitForSeconds(0f);
					Complete();
					yield break;
				}
			case ItemType.Line_C:
				{
					m_AbilityMgr.Ability_RainbowCross( this.m_Board );
					yield return new WaitForSeconds(0f);
					Complete();
					yield break;
				}
			case ItemType.Bomb:
				{
					m_AbilityMgr.Ability_RainbowBomb( this.m_Board );
					yield return new WaitForSeconds(0f);
					Complete();
					yield break;
				}
			case ItemType.Rainbow:
				{
					// For two rainbows the ability calls Complete itself, so the coroutine ends
					// without waiting.
					m_AbilityMgr.Ability_RainbowRainbow( this.m_Board, ()=> { Complete(); } );
					yield break;
				}
			case ItemType.Normal:
			case ItemType.Mystery:
			case ItemType.Chameleon:
			case ItemType.JellyMon:
			case ItemType.JellyBear:
			case ItemType.TimeBomb:
			case ItemType.Key:
				{
					// The ability receives Complete, and the coroutine waits one second and exits
					// without calling it again.
					m_AbilityMgr.Ability_RainbowNormal( this.m_Board, Complete );
					yield return new WaitForSeconds(1f);
				}
				yield break;
		}

		// Only partner types missing from the switch reach this direct Complete.
		Complete();
	}

	public override bool CheckCombine( ItemType combinetype )
	{
		base.CheckCombine( combinetype );

		bool check = true;

		// Accepts Normal, the special pieces, Mystery, Chameleon, JellyMon, JellyBear, TimeBomb
		// and Key; any other type returns false.
		switch (combinetype)
		{
			case ItemType.Normal:
				break;
			case ItemType.Butterfly:
				break;
			case ItemType.Line_X:
				break;
			case ItemType.Line_Y:
				break;
			case ItemType.Line_C:
				break;
			case ItemType.Bomb:
				break;
			case ItemType.Rainbow:
				break;

			case ItemType.Mystery:
			case ItemType.Chameleon:

			case ItemType.JellyMon:
			case ItemType.JellyBear:
			case ItemType.TimeBomb:
			case ItemType.Key:
				break;
			default:
				check = false;
				break;
		}

		return check;
	}

	public override void MissionApply()
	{
		MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Rainbow, 1);

		// Each burst counts Rainbow. Line, cross, bomb and rainbow partners add their combined
		// kind, while a butterfly partner adds none.
		switch (m_Conbinetype)
		{
			case ItemType.Line_X:
			case ItemType.Line_Y:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Rainbow_Line, 1);
				break;
			case ItemType.Line_C:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Rainbow_Cross, 1);
				break;
			case ItemType.Bomb:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Rainbow_Bomb, 1);
				break;
			case ItemType.Rainbow:
				MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.Rainbow_Rainbow, 1);
				break;
		}
	}
}
