/*
 * Base window that shows or hides its object, either at once or after a 0.3 second wait before
 * OnFinishShow runs or the object is deactivated, with virtual hooks for subclasses. Only one wait
 * runs at a time: every show or hide first stops the previous one, so a show during a hide cancels
 * the pending deactivation.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class wqWindowCustomClip : MonoBehaviour
	{
		const float ANIM_TIME = 0.3f;

		Coroutine animCoroutine;
		bool isHiding;

		protected virtual void Awake()
		{
		}

		protected virtual void OnStartShow()
		{
		}

		protected virtual void OnFinishShow()
		{
		}

		protected virtual void OnStartHide()
		{
		}

		internal void ShowWindow(bool animate)
		{
			StopAnim();
			gameObject.SetActive(true);
			OnStartShow();
			if (animate)
				animCoroutine = StartCoroutine(FinishShow());
			else
				OnFinishShow();
		}

		internal void HideWindow(bool animate, bool destroy)
		{
			// A second hide while one is already waiting is ignored, and so is its destroy flag.
			if (!gameObject.activeSelf || isHiding)
				return;
			StopAnim();
			OnStartHide();
			if (animate)
			{
				isHiding = true;
				animCoroutine = StartCoroutine(FinishHide(destroy));
			}
			else
				Deactivate(destroy);
		}

		void StopAnim()
		{
			if (animCoroutine != null)
				StopCoroutine(animCoroutine);
			animCoroutine = null;
			isHiding = false;
		}

		IEnumerator FinishShow()
		{
			yield return new WaitForSeconds(ANIM_TIME);
			animCoroutine = null;
			OnFinishShow();
		}

		IEnumerator FinishHide(bool destroy)
		{
			yield return new WaitForSeconds(ANIM_TIME);
			animCoroutine = null;
			isHiding = false;
			Deactivate(destroy);
		}

		void Deactivate(bool destroy)
		{
			gameObject.SetActive(false);
			if (destroy)
				Destroy(gameObject);
		}
	}
}
