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
				BaseObject obj = Instantiate(objectPrefabs.Find(p => p.ObjectType == o.type), transform);
				obj.transform.position = new Vector3(o.x, o.y, o.z);
				obj.ObjectID = o.id;
				obj.additionalInfo_1 = o.additionalInfo_1;
				obj.additionalInfo_2 = o.additionalInfo_2;
				obj.additionalInfo_3 = o.additionalInfo_3;
				obj.ObjectPathPoint = PathGraph.I.GetPoint(o.path_point);
				obj.Init(o.type);
				if (obj is House)
					(obj as House).InitWorkers();
				if (obj is WaterColumn)
					waterColumnsList.Add(obj as WaterColumn);
				this.objects.Add(obj);
			}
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

		public Dictionary<PathInfo, House> GetPathesToPerformAction(BaseObject obj, List<ResourceType> workersTypes, bool withObstacles)
		{
			return new Dictionary<PathInfo, House>();
		}
	}
}
