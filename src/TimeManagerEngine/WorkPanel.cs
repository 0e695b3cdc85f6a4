using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class WorkPanel : MonoBehaviour
	{
		public Action TimerCallEvent;

		public void UpdateTimer(TimeSpan timeLeft)
		{
		}
	}
}
