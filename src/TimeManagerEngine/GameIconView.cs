using UnityEngine;

namespace TimeManagerEngine
{
	public class GameIconView : MonoBehaviour
	{
		/// <summary>
		/// Shows the resource's icon, on a hidden panel too (panels set their icons before they show).
		/// </summary>
		public void SetIcon(ResourceType type)
		{
			GetComponentsInChildren<tk2dSprite>(true)[0].SetSprite(type.ToString().ToLower());
		}
	}
}
