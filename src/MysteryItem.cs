/*
 * Keeps the static m_Count of enabled mystery pieces through OnEnable and OnDisable. Its burst
 * plays the no-piece effect and optional sound before calling Complete. A combined burst only
 * calls Complete, and whether a combine is allowed is left to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MysteryItem : Item
{
	public static int	m_Count = 0;

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );
	}

	public IEnumerator CoroutineBrust( Action Complete)
	{
		if (m_BrustEffect)
			EffectManager.Instance.BrustEffet_NotPiece(m_Board.transform.position, m_Color);

		if (m_BrustSound)
			SoundManager.Instance.PlayEffect("combo1");

		// Complete runs before the coroutine's first yield, so it happens in the same frame as
		// StartCoroutine.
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
		Complete();
		yield return null;
	}

	public override bool CheckCombine( ItemType combinetype )
	{
		return base.CheckCombine( combinetype );
	}

	void OnEnable()
	{
		m_Count++;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		m_Count--;
	}

}
