using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The panels that actions show over their objects: the work timer, the resources missing for an action and "no way".
	/// </summary>
	public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
	{
		public event System.Action noWayPanelShowed_event;

		/// <summary>
		/// The panel shown over an object while units work on it.
		/// </summary>
		public WorkPanel prefab_workPanel;

		/// <summary>
		/// Where the work panels go.
		/// </summary>
		public Transform panelsContainer;

		public NoResourcesPanel noResourcesPanel;

		public GameObject noWayPanel;

		/// <summary>
		/// Where a panel stands from the object it is shown over.
		/// </summary>
		public Vector3 panelOffset = new Vector3(0f, 100f, 0f);

		/// <summary>
		/// How long the no resources and no way panels stay, in GUI time.
		/// </summary>
		public float messageTime = 2f;

		float noResourcesTimeLeft;

		float noWayTimeLeft;

		public WorkPanel ShowWorkPanel(BaseObject obj)
		{
			WorkPanel panel = Instantiate(prefab_workPanel, panelsContainer);
			PlaceOver(panel.gameObject, obj);
			return panel;
		}

		public void HideWorkPanel(WorkPanel panel)
		{
			Destroy(panel.gameObject);
		}

		/// <summary>
		/// Shows the icon and amount of each resource missing, for a while.
		/// </summary>
		public void ShowNoResourcesPanel(BaseObject obj, ResourcesAmount missing)
		{
			int shown = 0;
			for (int i = 0; i < 8; i++)
			{
				if (missing[i] <= 0)
					continue;
				noResourcesPanel.icon[shown].SetIcon((ResourceType)i);
				noResourcesPanel.icon[shown].gameObject.SetActive(true);
				noResourcesPanel.textValue[shown].text = missing[i].ToString();
				noResourcesPanel.textValue[shown].Commit();
				noResourcesPanel.textValue[shown].gameObject.SetActive(true);
				shown++;
			}
			for (int i = shown; i < noResourcesPanel.icon.Length; i++)
			{
				noResourcesPanel.icon[i].gameObject.SetActive(false);
				noResourcesPanel.textValue[i].gameObject.SetActive(false);
			}
			PlaceOver(noResourcesPanel.gameObject, obj);
			noResourcesPanel.gameObject.SetActive(true);
			noResourcesTimeLeft = messageTime;
		}

		/// <summary>
		/// Shows for a while that no unit can get to the object, and the ways to it with what blocks them.
		/// </summary>
		public void ShowNoWayPanel(BaseObject obj)
		{
			PlaceOver(noWayPanel, obj);
			noWayPanel.SetActive(true);
			noWayTimeLeft = messageTime;
			if (noWayPanelShowed_event != null)
				noWayPanelShowed_event();
			wqLocalSingletonBehaviour<PathesUtility>.I.HighlightPathesForObject(obj);
		}

		void Update()
		{
			float dTime = wqGlobalSingletonBehaviour<AppTimer>.I.guiDTime;
			if (noResourcesPanel.gameObject.activeSelf)
			{
				noResourcesTimeLeft -= dTime;
				if (noResourcesTimeLeft <= 0f)
					noResourcesPanel.gameObject.SetActive(false);
			}
			if (noWayPanel.activeSelf)
			{
				noWayTimeLeft -= dTime;
				if (noWayTimeLeft <= 0f)
					noWayPanel.SetActive(false);
			}
		}

		void PlaceOver(GameObject panel, BaseObject obj)
		{
			Vector3 pos = obj.transform.position + panelOffset;
			pos.z = panel.transform.position.z;
			panel.transform.position = pos;
		}
	}
}
