/*
 * Spiral pieces count themselves in m_Count while enabled. A burst plays their effect and sound
 * and calls Complete at once without a coroutine, and each one counts one Spiral OrderN mission.
 */
using System;
using UnityEngine;

	public class SpiralItem : Item
	{
	public static int	m_Count = 0;

	public override void Brust( Action Complete, ItemType type = ItemType.None)
	{
		base.Brust( Complete );

		EffectManager.Instance.SpiralEffect(m_Board.transform.position);
		SoundManager.Instance.PlayEffect("spiral_destroy");

		Complete();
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

	public override void MissionApply()
	{
		MissionManager.Instance.MissionApply( this.gameObject, MissionType.OrderN, MissionKind.Spiral, 1);
	}

}
