/*
 * Pairs a sound id with its clip and playback volume, full by default.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	[System.Serializable]
	public class AudioClipEntity
	{
		public AudioClipId Id;
		public AudioClip TargetAudioClip;
		public float Volume = 1f;
	}
}
