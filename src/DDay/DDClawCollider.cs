/*
 * Passes 2D trigger hits to the assigned claw: a collider with a Worker on it or a parent is
 * attacked, and any other collider is ignored.
 */
using UnityEngine;

namespace DDay
{
	public class DDClawCollider : MonoBehaviour 
	{
		public DDClaw m_TargetUnit;

		void OnTriggerEnter2D(Collider2D other)
		{
			TimeManagerEngine.Worker worker = other.gameObject.GetComponentInParent<TimeManagerEngine.Worker>();
			if (worker == null)
				return;
			m_TargetUnit.Attack (worker);
		}

	}
}
