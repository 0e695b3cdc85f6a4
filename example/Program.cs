using System;

namespace DayD.Example
{
	/// <summary>
	/// Plays Unity's part: loads the game's scenes and turns typed commands into clicks.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			Host.Start();
			string line;
			while (!UnityEngine.EngineHost.quitRequested && (line = Console.ReadLine()) != null)
				Host.Execute(line, Console.Out);
		}
	}
}
