/*
 * Highlights the paths containing obstacles among those workers would take to perform an object's
 * currently available action. A null or UI-disabled object clears the highlight instead.
 */
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathesUtility : wqLocalSingletonBehaviour<PathesUtility>
	{
		public void HighlightPathesForObject(BaseObject obj)
		{
			if(obj == null 
				|| !obj.uiItem.enabled)
			{
				// Passing null clears any highlight. The early return also keeps a null object
				// from being dereferenced below.
				wqLocalSingletonBehaviour<PathesHighlighter>.I.HighlightPathes(null);
				return;	
			}
			ActionType curActionType = wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(obj);
			ResourcesAmount workersCount = wqLocalSingletonBehaviour<GameLogicManager>.I.GetWorkersAmountForAction(obj, curActionType);
			var mapPathes = wqLocalSingletonBehaviour<ObjectsManager>.I.GetPathesToPerformAction(obj, workersCount.WorkersTypes, true);
			// Only path keys flagged with an obstacle are kept. The map's values are ignored here.
			var pathesWithObstacles = mapPathes.Keys.Where((a) => a.ContainsObstacle).ToList();
			wqLocalSingletonBehaviour<PathesHighlighter>.I.HighlightPathes(pathesWithObstacles);
		}
	}
}
