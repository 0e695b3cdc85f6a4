using UnityEngine;

namespace TimeManagerEngine
{
	public class Flip2DObj : MonoBehaviour
	{
		public void FlipObject()
		{
		}

		public void FlipObject(int direction)
		{
		}
	}
}
