using UnityEngine;

namespace TimeManagerEngine
{
	public class HighlightingObject : MonoBehaviour
	{
		public void Highlight()
		{
		}

		public bool ShouldBeHighlighted()
		{
			return false;
		}
	}
}
