using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMoveableObject : BaseObject
	{
		public static readonly Vector3 WorkersLayer = new Vector3(0f, 0f, -10f);

		[Header("BaseMoveableObject Fields")]
		public Transform modelTransfrom;

		public Animator animator;

		protected BaseObject target;

		protected PathInfo curPath;

		protected bool isRunPaused;

		protected IEnumerator curRunCoroutine;

		protected virtual void Start()
		{
		}

		public void Disable()
		{
			StopAllCoroutines();
			curRunCoroutine = null;
		}

		public void SetPosition(Vector3 position)
		{
			transform.position = position;
		}

		public void LookAt(Vector3 point)
		{
		}

		protected virtual PathInfo GetPathToObject(BaseObject obj)
		{
			return PathGraph.I.CalculatePath(ObjectPathPoint, obj.ObjectPathPoint);
		}

		protected PathInfo GetPathToPoint(PathPoint point)
		{
			return PathGraph.I.CalculatePath(ObjectPathPoint, point);
		}

		protected void StartRunToObject(Action callback, PathInfo path, BaseObject target)
		{
			if (curRunCoroutine != null)
			{
				StopCoroutine(curRunCoroutine);
			}
			curRunCoroutine = RunToObject(callback, path, target);
			StartCoroutine(curRunCoroutine);
		}

		protected IEnumerator RunToObject(Action callback, PathInfo path, BaseObject target)
		{
			yield break;
		}

		public void PlayAnimation(ActionType action, string animName = null)
		{
		}

		protected virtual string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
		{
			return animName;
		}

		public virtual float GetAnimationSpeed(int animNameHash)
		{
			return 1f;
		}

		protected virtual void CallSoundAccordingToAnimation(string animName)
		{
		}

		protected virtual void ResetAnimationRelatedObjects()
		{
		}

		public void SetVisibleCharacterModel(bool visible)
		{
			modelTransfrom.gameObject.SetActive(visible);
		}
	}
}
