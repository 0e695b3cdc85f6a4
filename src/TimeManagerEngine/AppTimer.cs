/*
 * Per-frame time steps: game time is scaled by gameTimeScale and GUI time is not; setting a new
 * scale raises an event.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
	{
		public event System.Action<float> event_GameTimeScaleChanged;

		float timeScale = 1f;

		public float gameTimeScale
		{
			get { return timeScale; }
			set
			{
				if (timeScale == value)
					return;
				timeScale = value;
				if (event_GameTimeScaleChanged != null)
					event_GameTimeScaleChanged(value);
			}
		}

		public float gameDTime
		{
			// E.g. at scale 2, a 0.016 s frame counts as 0.032 game seconds.
			get { return Time.deltaTime * timeScale; }
		}

		public float guiDTime
		{
			get { return Time.deltaTime; }
		}
	}
}
