namespace TimeManagerEngine
{
	// Level files list grid cells; nothing in the game reads them yet.
	public class LDGridCell
	{
	}
}
