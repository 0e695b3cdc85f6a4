using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A level's tutorial. Its steps are its child objects, shown one at a time; while a step is shown the UI
	/// blocker leaves the clicks to the step's buttons, which pass them on to the map objects under them.
	/// </summary>
	public class TutorialImplementation : MonoBehaviour
	{
		/// <summary>
		/// How far from a tutorial button the map object under it may stand.
		/// </summary>
		const float kObjUnderButtonDistance = 25f;

		/// <summary>
		/// Launched by DDTutorialEventManager, not when the level starts.
		/// </summary>
		[SerializeField]
		bool launchedByEvent;

		int currentStep = -1;

		protected virtual void Awake()
		{
			if (launchedByEvent)
				return;

			// the level is started by the start message's Ok; a tutorial turned on later starts at once
			if (AppTimer.I.gameTimeScale == 0f)
				wqSingleWindowManager.I._StartMessage.ClickToStartGame = LaunchEvent;
			else
				LaunchEvent();
		}

		/// <summary>
		/// Shows the first step.
		/// </summary>
		public void LaunchEvent()
		{
			Next();
		}

		/// <summary>
		/// Clicks the map object under the tutorial's button, if there is one.
		/// </summary>
		protected void ObjButton_Clicked(tk2dUIItem item)
		{
			BaseMapObject under = null;
			float nearest = kObjUnderButtonDistance;
			foreach (BaseMapObject obj in FindObjectsOfType<BaseMapObject>())
			{
				float distance = Vector2.Distance(obj.transform.position, item.transform.position);
				if (distance < nearest)
				{
					under = obj;
					nearest = distance;
				}
			}
			if (under != null)
				under.uiItem.SimulateClick();
		}

		/// <summary>
		/// Hides the current step and shows the next one with its text; after the last one the tutorial is over.
		/// </summary>
		protected void Next()
		{
			HideCurrent();
			currentStep++;
			if (currentStep >= transform.childCount)
			{
				Finish();
				return;
			}

			GameObject step = transform.GetChild(currentStep).gameObject;
			step.SetActive(true);
			DDLocalizationItem text = step.GetComponent<DDLocalizationItem>();
			if (text != null)
				text.SetText(text.stringId);
			GameGUIManager.I.UIBlockerSetActive(true);
		}

		protected void HideCurrent()
		{
			if (currentStep >= 0 && currentStep < transform.childCount)
				transform.GetChild(currentStep).gameObject.SetActive(false);
		}

		/// <summary>
		/// Hides the current step and gives the UI back to the player.
		/// </summary>
		protected void Finish()
		{
			HideCurrent();
			GameGUIManager.I.UIBlockerSetActive(false);
		}
	}
}
