using UnityEngine;

namespace TimeManagerEngine
{
	public class AchievementDescription : wqLocalSingletonBehaviour<AchievementDescription>
	{
		public GameObject panel;
	}
}
