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

		[HideInInspector]
		public List<WaterColumn> waterColumnsList = new List<WaterColumn>();

		public void LoadData(List<LDObject> objects)
		{
		}

		public void ClearAll()
		{
		}

		public Dictionary<PathInfo, House> GetPathesToPerformAction(BaseObject obj, List<ResourceType> workersTypes, bool withObstacles)
		{
			return new Dictionary<PathInfo, House>();
		}
	}
}
