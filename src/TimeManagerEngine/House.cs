using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class House : BaseBuilding
	{
		[Header("House Fields")]
		public List<Unit> workers = new List<Unit>();

		public BuildingAnimation anim_workerAtHome;

		public ResourceType workerType;

		public tk2dBaseSprite[] iconUnit;

		private int _firemansCount;

		private tk2dSpriteAnimator anim;

		public bool haveFreeWorkers
		{
			get
			{
				return freeWorkersCount > 0;
			}
		}

		public int freeWorkersCount
		{
			get
			{
				if (IsFiremanHouse)
				{
					return _firemansCount - workers.Count((Unit worker) => !worker.IsFree);
				}
				return level - workers.Count((Unit worker) => !worker.IsFree);
			}
		}

		public int workersCount
		{
			get
			{
				return level;
			}
		}

		public int workersAtHomeCount
		{
			get
			{
				return workers.Count((Unit worker) => worker.isAtHome);
			}
		}

		private void SetAnimation()
		{
			anim_workerAtHome = base.gameObject.GetComponentInChildren<BuildingAnimation>();
			if (anim_workerAtHome != null && IsFiremanHouse && Player.I.snow == 1)
			{
				anim = anim_workerAtHome.gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
				if (anim != null)
				{
					string name = anim.DefaultClip.name;
					anim.DefaultClipId = anim.GetClipIdByName(name + "_snow");
				}
			}
		}

		private void SetSnowSprite()
		{
            tk2dSprite component = base.GetComponent<tk2dSprite>();
			if (component == null)
			{
				return;
			}
			if (IsHouse)
			{
				switch (level)
				{
				case 1:
					component.SetSprite("Time_machine1_snow");
					break;
				case 2:
					component.SetSprite("Time_machine2_snow");
					break;
				case 3:
					component.SetSprite("Time_machine3_snow");
					break;
				}
				return;
			}
			if (IsFiremanHouse)
			{
				switch (level)
				{
				case 1:
					component.SetSprite("DinosaurStation_lvl1_snow__00000");
					break;
				case 2:
					component.SetSprite("DinosaurStation_lvl2_snow_00000");
					break;
				case 3:
					component.SetSprite("DinosaurStation_lvl3_snow__00000");
					break;
				}
			}
		}

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			SetAnimation();
			ResourcesAmount resources = new ResourcesAmount();
			if (IsHouse)
			{
				resources.worker = level;
				workerType = ResourceType.Res_Worker;
				if (Player.I.snow == 1)
				{
					SetSnowSprite();
				}
                if (Player.I.CurrentLevel > 50)
                {
                    tk2dSprite component = base.GetComponent<tk2dSprite>();
                    if (component == null)
                    {
                        return;
                    }
                    switch (level)
                    {
                        case 1:
                            component.SetSprite("Time_machine1_broken");
                            break;
                        case 2:
                            component.SetSprite("Time_machine2_broken");
                            break;
                        case 3:
                            component.SetSprite("Time_machine3_broken");
                            break;
                    }
                }
			}
			else if (IsFiremanHouse)
			{
				if (Player.I.snow == 1)
				{
					SetSnowSprite();
				}
				int num = Player.I.ResourcesHave.fireman - Player.I.FiremanReseved;
				if (Player.I.ResourcesHave.fireman > Player.I.FiremanReseved && GetCountInit(level))
				{
					if (num >= level)
					{
						_firemansCount = level;
						Player.I.FiremanReseved += level;
					}
					else
					{
						_firemansCount += num;
						Player.I.FiremanReseved += num;
					}
				}
				else
				{
					anim_workerAtHome.Stop();
				}
				GetIcon(_firemansCount);
				workerType = ResourceType.Res_Raptor;
			}
			else if (IsWizardHouse)
			{
				base.gameObject.GetComponent<Renderer>().enabled = false;
				base.gameObject.GetComponent<MeshCollider>().enabled = false;
				resources.wizard = 1;
				workerType = ResourceType.Res_Wizard;
			}
			else if (IsHumoristHouse)
			{
				base.gameObject.GetComponent<Renderer>().enabled = false;
				base.gameObject.GetComponent<MeshCollider>().enabled = false;
				resources.humorist = 1;
				workerType = ResourceType.Res_Humorist;
			}
			if (!IsFiremanHouse)
			{
				Player.I.AddResources(resources);
			}
		}

		public override bool DeInit(bool destroy = false, float destroyDelay = 0f)
		{
			ResourcesAmount resources = new ResourcesAmount();
			if (IsHouse)
			{
				resources.worker = level;
				if (Player.I.snow == 1)
				{
					SetSnowSprite();
				}
			}
			else if (IsFiremanHouse)
			{
				int num = Player.I.ResourcesHave.fireman - Player.I.FiremanReseved;
				if (Player.I.ResourcesHave.fireman > Player.I.FiremanReseved && GetCountInit(level))
				{
					if (num >= level)
					{
						Player.I.FiremanReseved += level - _firemansCount;
						_firemansCount = level;
					}
					else
					{
						_firemansCount += num;
						Player.I.FiremanReseved += num;
					}
					anim_workerAtHome.Play();
				}
				if (destroy)
				{
					Player.I.FiremanReseved -= _firemansCount;
				}
				InitNewWorkers();
				GetIcon(_firemansCount);
			}
			else if (IsWizardHouse)
			{
				resources.wizard = level;
			}
			if (!IsFiremanHouse)
			{
				Player.I.DecreaseResources(resources);
			}
			return base.DeInit(destroy, destroyDelay);
		}

		public void InitWorkers(House fromHouse = null)
		{
			workers = new List<Unit>();
			if (fromHouse != null)
			{
				workers.AddRange(fromHouse.workers);
			}
			for (int i = 0; i < workers.Count; i++)
			{
				workers[i].objectHouse = this;
				workers[i].unitType = workerType;
			}
			for (int j = workers.Count; j < level; j++)
			{
				GameObject original = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_worker;
				if (IsWizardHouse)
				{
					original = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_wizard;
				}
				else if (IsHumoristHouse)
				{
					original = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_humorist;
				}
				GameObject gameObject = Object.Instantiate(original);
				gameObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
				Unit component = gameObject.GetComponent<Unit>();
				component.objectHouse = this;
				component.unitType = workerType;
				workers.Add(component);
				if (!IsWizardHouse)
				{
					component.gameObject.SetActive(false);
				}
                else
				{
					Debug.Log("Активируем юмориста");
					component.gameObject.SetActive(true);
				}
				if (IsHumoristHouse)
				{
					component.gameObject.name = "TRexBoss";
					component.gameObject.SetActive(false);
					Player.I.ResourcesHave.humorist = 0;
				}
				component.isAtHome = true;
				component.ObjectPathPoint = ObjectPathPoint;
			}
		}

		public void InitNewWorkers(House fromHouse = null)
		{
			if (fromHouse != null)
			{
				workers = new List<Unit>();
				workers.AddRange(fromHouse.workers);
				for (int i = 0; i < workers.Count; i++)
				{
					workers[i].objectHouse = this;
					workers[i].unitType = workerType;
				}
			}
            if (_firemansCount > workers.Count)
			{
				int num = _firemansCount - workers.Count;
				for (int j = 0; j < num; j++)
				{
					GameObject original = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_fireman;
					GameObject gameObject = Object.Instantiate(original);
					gameObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
					Unit component = gameObject.GetComponent<Unit>();
					component.objectHouse = this;
					component.unitType = workerType;
					workers.Add(component);
					component.gameObject.SetActive(false);
					component.isAtHome = true;
					component.ObjectPathPoint = ObjectPathPoint;
				}
			}
		}

		public void AddBrainInHouse()
		{
			GameObject original = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_wizard;
			GameObject gameObject = Object.Instantiate(original);
			gameObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
			Unit component = gameObject.GetComponent<Unit>();
			component.objectHouse = this;
			component.unitType = ResourceType.Res_Wizard;
			workers.Add(component);
			component.isAtHome = true;
			component.ObjectPathPoint = ObjectPathPoint;
		}

		public void GetIcon(int fireman)
		{
			if (fireman > 0)
				anim_workerAtHome.Play();
			for (int i = 1; i <= fireman; i++)
			{
				Transform transform = base.transform.Find("IconUnitDis0" + i);
				transform.gameObject.SetActive(true);
			}
		}

		public bool GetCountInit(int level)
		{
			int num = 0;
			for (int i = 1; i <= level; i++)
			{
				Transform transform = base.transform.Find("IconUnitDis0" + i);
				if (transform.gameObject.activeInHierarchy)
				{
					num++;
				}
			}
			if (num >= level)
			{
				return false;
			}
			return true;
		}

		public Unit SendWorker(BaseObject objToWork, ActionType action)
		{
			Unit unit = workers.FirstOrDefault((Unit candidate) => candidate.IsFree);
			if (unit.ObjectPathPoint == null || !unit.gameObject.activeSelf)
			{
				unit.ObjectPathPoint = ObjectPathPoint;
			}
			unit.gameObject.SetActive(true);
			unit.currentAction = action;
			unit.StartRunToWorkObject(objToWork);
			unit.isAtHome = false;
			if (anim_workerAtHome != null && freeWorkersCount == 0)
			{
				anim_workerAtHome.Stop();
			}
			UpdateUnitIcons();
			return unit;
		}

		public void HandleWorkerReturnedHome(Unit worker)
		{
			if (anim_workerAtHome != null)
			{
				anim_workerAtHome.Play();
			}
			worker.isAtHome = true;
			UpdateUnitIcons();
		}

		private void UpdateUnitIcons()
		{
			for (int i = 0; i < iconUnit.Length; i++)
			{
				if (i < workersAtHomeCount)
				{
					iconUnit[i].GetComponent<Renderer>().enabled = true;
				}
				else
				{
					iconUnit[i].GetComponent<Renderer>().enabled = false;
				}
			}
		}
	}
}
