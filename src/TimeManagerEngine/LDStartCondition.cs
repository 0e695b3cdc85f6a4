/*
 * Starting values of a level: amounts such as food, wood, stone and gem, the top level each kind
 * of building may reach, and the boosts allowed. Clear zeros every number and empties the boost
 * list so the object can be reused.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class LDStartCondition
	{
		public int snow;

		public int food;
		public int wood;
		public int stone;
		public int gem;

		// The highest level (0..3) each kind of building may reach on the level.
		public int house01;
		public int mill01;
		public int sawmill01;
		public int quarry01;
		public int mine01;
		public int barracks01;
		public int magichouse01;
		public int humoristhouse01;

		public List<BoostsManager.BoostType> availableBoosts = new List<BoostsManager.BoostType>();

		public void Clear()
		{
			snow = 0;
			food = 0;
			wood = 0;
			stone = 0;
			gem = 0;
			house01 = 0;
			mill01 = 0;
			sawmill01 = 0;
			quarry01 = 0;
			mine01 = 0;
			barracks01 = 0;
			magichouse01 = 0;
			humoristhouse01 = 0;
			availableBoosts.Clear();
		}
	}
}
