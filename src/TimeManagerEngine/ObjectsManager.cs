using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
	{
		public GameObject prefab_worker;

		public GameObject prefab_wizard;

		public GameObject prefab_humorist;

		public GameObject prefab_fireman;

		public GameObject prefab_claw;

		public GameObject prefab_gremlin;

		public GameObject prefab_obstacle;

		public GameObject prefab_fern;

		public wqCustomClip clip_fog_alpha;

		public wqCustomClip clip_fog_scale;

		/// <summary>
		/// One prefab for each type of map object.
		/// </summary>
		public List<BaseObject> objectPrefabs = new List<BaseObject>();

		[HideInInspector]
		public List<WaterColumn> waterColumnsList = new List<WaterColumn>();

		List<BaseObject> objects = new List<BaseObject>();

		public void LoadData(List<LDObject> objects)
		{
			foreach (LDObject o in objects)
			{
				BaseObject obj = CreateObject(o.type, PathGraph.I.GetPoint(o.path_point), new Vector3(o.x, o.y, o.z), o.additionalInfo_1, o.additionalInfo_2, o.additionalInfo_3);
				obj.ObjectID = o.id;
				// A fireman house gets its firemen from rewards (House.InitNewWorkers), not workers.
				if (obj is House && !obj.IsFiremanHouse)
					(obj as House).InitWorkers();
			}
		}

		/// <summary>
		/// A map object of the type from its prefab, standing on the path point, Init'ed.
		/// </summary>
		public BaseObject CreateObject(ObjectType type, PathPoint point, Vector3 position, int additionalInfo_1 = 0, int additionalInfo_2 = 0, int additionalInfo_3 = 0)
		{
			BaseObject obj = Instantiate(objectPrefabs.Find(p => p.ObjectType == type), transform);
			obj.transform.position = position;
			obj.additionalInfo_1 = additionalInfo_1;
			obj.additionalInfo_2 = additionalInfo_2;
			obj.additionalInfo_3 = additionalInfo_3;
			obj.ObjectPathPoint = point;
			obj.Init(type);
			if (obj is WaterColumn)
				waterColumnsList.Add(obj as WaterColumn);
			objects.Add(obj);
			return obj;
		}

		public void ClearAll()
		{
			foreach (BaseObject obj in objects)
			{
				if (obj != null)
					Destroy(obj.gameObject);
			}
			objects.Clear();
			waterColumnsList.Clear();
		}

		/// <summary>
		/// The way from each house of the workers' kinds to the object; with obstacles, ways through them too.
		/// </summary>
		public Dictionary<PathInfo, House> GetPathesToPerformAction(BaseObject obj, List<ResourceType> workersTypes, bool withObstacles)
		{
			Dictionary<PathInfo, House> pathes = new Dictionary<PathInfo, House>();
			foreach (House house in FindObjectsOfType<House>())
			{
				if (!workersTypes.Contains(house.workerType) || house.ObjectPathPoint == null)
					continue;
				PathInfo path = PathGraph.I.CalculatePath(house.ObjectPathPoint, obj.ObjectPathPoint, withObstacles);
				if (path.length != PathPointToFind.PNT_NO_WAY)
					pathes.Add(path, house);
			}
			return pathes;
		}
	}
}
