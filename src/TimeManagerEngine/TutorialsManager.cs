using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Runs the current level's tutorial while the player has tutorials enabled.
	/// </summary>
	public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
	{
		/// <summary>
		/// The tutorial of each level, level 1 first; null for a level without one.
		/// </summary>
		public List<TutorialImplementation> implementations = new List<TutorialImplementation>();

		/// <summary>
		/// Where the running tutorial goes.
		/// </summary>
		public Transform container;

		TutorialImplementation current;

		void Start()
		{
			Player.I.event_tutorial_enabled_changed += UpdateTutorial;
			UpdateTutorial();
		}

		public override void DoDestroy()
		{
			Player.I.event_tutorial_enabled_changed -= UpdateTutorial;
		}

		public bool HasImplementationForLevel(int level)
		{
			return level >= 1 && level <= implementations.Count && implementations[level - 1] != null;
		}

		void UpdateTutorial()
		{
			if (Player.I.TutorialEnabled && current == null && HasImplementationForLevel(Player.I.CurrentLevel))
			{
				current = Instantiate(implementations[Player.I.CurrentLevel - 1], container);
			}
			else if (!Player.I.TutorialEnabled && current != null)
			{
				Destroy(current.gameObject);
				current = null;
				GameGUIManager.I.UIBlockerSetActive(false);
			}
		}
	}
}
