/*
 * Moves a map object along path graph routes as a coroutine in game time and drives its Animator.
 * StartRunToObject keeps one run at a time in curRunCoroutine, and Disable stops it. RunToObject
 * walks the points in order and records the graph points it reaches as the current point. At the
 * end it plays idle and calls the callback. PlayAnimation takes the clip name, speed and sound
 * from virtual hooks that subclasses override.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMoveableObject : BaseObject
	{
		public static readonly Vector3 WorkersLayer = new Vector3(0f, 0f, -10f);

		[Header("BaseMoveableObject Fields")]
		public Transform modelTransfrom;

		public Animator animator;

		/// <summary>
		/// Map units a second.
		/// </summary>
		public float speed = 100f;

		protected BaseObject target;

		protected PathInfo curPath;

		protected bool isRunPaused;

		protected IEnumerator curRunCoroutine;

		protected virtual void Start()
		{
		}

		public virtual void Disable()
		{
			StopAllCoroutines();
			curRunCoroutine = null;
		}

		public void SetPosition(Vector3 position)
		{
			transform.position = position;
		}

		/// <summary>
		/// Turns the model to the side of the point.
		/// </summary>
		public void LookAt(Vector3 point)
		{
			// Turns 180 degrees about y when the point lies to the left, otherwise 0; the point's
			// y and z do not matter.
			modelTransfrom.localEulerAngles = new Vector3(0f, point.x < transform.position.x ? 180f : 0f, 0f);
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
			// Stopping the earlier run first keeps two coroutines from moving the object at once.
			if (curRunCoroutine != null)
			{
				StopCoroutine(curRunCoroutine);
			}
			curRunCoroutine = RunToObject(callback, path, target);
			StartCoroutine(curRunCoroutine);
		}

		/// <summary>
		/// Walks the path point by point in game time; a step from an active portal to another goes through it.
		/// </summary>
		protected IEnumerator RunToObject(Action callback, PathInfo path, BaseObject target)
		{
			PlayAnimation(ActionType.Act_None, "run");
			for (int i = 0; i < path.Count; i++)
			{
				// Keeps the object's own z, so walking changes only x and y.
				Vector3 destination = new Vector3(path[i].PointPosition.x, path[i].PointPosition.y, transform.position.z);
				Portal portalFrom = i > 0 ? ActivePortal(path[i - 1]) : null;
				Portal portalTo = ActivePortal(path[i]);
				// When consecutive points hold two different active portals, the arriving portal
				// is told before the object walks toward it.
				if (portalFrom != null && portalTo != null && portalFrom != portalTo)
				{
					portalTo.HandleMoveableObjectEnteredOtherPortal(this);
				}
				LookAt(destination);
				// Stops within 0.01 units. Each frame covers speed times game delta, doubled for a
				// Unit while the movement boost works; for example, speed 100 at 0.02 s gives 2
				// units, or 4 when boosted.
				while (Vector3.Distance(transform.position, destination) > 0.01f)
				{
					// While paused, the run waits in place and does not move on to the next point.
					while (isRunPaused)
					{
						yield return null;
					}
					transform.position = Vector3.MoveTowards(transform.position, destination, speed * (this is Unit ? BoostsManager.I.MovementSpeedCoeff : 1f) * AppTimer.I.gameDTime);
					yield return null;
				}
				// Only points with a non-negative id become the object's current point; other
				// points are passed through.
				if (path[i].PointID >= 0)
				{
					objectPathPoint = path[i];
				}
			}
			// Cleared before the callback, so a run that the callback starts stays recorded
			// instead of being set to null afterward.
			curRunCoroutine = null;
			PlayAnimation(ActionType.Act_None, "idle");
			if (callback != null)
			{
				callback();
			}
		}

		static Portal ActivePortal(PathPoint point)
		{
			// Returns the first activated portal among the point's objects, or null when none is
			// active.
			return point.PointObjects.OfType<Portal>().FirstOrDefault(p => p.isActivated);
		}

		public void PlayAnimation(ActionType action, string animName = null)
		{
			ResetAnimationRelatedObjects();
			string animationName = GetAnimationNameAndEnableObjects(action, animName);
			// With no Animator or no name nothing plays, but the reset above has already run.
			if (animator == null || string.IsNullOrEmpty(animationName))
			{
				return;
			}
			animator.Play(animationName);
			// Speed is looked up by the hash of the full state path, so the state is expected on
			// Base Layer.
			animator.speed = GetAnimationSpeed(Animator.StringToHash("Base Layer." + animationName));
			CallSoundAccordingToAnimation(animationName);
		}

		protected virtual string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
		{
			return animName ?? "idle";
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
