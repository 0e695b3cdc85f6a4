namespace TimeManagerEngine
{
	// Level files list environment objects; nothing in the game reads them yet.
	public class LDEnvObject
	{
	}
}
