using DDay;

namespace TimeManagerEngine
{
	public class Troll : BaseMapObject
	{
		/// <summary>
		/// Struck by the wizard's cast.
		/// </summary>
		public void PlayDeathAnim()
		{
			GetComponent<AtlasPicker>().PlayAnimation("obst_troll_death", true);
		}
	}
}
