/*
 * A map object that also carries a level number.
 */
namespace TimeManagerEngine
{
	public class BaseBuilding : BaseMapObject
	{
		public int level;
	}
}
