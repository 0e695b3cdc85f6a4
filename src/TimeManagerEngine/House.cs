/*
 * Housing building that owns a list of Unit workers and keeps the player's worker resources in
 * step with its level. For ordinary, wizard and humorist houses, Init and DeInit add or remove
 * player resources. Fireman houses instead reserve firemen from the player's shared pool through
 * Player.FiremanReseved and show one icon per reserved unit. InitWorkers and InitNewWorkers create
 * or take over units, SendWorker dispatches a free one to a target, and HandleWorkerReturnedHome
 * marks it home again. UpdateUnitIcons and the at-home animation reflect how many units are home.
 */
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

		/// <summary>
		/// Number of firemen this house has reserved from the player's pool; fireman houses use it
		/// as their capacity instead of level.
		/// </summary>
		private int _firemansCount;

		private tk2dSpriteAnimator anim;

		public bool haveFreeWorkers
		{
			get
			{
				return freeWorkersCount > 0;
			}
		}

		/// <summary>
		/// Capacity minus units that are not free: a level 3 house with one busy worker has 2 free.
		/// Fireman houses use _firemansCount as the capacity.
		/// </summary>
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

		/// <summary>
		/// Returns level even for fireman houses, whose reserved count may be lower.
		/// </summary>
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

		/// <summary>
		/// Caches the at-home animation. For snowy fireman houses it also switches the animator's
		/// default clip to the current default's name plus "_snow".
		/// </summary>
		private void SetAnimation()
		{
			anim_workerAtHome = gameObject.GetComponentInChildren<BuildingAnimation>();
			if (anim_workerAtHome != null && IsFiremanHouse && Player.I.snow == 1)
			{
				anim = anim_workerAtHome.gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
				if (anim != null)
				{
					string clipName = anim.DefaultClip.name;
					anim.DefaultClipId = anim.GetClipIdByName(clipName + "_snow");
				}
			}
		}

		/// <summary>
		/// Sets the snow sprite for levels 1 to 3 of ordinary and fireman houses; other levels keep
		/// their current sprite.
		/// </summary>
		private void SetSnowSprite()
		{
            tk2dSprite sprite = GetComponent<tk2dSprite>();
			if (sprite == null)
			{
				return;
			}
			if (IsHouse)
			{
				switch (level)
				{
				case 1:
					sprite.SetSprite("Time_machine1_snow");
					break;
				case 2:
					sprite.SetSprite("Time_machine2_snow");
					break;
				case 3:
					sprite.SetSprite("Time_machine3_snow");
					break;
				}
				return;
			}
			if (IsFiremanHouse)
			{
				switch (level)
				{
				case 1:
					sprite.SetSprite("DinosaurStation_lvl1_snow__00000");
					break;
				case 2:
					sprite.SetSprite("DinosaurStation_lvl2_snow_00000");
					break;
				case 3:
					sprite.SetSprite("DinosaurStation_lvl3_snow__00000");
					break;
				}
			}
		}

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			SetAnimation();
			// Collects what this house contributes; only non-fireman houses hand it to the player
			// at the end.
			ResourcesAmount resources = new ResourcesAmount();
			if (IsHouse)
			{
				resources.worker = level;
				workerType = ResourceType.Res_Worker;
				if (Player.I.snow == 1)
				{
					SetSnowSprite();
				}
                // Above player level 50, ordinary houses show the broken time machine sprite,
                // replacing any snow sprite set just above.
                if (Player.I.CurrentLevel > 50)
                {
                    tk2dSprite sprite = GetComponent<tk2dSprite>();
                    if (sprite == null)
                    {
                        return;
                    }
                    switch (level)
                    {
                        case 1:
                            sprite.SetSprite("Time_machine1_broken");
                            break;
                        case 2:
                            sprite.SetSprite("Time_machine2_broken");
                            break;
                        case 3:
                            sprite.SetSprite("Time_machine3_broken");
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
				// Firemen not yet reserved by any house. This house reserves only while some of
				// its icons are hidden. For example, with 5 firemen, 3 reserved and level 3,
				// freeFiremen is 2, so this house reserves 2 and FiremanReseved becomes 5.
				int freeFiremen = Player.I.ResourcesHave.fireman - Player.I.FiremanReseved;
				if (Player.I.ResourcesHave.fireman > Player.I.FiremanReseved && HasHiddenFiremanIcons(level))
				{
					if (freeFiremen >= level)
					{
						_firemansCount = level;
						Player.I.FiremanReseved += level;
					}
					else
					{
						_firemansCount += freeFiremen;
						Player.I.FiremanReseved += freeFiremen;
					}
				}
				else
				{
					// With nothing to reserve, the at-home animation stops; ShowFiremanIcons below
					// restarts it if this house already counts any firemen.
					anim_workerAtHome.Stop();
				}
				ShowFiremanIcons(_firemansCount);
				workerType = ResourceType.Res_Raptor;
			}
			else if (IsWizardHouse)
			{
				// Wizard and humorist houses have their renderer and mesh collider turned off and
				// only hold their unit.
				gameObject.GetComponent<Renderer>().enabled = false;
				gameObject.GetComponent<MeshCollider>().enabled = false;
				resources.wizard = 1;
				workerType = ResourceType.Res_Wizard;
			}
			else if (IsHumoristHouse)
			{
				gameObject.GetComponent<Renderer>().enabled = false;
				gameObject.GetComponent<MeshCollider>().enabled = false;
				resources.humorist = 1;
				workerType = ResourceType.Res_Humorist;
			}
			if (!IsFiremanHouse)
			{
				Player.I.AddResources(resources);
			}
		}

		/// <summary>
		/// Reverses Init's resource contribution before the base teardown. Fireman houses instead
		/// top their reservation up toward level and spawn units for the added firemen. When
		/// destroy is true, they also hand all reserved firemen back to the pool.
		/// </summary>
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
				int freeFiremen = Player.I.ResourcesHave.fireman - Player.I.FiremanReseved;
				if (Player.I.ResourcesHave.fireman > Player.I.FiremanReseved && HasHiddenFiremanIcons(level))
				{
					if (freeFiremen >= level)
					{
						// Only the gap is reserved: a level 3 house already holding 1 reserves 2
						// more.
						Player.I.FiremanReseved += level - _firemansCount;
						_firemansCount = level;
					}
					else
					{
						_firemansCount += freeFiremen;
						Player.I.FiremanReseved += freeFiremen;
					}
					anim_workerAtHome.Play();
				}
				if (destroy)
				{
					// Releases this house's share so other houses can reserve it.
					Player.I.FiremanReseved -= _firemansCount;
				}
				InitNewWorkers();
				ShowFiremanIcons(_firemansCount);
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

		/// <summary>
		/// Rebuilds the worker list. It first adopts every unit of fromHouse and points them at
		/// this house, then spawns units until the count equals level. New units start at the
		/// house's path point on the workers layer and are marked as at home.
		/// </summary>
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
				GameObject prefab = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_worker;
				if (IsWizardHouse)
				{
					prefab = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_wizard;
				}
				else if (IsHumoristHouse)
				{
					prefab = wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_humorist;
				}
				GameObject workerObject = Object.Instantiate(prefab);
				workerObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
				Unit worker = workerObject.GetComponent<Unit>();
				worker.objectHouse = this;
				worker.unitType = workerType;
				workers.Add(worker);
				// Worker and humorist units stay hidden until sent out; wizard units are shown at
				// once.
				if (!IsWizardHouse)
				{
					worker.gameObject.SetActive(false);
				}
                else
				{
					Debug.Log("Активируем юмориста");
					worker.gameObject.SetActive(true);
				}
				if (IsHumoristHouse)
				{
					worker.gameObject.name = "TRexBoss";
					worker.gameObject.SetActive(false);
					Player.I.ResourcesHave.humorist = 0;
				}
				worker.isAtHome = true;
				worker.ObjectPathPoint = ObjectPathPoint;
			}
		}

		/// <summary>
		/// Fireman-house counterpart of InitWorkers: it can adopt fromHouse's units, then spawns
		/// hidden fireman units for the gap between _firemansCount and the list size. For example,
		/// 3 reserved and 1 unit gives 2 new ones; it never removes units.
		/// </summary>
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
				int newFiremen = _firemansCount - workers.Count;
				for (int j = 0; j < newFiremen; j++)
				{
					GameObject firemanObject = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_fireman);
					firemanObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
					Unit fireman = firemanObject.GetComponent<Unit>();
					fireman.objectHouse = this;
					fireman.unitType = workerType;
					workers.Add(fireman);
					fireman.gameObject.SetActive(false);
					fireman.isAtHome = true;
					fireman.ObjectPathPoint = ObjectPathPoint;
				}
			}
		}

		/// <summary>
		/// Adds one extra wizard unit at the house without changing level or player resources.
		/// </summary>
		public void AddBrainInHouse()
		{
			GameObject wizardObject = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_wizard);
			wizardObject.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
			Unit wizard = wizardObject.GetComponent<Unit>();
			wizard.objectHouse = this;
			wizard.unitType = ResourceType.Res_Wizard;
			workers.Add(wizard);
			wizard.isAtHome = true;
			wizard.ObjectPathPoint = ObjectPathPoint;
		}

		/// <summary>
		/// Icons are children named IconUnitDis01, IconUnitDis02 and so on, so the count must stay
		/// within the children present. This method only switches icons on, never off.
		/// </summary>
		public void ShowFiremanIcons(int fireman)
		{
			if (fireman > 0)
				anim_workerAtHome.Play();
			for (int i = 1; i <= fireman; i++)
			{
				Transform icon = transform.Find("IconUnitDis0" + i);
				icon.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Returns true while fewer than level of the first level icons are active; Init and DeInit
		/// use this to decide whether the house can still reserve firemen.
		/// </summary>
		public bool HasHiddenFiremanIcons(int level)
		{
			int shownIcons = 0;
			for (int i = 1; i <= level; i++)
			{
				Transform icon = transform.Find("IconUnitDis0" + i);
				if (icon.gameObject.activeInHierarchy)
				{
					shownIcons++;
				}
			}
			if (shownIcons >= level)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Expects a free worker to exist, so check haveFreeWorkers first, because the chosen unit
		/// is dereferenced directly. A hidden unit, or one without a path point, is placed back at
		/// the house's point so its run starts here.
		/// </summary>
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
			// The at-home animation stops once the last free worker leaves;
			// HandleWorkerReturnedHome restarts it.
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

		/// <summary>
		/// Shows as many icons as there are workers at home: with 3 icons and 2 at home, icons 0
		/// and 1 are shown and icon 2 is hidden.
		/// </summary>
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
