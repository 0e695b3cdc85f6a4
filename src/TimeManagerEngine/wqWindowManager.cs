/*
 * Finds windows by name among its children, inactive ones included, and shows or hides them
 * through wqWindowCustomClip, keeping the modal ones in a list. A window already in that list is
 * not shown again, and HideAll and ChangeWndTo close only listed windows, so non-modal windows
 * stay open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class wqWindowManager : MonoBehaviour
	{
		// Windows shown as modal, in the order they were shown.
		List<wqWindowCustomClip> containers = new List<wqWindowCustomClip>();

		public void ShowWnd(string wndName, bool animate = true, bool hideOthers = false, bool modal = true)
		{
			wqWindowCustomClip wnd = FindWnd(wndName);
			if (wnd == null || containers.Contains(wnd))
				return;
			if (hideOthers)
				HideAll(animate);
			if (modal)
				containers.Add(wnd);
			wnd.ShowWindow(animate);
		}

		public void ChangeWndTo(string wndName, bool animateHide = true, bool animateShow = true, bool modal = true)
		{
			wqWindowCustomClip wnd = FindWnd(wndName);
			// Iterates a copy because HideWnd removes windows from the list; the target window is
			// skipped, so it is not hidden and shown again.
			foreach (wqWindowCustomClip shown in containers.ToArray())
			{
				if (shown != wnd)
					HideWnd(shown, animateHide);
			}
			ShowWnd(wndName, animateShow, false, modal);
		}

		public void HideWnd(string wndName, bool animate = true, bool destroy = false)
		{
			wqWindowCustomClip wnd = FindWnd(wndName);
			if (wnd != null)
				HideWnd(wnd, animate, destroy);
		}

		public void HideWnd(wqWindowCustomClip wnd, bool animate = true, bool destroy = false)
		{
			containers.Remove(wnd);
			wnd.HideWindow(animate, destroy);
		}

		public void HideAll(bool animate = true)
		{
			foreach (wqWindowCustomClip wnd in containers.ToArray())
				HideWnd(wnd, animate);
		}

		public bool isContainersEmpty()
		{
			return containers.Count == 0;
		}

		wqWindowCustomClip FindWnd(string wndName)
		{
			// When several children share a name, the first one found is used.
			foreach (wqWindowCustomClip wnd in GetComponentsInChildren<wqWindowCustomClip>(true))
			{
				if (wnd.name == wndName)
					return wnd;
			}
			return null;
		}
	}
}
