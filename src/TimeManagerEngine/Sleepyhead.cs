using DDay;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Sleepyhead : BaseMapObject
	{
		public Renderer renderer_pathBlocker;

		/// <summary>
		/// Struck by the wizard's cast: it dies and no longer blocks the way.
		/// </summary>
		public void PlayDeathAnim()
		{
			renderer_pathBlocker.enabled = false;
			GetComponent<AtlasPicker>().PlayAnimation("obst_slepyhead_death", true);
		}
	}
}
