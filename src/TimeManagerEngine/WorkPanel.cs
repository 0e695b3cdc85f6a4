using System;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The panel over an object while units work on it: the seconds left.
	/// </summary>
	public class WorkPanel : MonoBehaviour
	{
		/// <summary>
		/// Called once when the time left comes to zero.
		/// </summary>
		public Action TimerCallEvent;

		public tk2dTextMesh textTimer;

		public void UpdateTimer(TimeSpan timeLeft)
		{
			textTimer.text = Mathf.CeilToInt(Mathf.Max(0f, (float)timeLeft.TotalSeconds)).ToString();
			textTimer.Commit();
			if (timeLeft <= TimeSpan.Zero && TimerCallEvent != null)
			{
				Action call = TimerCallEvent;
				TimerCallEvent = null;
				call();
			}
		}
	}
}
