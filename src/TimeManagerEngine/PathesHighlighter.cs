/*
 * Draws a short-lived dotted trail along one or more paths and makes the objects blocking those
 * paths blink, then clears both after highlightTime. HighlightPathes resets the previous display
 * and calls HighlightPath for each path. Each call places pooled dot sprites about one hex apart,
 * records blockers and their original colors in two parallel lists, and restarts the single
 * animation coroutine. That coroutine shrinks every active dot and ping-pongs blocker colors
 * toward the blink color. When time runs out it calls Reset, which stops the coroutine, hides the
 * dots and restores the saved colors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathesHighlighter : wqLocalSingletonBehaviour<PathesHighlighter>
	{
		/// <summary>
		/// Pool of dot sprites. An inactive entry is reused before a new prefab instance is made,
		/// and entries are never removed.
		/// </summary>
		private List<tk2dSprite> pathPoints = new List<tk2dSprite>();
		public GameObject prefab_PathPoint;
		public float highlightTime = 2f;
		public float obstacleBlinkTimes = 3f;
		public Color obstacleBlinkColor = Color.red;

		/// <summary>
		/// Kept parallel with curObstacles_startColor: index i of one matches index i of the other,
		/// so they are always added to and cleared together. Any entry that is not a Renderer is
		/// treated as a tk2dBaseSprite when colors are set.
		/// </summary>
		private List<UnityEngine.Object> curObstacles = new List<UnityEngine.Object>();
		private List<Color> curObstacles_startColor = new List<Color>();

		/// <summary>
		/// Handle for the one running animation, so that Reset and HighlightPath can stop it before
		/// a new one starts.
		/// </summary>
		IEnumerator highlightingCoroutine;
		float curHighlightTime;

		public void HighlightPathes(List<PathInfo> pathes)
		{
			// Reset runs before the null check, so passing null just clears the current highlight.
			Reset();
			if (pathes == null)
				return;

			// Every HighlightPath call restarts the animation, so the timer counts from the last
			// path, and all paths' dots shrink together.
			foreach (PathInfo path in pathes)
				HighlightPath(path);
		}

		public void Reset()
		{
			if (highlightingCoroutine != null)
			{
				StopCoroutine(highlightingCoroutine);
				highlightingCoroutine = null;
			}
			
			// Scale goes back to one because the animation shrinks dots toward zero.
			pathPoints.Do((a) =>
			{
				a.scale = Vector3.one;
				a.gameObject.SetActive(false);
			});
			for (int i=0; i<curObstacles.Count; i++)
			{
				if(curObstacles[i] is Renderer)
				{
					(curObstacles[i] as Renderer).material.color = curObstacles_startColor[i];
				}
				else
				{
					(curObstacles[i] as tk2dBaseSprite).color = curObstacles_startColor[i];
				}
			}
			curObstacles.Clear();
			curObstacles_startColor.Clear();
		}

		public void HighlightPath(PathInfo aPath)
		{
			// Works on a copy, so the trimming and appending below leave the caller's path
			// unchanged.
			PathInfo path = new PathInfo(aPath);
			
			WorkPoint lastWorkPoint = null;
			// The trail ends at the target's closest free work point, not at the target's own
			// cell. With one point, that work point is measured from that point. Otherwise it is
			// measured from the second-to-last point, and the target cell is dropped.
			BaseMapObject lastActionObj = path[path.Count - 1].PointObjects.FirstOrDefault((a) => a is BaseMapObject) as BaseMapObject;
			if (path.Count == 1)
			{
				lastWorkPoint = lastActionObj.GetClosestFreeWorkPoint(path[0].PointPosition);
			}
			else
			{
				lastWorkPoint = lastActionObj.GetClosestFreeWorkPoint(path[path.Count - 2].PointPosition);
				path.RemoveAt(path.Count - 1);
			}
			PathPoint lastPoint = new PathPoint();
			Vector3 lastWPPostion = lastWorkPoint.visualPoint.position;
			// The end point takes the depth of the path's first point, so its distance is measured
			// in the same plane as the others.
			lastWPPostion.z = path[0].PointPosition.z;
			lastPoint.PointPosition = lastWPPostion;
			path.Add(lastPoint);

			// Each pass draws the segment from point i to point i+1 and places no dot on its far
			// end, so the work point itself gets no dot.
			for (int i = 0; i < path.Count - 1; i++)
			{
				Vector3 curPointPos = path[i].PointPosition;
				Vector3 curNextPointPos = path[i + 1].PointPosition;

				if (path[i].IsObstaclePoint)
				{
					BaseObject curObstacle = path[i].PointObjects.FirstOrDefault((a) => a.IsObstacle || a.IsResource || a.IsObst_Bees || (a is Portal && !(a as Portal).isActivated) || (a is Cableway && !(a as Cableway).isRestore));
					if (curObstacle != null)
					{
						// Sleepyheads and ferns blink through their path-blocker renderer's
						// material. Every other blocker blinks through its sprite.
						if(curObstacle.IsSleepyhead)
						{
							curObstacles.Add((curObstacle as Sleepyhead).renderer_pathBlocker);
							curObstacles_startColor.Add((curObstacle as Sleepyhead).renderer_pathBlocker.material.color);
						}
						else if(curObstacle.IsFern)
						{
							curObstacles.Add((curObstacle as Obstacle).renderer_pathBlocker);
							curObstacles_startColor.Add((curObstacle as Obstacle).renderer_pathBlocker.material.color);
						}
						else
						{
							curObstacles_startColor.Add(curObstacle.spriteObject.color);
							curObstacles.Add(curObstacle.spriteObject);
						}
					}
				}

				// Dots per segment are the length in hex sizes, rounded, with a minimum of 1. For
				// example, a segment 2.6 hexes long gets 3 dots spaced a third of its length
				// apart, starting at the segment's start.
				int count = Mathf.RoundToInt(Vector3.Distance(curPointPos, curNextPointPos) / PathInfo.HEX_SIZE);
				if(count == 0)
				{
					count = 1;
				}
				Vector3 delta = (curNextPointPos - curPointPos) / count;

				for (int pointNumber = 0; pointNumber < count; pointNumber++)
				{
					Vector3 curWritePoint = curPointPos + delta * pointNumber;

					tk2dSprite curPathPoint = pathPoints.FirstOrDefault((a) => !a.gameObject.activeSelf);
					if (curPathPoint == null)
					{
						curPathPoint = Instantiate(prefab_PathPoint).GetComponent<tk2dSprite>();
						curPathPoint.transform.parent = transform;
						pathPoints.Add(curPathPoint);
					}
					// Once any blocker has been recorded since the last Reset, including one from
					// an earlier path, every dot placed after it uses the red sprite name, and
					// earlier dots stay green.
					if(curObstacles.Count > 0)
					{
						curPathPoint.SetSprite(curPathPoint.CurrentSprite.name.Replace("green", "red"));
					}
					else
					{
						curPathPoint.SetSprite(curPathPoint.CurrentSprite.name.Replace("red", "green"));
					}
					curPathPoint.gameObject.SetActive(true);
					// Dots take the highlighter's own depth, not the depth of the path.
					curPathPoint.transform.position = new Vector3(curWritePoint.x, curWritePoint.y, transform.position.z);
				}
			}

			if (highlightingCoroutine != null)
				StopCoroutine(highlightingCoroutine);
			highlightingCoroutine = animateHighlight();
			StartCoroutine(highlightingCoroutine);
		}

		IEnumerator animateHighlight()
		{
			curHighlightTime = 0;
			// Half a blink as a fraction of the whole run. With obstacleBlinkTimes 3, blinkDelta
			// is 1/6: PingPong rises from 0 to 1 over one sixth of the time and falls back over
			// the next, which gives 3 full blinks.
			float blinkDelta = 1f / obstacleBlinkTimes / 2f;
			Color sleepyHeadBlinkColor = obstacleBlinkColor;
			// Renderer blockers blink toward the same color, with its alpha capped at 0.5.
			sleepyHeadBlinkColor.a = Mathf.Min(sleepyHeadBlinkColor.a, 0.5f);
			while (curHighlightTime < highlightTime)
			{
				curHighlightTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
				float curProgress = curHighlightTime / highlightTime;
				// Dot scale falls linearly from one toward zero as progress goes from 0 to 1.
				Vector3 curScale = Vector3.one * (1f - curProgress);
				pathPoints.Where((a) => a.gameObject.activeSelf).Do((a) =>
				{
					a.scale = curScale;
				});
				float curColorCoeff = Mathf.PingPong(curProgress, blinkDelta) / blinkDelta;
				for(int i=0; i<curObstacles.Count; i++)
				{
					if(curObstacles[i] is Renderer)
					{
						(curObstacles[i] as Renderer).material.color = Color.Lerp(curObstacles_startColor[i], sleepyHeadBlinkColor, curColorCoeff);
					}
					else
					{
						(curObstacles[i] as tk2dBaseSprite).color = Color.Lerp(curObstacles_startColor[i], obstacleBlinkColor, curColorCoeff);
					}
				}

				// Yields once per frame.
				yield return true;
			}
			// Ending through Reset puts the blockers back to their starting colors and hides the
			// dots.
			Reset();
		}
	}
}
