// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events): Button with its onClick event, Image, Text.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// Listeners run from a copy of the list, so one may add or remove listeners while Invoke runs.
	/// </summary>
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (var l in listeners.ToArray())
				l();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Image image;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}
