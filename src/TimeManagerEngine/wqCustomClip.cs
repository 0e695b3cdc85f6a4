using UnityEngine;

namespace TimeManagerEngine
{
	// Key frames of alpha and scale over time, interpolated linearly between the keys.
	[System.Serializable]
	public class wqCustomClip
	{
		public float[] keyTimes = { 0f, 2f };
		public float[] alphaKeys = { 0.8f, 1f };
		public Vector3[] scaleKeys = { Vector3.one, new Vector3(1.05f, 1.05f, 1f) };

		public float MaxAnimTime
		{
			get { return keyTimes[keyTimes.Length - 1]; }
		}

		public bool IsAnimFinished(float time)
		{
			return time >= MaxAnimTime;
		}

		public float GetAlphaValue(float time)
		{
			float k;
			int i = FindKey(time, out k);
			return alphaKeys[i] + (alphaKeys[i + 1] - alphaKeys[i]) * k;
		}

		public Vector3 GetScale(float time)
		{
			float k;
			int i = FindKey(time, out k);
			return scaleKeys[i] + (scaleKeys[i + 1] - scaleKeys[i]) * k;
		}

		// Index of the key that starts the segment holding time, and the position inside it (0..1).
		int FindKey(float time, out float k)
		{
			int i = 0;
			while (i < keyTimes.Length - 2 && time >= keyTimes[i + 1])
				i++;
			k = Mathf.Clamp01((time - keyTimes[i]) / (keyTimes[i + 1] - keyTimes[i]));
			return i;
		}
	}
}
