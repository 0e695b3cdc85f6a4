namespace TimeManagerEngine
{
	public class Troll : BaseMapObject
	{
		public void PlayDeathAnim()
		{
		}
	}
}
