using DDay;

namespace TimeManagerEngine
{
	public class Fireman : Unit
	{
		public void OnClawReached(DDClaw claw)
		{
		}
	}
}
