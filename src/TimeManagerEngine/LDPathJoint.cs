namespace TimeManagerEngine
{
	// Two path points (by id) that a unit can walk between, both ways.
	public class LDPathJoint
	{
		public int from;
		public int to;
	}
}
