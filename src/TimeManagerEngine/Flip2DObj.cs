using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Turns a 2D object (an animal on the way) to one side or the other by mirroring it horizontally.
	/// </summary>
	public class Flip2DObj : MonoBehaviour
	{
		/// <summary>
		/// Turns the object mirrored, towards a unit that works on it from the right.
		/// </summary>
		public void FlipObject()
		{
			FlipObject(1);
		}

		/// <summary>
		/// 1 turns the object mirrored, any other direction as drawn.
		/// </summary>
		public void FlipObject(int direction)
		{
			Vector3 scale = transform.localScale;
			scale.x = direction == 1 ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
			transform.localScale = scale;
		}
	}
}
