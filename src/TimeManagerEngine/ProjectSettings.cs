/*
 * Project-wide switches for trophies, cheats and showing the localized game name.
 */
namespace TimeManagerEngine
{
	public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
	{
		public bool isTrophiesEnabled = true;
		public bool isCheatEnabled = false;
		public bool showLocalizedGameName = true;
	}
}
