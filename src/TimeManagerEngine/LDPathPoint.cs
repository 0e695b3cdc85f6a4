/*
 * A path point's id and position as loaded from level data.
 */
namespace TimeManagerEngine
{
	public class LDPathPoint
	{
		public int id;
		public float x;
		public float y;
		public float z;
	}
}
