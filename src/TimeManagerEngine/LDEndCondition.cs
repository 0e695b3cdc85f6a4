namespace TimeManagerEngine
{
	// Seconds within which the level's tasks must be done to earn 3, 2 or 1 stars.
	public class LDEndCondition
	{
		public int time_3stars;
		public int time_2stars;
		public int time_1stars;

		public void Clear()
		{
			time_3stars = 0;
			time_2stars = 0;
			time_1stars = 0;
		}
	}
}
