/*
 * Toggles two panels between hidden and shown. Each time, it swaps each Animation's clip to the
 * matching hide or show variant and plays it, and IsOpen records which state the panels are now
 * in.
 */
using UnityEngine;

public class DDAnimator : MonoBehaviour {

    public Animation hidePanel;
    public Animation bottomPanel;
    public Animator buttonAnimation;
    public bool IsOpen = true;

	public void OpenOrClosePanels () 
    {
        if (IsOpen == true)
        {
            // The clip is assigned before the parameterless Play, so Play runs the hide clip
            // rather than whichever clip was set last.
            hidePanel.clip = hidePanel.GetClip("resource_panel_hide");
            bottomPanel.clip = bottomPanel.GetClip("bottom_panel_hide");
           
            bottomPanel.Play();
            hidePanel.Play();

            IsOpen = false;
            // While the panels are hidden, the toggle button pulses; opening them switches the
            // button to the "empty" state.
            buttonAnimation.Play("pulsation");
        }
        else
        {
            hidePanel.clip = hidePanel.GetClip("resource_panel_show");
            bottomPanel.clip = bottomPanel.GetClip("bottom_panel_show");

            hidePanel.Play();
            bottomPanel.Play();

            IsOpen = true;
            buttonAnimation.Play("empty");
        }
	}
}
