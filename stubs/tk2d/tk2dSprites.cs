// Stand-in for the 2D Toolkit (tk2d) sprites: sprite collections, sprites, sprite animators and text
// meshes. Nothing is drawn; missing art is a blank placeholder, so a sprite may be set to any name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	/// <summary>0 when the name is absent, as tk2d answers.</summary>
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i].name == name)
				return i;
		return 0;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	[SerializeField] string spriteName = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteDefinition CurrentSprite
	{
		// A fresh definition carrying only the set name is built on each read; tk2d returns the
		// collection's own definition for the current sprite id.
		get { return new tk2dSpriteDefinition { name = spriteName }; }
	}

	public int spriteId
	{
		get { return Collection == null ? 0 : Collection.GetSpriteIdByName(spriteName); }
		set
		{
			if (Collection != null && value >= 0 && value < Collection.spriteDefinitions.Length)
				spriteName = Collection.spriteDefinitions[value].name;
		}
	}

	public void SetSprite(string name)
	{
		spriteName = name;
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string name)
	{
		Collection = newCollection;
		spriteName = name;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		spriteId = newSpriteId;
	}

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	public void ForceCreateCollider()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30f;
	public int frameCount = 1;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	tk2dSpriteAnimationClip current;
	int frame;

	public tk2dSpriteAnimationClip DefaultClip
	{
		get { return Library != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length ? Library.clips[DefaultClipId] : null; }
	}

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return current; }
	}

	public bool Playing { get; private set; }

	public int GetClipIdByName(string name)
	{
		if (Library != null)
			for (int i = 0; i < Library.clips.Length; i++)
				if (Library.clips[i].name == name)
					return i;
		return -1;
	}

	public void Play()
	{
		Play(DefaultClip);
	}

	public void Play(string name)
	{
		int id = GetClipIdByName(name);
		Play(id < 0 ? null : Library.clips[id]);
	}

	public void Play(tk2dSpriteAnimationClip clip)
	{
		current = clip;
		frame = 0;
		// Frames never advance and no clip ends here, so Playing stays true until Stop or a null
		// clip; tk2d's animator steps frames at the clip's fps.
		Playing = clip != null;
	}

	public void Stop()
	{
		Playing = false;
	}

	public void SetFrame(int currFrame)
	{
		frame = currFrame;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void Commit()
	{
	}
}
