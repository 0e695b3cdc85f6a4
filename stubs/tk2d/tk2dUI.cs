// Stand-in for the 2D Toolkit (tk2d) UI: clickable items that raise their events and send their
// messages to a target object, sprite buttons, a progress bar and a text input.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>A press and release on the item, as a touch or a mouse click makes them.</summary>
	public void SimulateClick()
	{
		if (OnDown != null)
			OnDown();
		Send(SendMessageOnDownMethodName);
		if (OnUp != null)
			OnUp();
		Send(SendMessageOnUpMethodName);
		if (OnClick != null)
			OnClick();
		if (OnClickUIItem != null)
			OnClickUIItem(this);
		Send(SendMessageOnClickMethodName);
	}

	void Send(string methodName)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class tk2dSpriteButton : MonoBehaviour
{
	public enum eButtonState
	{
		kNormal,
		kPressed,
		kDisabled
	}

	public eButtonState ButtonState = eButtonState.kNormal;
}

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;

	public float Value
	{
		get { return percent; }
		// Only clamps to 0..1 here; tk2d's setter also redraws the bar.
		set { percent = Mathf.Clamp01(value); }
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
	public string emptyDisplayText = "";
}
