/*
 * Counts live key pieces in the static m_Count through OnEnable and OnDisable. On a burst it plays
 * the optional effect and sound, notifies every bottle panel and calls Complete within the same
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class KeyItem : Item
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
			EffectManager.Instance.BrustEffect(m_Board.transform.position, m_Color);

		if (m_BrustSound)
			SoundManager.Instance.PlayEffect("combo1");

		BottleBrust();
		Complete();

		yield return null;
	}

	public void BottleBrust()
	{
		List<BottleCagePanel> list = Board.m_ListBottlePanel;
		// Walking from the end means a panel that removes itself during its call does not shift
		// the panels still to be visited.
		for ( int i = list.Count-1; i >= 0; i-- )
			list[i].BottleBrust( this );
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
