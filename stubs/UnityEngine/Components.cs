// Stand-in for Unity's built-in components and assets that the game touches: Animation, Animator (the clips
// of its controller send their animation events), AudioSource/AudioClip/AudioListener, renderers, colliders,
// particles, sprites and textures (blank placeholders: nothing is drawn or heard; lengths and states are kept in time).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];

		public AnimationClip()
		{
		}

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		float startTime;

		/// <summary>
		/// Unlike Unity, this ignores the wrap mode, so even a looping clip stops counting as
		/// playing after one length.
		/// </summary>
		public bool isPlaying
		{
			get { return playing != null && Time.time - startTime < playing.length; }
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			var c = GetClip(animation);
			if (c == null)
				return false;
			playing = c;
			startTime = Time.time;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public AnimationClip GetClip(string name)
		{
			return clip != null && clip.name == name ? clip : clips.FirstOrDefault(c => c.name == name);
		}
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash;
		public float normalizedTime;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		int stateHash;
		float stateStart;
		// How far into the state its clip's events have been sent.
		float eventsTime;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name)
					hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		public void Play(string stateName)
		{
			Play(StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName), 0, 0f);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			stateHash = stateNameHash;
			stateStart = Time.time - normalizedTime;
			eventsTime = normalizedTime > 0f ? normalizedTime : -1f;
		}

		/// <summary>Sends the events of the state's clip whose time has come since the last frame to the animator's object.</summary>
		internal void SendEvents()
		{
			var clip = runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(c => StringToHash("Base Layer." + c.name) == stateHash);
			if (clip == null)
				return;
			// Here normalizedTime is seconds since Play times speed, while in Unity it is a
			// fraction of the clip's length; events therefore fire once and not again on every
			// loop.
			float now = GetCurrentAnimatorStateInfo(0).normalizedTime;
			float from = eventsTime;
			eventsTime = now;
			foreach (var e in clip.events)
				if (e.time > from && e.time <= now)
					gameObject.SendMessage(e.functionName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullPathHash = stateHash, normalizedTime = (Time.time - stateStart) * speed };
		}

		/// <summary>
		/// The value is only stored, whereas in Unity parameters drive the controller's
		/// transitions.
		/// </summary>
		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		float startTime = -1f;

		public bool isPlaying
		{
			get { return startTime >= 0f && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			startTime = Time.time;
		}

		public void Stop()
		{
			startTime = -1f;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class ParticleSystem : Component
	{
		public float startRotation;
		public bool isPlaying { get; private set; }

		public void Clear()
		{
		}

		/// <summary>
		/// Stays true until Stop, while in Unity a system that does not loop stops playing once its
		/// particles end.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads the width and height of PNG data; the pixels are not kept.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot is dropped, while Unity keeps it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
