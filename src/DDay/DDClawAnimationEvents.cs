/*
 * Relays an animation event to StopAttack on the assigned DDClaw.
 */
using UnityEngine;

namespace DDay
{
	public class DDClawAnimationEvents : MonoBehaviour
	{
		public DDClaw m_TargetUnit;
		
		public void StopAttack ()
		{
			m_TargetUnit.StopAttack ();
		}
	}
}
