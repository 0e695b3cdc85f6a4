/*
 * Keeps a list of registered highlighting objects and, each time more than fifteen seconds of
 * frame time have built up, removes entries that compare equal to null and calls Highlight on
 * those whose ShouldBeHighlighted returns true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	public class ObjectsHighlighter : MonoBehaviour {
		[SerializeField]
		private tk2dSpriteCollectionData highlightingAtlas;

		private const float HIGHLIGHT_ALL_OBJECTS_INTERVAL = 15.0f;
		private float timePast;
		private List<HighlightingObject> highlightingObjects = new List<HighlightingObject>();

		public tk2dSpriteCollectionData HighlightingAtlas 
		{
			get 
			{
				return highlightingAtlas;
			}
		}

		public void RegisterHighlightingObject(HighlightingObject ho)
		{
			highlightingObjects.Add(ho);
		}

		private void HighlightObjects()
		{
			GetObjectsShouldBeHighlight().Do(x => x.Highlight());
		}
		
		void Update () 
		{
			timePast += Time.deltaTime;
			if(timePast > HIGHLIGHT_ALL_OBJECTS_INTERVAL)
			{
				// Resetting to zero drops any overshoot, so 15.02 seconds leads to a wait of
				// another full interval.
				timePast = 0;
				HighlightObjects();
			}
	   	}

		private List<HighlightingObject> GetObjectsShouldBeHighlight()
		{
			CleanHighlightingObjects();
			return highlightingObjects.Where(x => x.ShouldBeHighlighted()).ToList();
		}

		private void CleanHighlightingObjects()
		{
			for(int i=0; i<highlightingObjects.Count; i++)
			{
				if(highlightingObjects[i] == null)
				{
					highlightingObjects.RemoveAt(i);
					// Step back so the element shifted into index i is also checked.
					i--;
				}
			}
		}
	}
}
