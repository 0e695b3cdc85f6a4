using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A map object that ObjectsHighlighter points out from time to time while it can be worked on: its outline (its
	/// sprite's picture in the highlighter's atlas) blinks over it.
	/// </summary>
	public class HighlightingObject : MonoBehaviour
	{
		/// <summary>
		/// How long a highlight lasts, in game time, and how many times the outline blinks in it.
		/// </summary>
		public float highlightTime = 2f;
		public float blinkTimes = 2f;

		BaseObject baseObject;

		ObjectsHighlighter highlighter;

		tk2dSprite outline;

		IEnumerator highlighting;

		void Start()
		{
			baseObject = GetComponent<BaseObject>();
			highlighter = FindObjectOfType<ObjectsHighlighter>();
			highlighter.RegisterHighlightingObject(this);
		}

		public void Highlight()
		{
			if (outline == null)
			{
				outline = new GameObject("Highlight").AddComponent<tk2dSprite>();
				outline.transform.SetParent(transform, false);
				outline.transform.localPosition = new Vector3(0f, 0f, -1f);
			}
			outline.SetSprite(highlighter.HighlightingAtlas, baseObject.spriteObject.CurrentSprite.name);
			outline.gameObject.SetActive(true);
			if (highlighting != null)
				StopCoroutine(highlighting);
			highlighting = Blink();
			StartCoroutine(highlighting);
		}

		/// <summary>
		/// Whether the player can have the object worked on now: it is shown and clickable, has an action, the player has
		/// what the action costs and units have a way to it.
		/// </summary>
		public bool ShouldBeHighlighted()
		{
			if (!gameObject.activeInHierarchy || !baseObject.uiItem.enabled)
				return false;
			ActionType action = wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(baseObject);
			if (action == ActionType.Act_None)
				return false;
			ResourcesAmount cost = wqLocalSingletonBehaviour<GameLogicManager>.I.GetResourcesAmountForAction(action, baseObject);
			if (!new ResourcesAmount(Player.I.ResourcesHave).DecreaseResources(cost, false))
				return false;
			ResourcesAmount workers = wqLocalSingletonBehaviour<GameLogicManager>.I.GetWorkersAmountForAction(baseObject, action);
			return wqLocalSingletonBehaviour<ObjectsManager>.I.GetPathesToPerformAction(baseObject, workers.WorkersTypes, false).Count > 0;
		}

		IEnumerator Blink()
		{
			float time = 0f;
			float blinkDelta = 1f / blinkTimes / 2f;
			while (time < highlightTime)
			{
				time += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
				outline.alpha = Mathf.PingPong(time / highlightTime, blinkDelta) / blinkDelta;
				yield return null;
			}
			outline.gameObject.SetActive(false);
			highlighting = null;
		}
	}
}
