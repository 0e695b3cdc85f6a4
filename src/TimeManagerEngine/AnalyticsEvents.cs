/*
 * Holds analytics event name prefixes; SendEvent only writes the given name to the Unity debug
 * log, after a fixed prefix.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public static class AnalyticsEvents
	{
		public const string m_PlayingOnLevel = "Playing on level ";
		public const string m_LevelStars = "Stars on level ";
		public const string m_RestartLevel = "Restart of level ";

		public static void SendEvent(string eventName)
		{
			Debug.Log("Analytics event: " + eventName);
		}
	}
}
