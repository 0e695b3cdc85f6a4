using UnityEngine;

namespace TimeManagerEngine
{
	public class TutorialImplementation : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		public void LaunchEvent()
		{
		}

		protected void ObjButton_Clicked(tk2dUIItem item)
		{
		}

		protected void Next()
		{
		}

		protected void HideCurrent()
		{
		}

		protected void Finish()
		{
		}
	}
}
