/*
 * Makes a countdown bomb whose count lives in the base m_Value and is shown in m_TextMesh. While
 * enabled, each bomb subscribes to MatchManager.SwitchingApply and loses one from its count per
 * event. At five or below, every change after the first pulses the bomb and plays a tick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class TimeBombItem : Item
{
	public static int	m_Count = 0;
	public TextMeshPro	m_TextMesh;
	private bool		firstset = true;

	public int	m_TimeBombCnt
	{
		get
		{
			return	m_Value;
		}
		set
		{
			m_Value = value;

			m_TextMesh.text = m_Value.ToString();

			// firstset keeps the assignment from Init quiet, so a bomb starting at 4 shows 4
			// without pulsing. The pulse scales to 1.5 and back over two 0.3 s yoyo loops.
			if ( m_Value <= 5 && !firstset )
			{
				transform.DOScale( 1.5f, 0.3f ).SetLoops( 2, LoopType.Yoyo );
				SoundManager.Instance.PlayEffect("timebomb_ticking");
			}
			if ( firstset )
				firstset = false;
		}
	}

	public override void Init( Board board, ItemType type, ColorType color, int val = 0, bool copy = false)
	{
		base.Init( board, type, color, val, false);

		firstset = true;

		// A copy keeps the passed count, while a new bomb takes the stage's starting count.
		if (!copy)
			m_TimeBombCnt = m_MatchMgr.m_CSD.TimeBomb_FirstCount;
		else
			m_TimeBombCnt = val;
	}

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		StartCoroutine( CoroutineBrust( Complete ) );
	}

	public IEnumerator CoroutineBrust( Action Complete )
	{
		EffectManager.Instance.TimeBombEffect(m_Board.transform.position, m_Color);
		SoundManager.Instance.PlayEffect("timebomb_destroy");

		Complete();

		yield return null;
	}

	void OnEnable()
	{
		m_Count++;
		MatchManager.SwitchingApply += SwitchingApply;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		m_Count--;
		MatchManager.SwitchingApply -= SwitchingApply;
	}

	public void SwitchingApply()
	{
		m_TimeBombCnt--;
	}

	public override void MissionApply()
	{
		MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderS, MissionKind.TimeBomb, 1);
	}
}
