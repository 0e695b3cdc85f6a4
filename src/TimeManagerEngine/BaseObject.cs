/*
 * Game map object component that turns its object type and small integer state into a sprite, and
 * steps the object through its removal stages. Init stores the type, sets up helper components and
 * picks a sprite from GetSpriteName; when Player.I.snow is nonzero it uses a "_snow" variant from
 * the snow atlas if that sprite exists. Each DeInit call spends one stage: it decrements
 * additionalInfo_1 or additionalInfo_2, changes the sprite, and on the last stage disables the
 * collider or schedules DestroySelf. The ObjectPathPoint setter adds the object to the point's
 * PointObjects list, and DeInit removes it only once HasStagesLeft returns false.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
using DDay;
using TimeManagerEngine;

namespace TimeManagerEngine
{
public class BaseObject:MonoBehaviour
{
	/// <summary>
	/// Runs at the start of the next DeInit and is then cleared, so each assigned callback fires at
	/// most once.
	/// </summary>
	public System.Action tutorial7Action;
	/// <summary>
	/// Starts at 1, and the setter turns zero or negative input into 1 (setting -3 stores 1), so
	/// the multiplier is never below 1.
	/// </summary>
	private int m_RewardMultiplier = 1;
	public int RewardMultiplier
	{
		get
		{
			return m_RewardMultiplier;
		}

		set
		{
			if(value <= 0) { value = 1; }
			m_RewardMultiplier = value;
		}
	}

	/// <summary>
	/// Subclass hook that the ObjectPathPoint setter calls only when the reference really changes;
	/// the base version does nothing.
	/// </summary>
	protected virtual void OnPathPointChanged()
	{
	}

	[HeaderAttribute("BaseObject Fields")]

	/// <summary>
	/// Атлас где находится спрайт объекта.
	/// </summary>
	public tk2dSpriteCollectionData objectsAtlas = null;
	/// <summary>
	/// Спрайт объекта.
	/// </summary>
	public tk2dBaseSprite spriteObject = null;
	public tk2dUIItem uiItem = null;

    int objectID = 0;
	public int ObjectID
	{
		get { return objectID; }
		set { objectID = value; }
	}

	/// <summary>
	/// Serialized so it can be set in the inspector, but Init overwrites it with the type it is
	/// given.
	/// </summary>
	[SerializeField]
	ObjectType objectType;

	public ObjectType ObjectType
	{
		get { return objectType; }
		set { objectType = value; }
	}

	/// <summary>
	/// Дополнительная информация об объекте.
	/// 1 -- время жизни объекта до первой стадии разрушения.
	/// 2 -- время жизни объекта до второй стадии разрушения.
	/// 3 -- Нелепо сделанное поле для сохранения объектов после сброса прогресса
	/// </summary>	
	[HideInInspector]
	public int additionalInfo_1 = 0;

	/// <summary>
	/// Дополнительная информация об объекте.
	/// 1 -- номер скина объекта.
	/// </summary>
	[HideInInspector]
	public int additionalInfo_2 = 0;
    /// <summary>
    /// When this is 1, Init passes the type and additionalInfo_1 to DDTaskManager.AddToList.
    /// </summary>
    [HideInInspector]
    public int additionalInfo_3 = 0;

	/// <summary>
	/// Куда рабочие будут идти, когда придут к объекту.
	/// </summary>
	public Vector3 spawnPoint = Vector3.zero;


	/// <summary>
	/// Path point.
	/// </summary>
	protected PathPoint objectPathPoint = null;
	/// <summary>
	/// Assigning the same point again does not call OnPathPointChanged, but it still checks
	/// membership. The Contains test keeps this object from being added to PointObjects twice.
	/// Assigning null calls the hook and adds nothing.
	/// </summary>
	public PathPoint ObjectPathPoint
	{
		get
		{
			return objectPathPoint;
		}

		set
		{
			if(objectPathPoint != value) {
				objectPathPoint = value;
				OnPathPointChanged();
			}

			if(objectPathPoint != null && !ObjectPathPoint.PointObjects.Contains(this)) {
				objectPathPoint.PointObjects.Add(this);
			}
		}
	}


	[NonSerialized]
	public ActionType currentAction_passive = ActionType.NONE;
	/// <summary>
	/// Created by Init as a child transform at the object's local origin. The base
	/// GetClosestFreeWorkPoint returns it, so it is null until Init has run.
	/// </summary>
	public WorkPoint fakeWorkPoint;

	/// <summary>
	/// Задаем поведение объекта.
	/// Видимое место спавна объекта.
	/// </summary>
	/// <param name="objType">Объект тип.</param>
	/// 

	DDTutorialEventManager dDTutorialEventManager;
	/// <summary>
	/// Must run before DeInit: it caches the tutorial manager that the crossbow branch uses, and it
	/// adds the DDEnemybase component that the enemy-base branch fetches.
	/// </summary>
	public virtual void Init(ObjectType objType)
	{
		dDTutorialEventManager = FindObjectOfType<DDTutorialEventManager>();
		objectType = objType;

		// Houses that carry a DDBonfireFire component get it initialised here; bonfire types are
		// initialised again after their sprite is set.
		if(IsHouse) {
			if(gameObject.GetComponent<DDBonfireFire>() != null) {
				gameObject.GetComponent<DDBonfireFire>().Init();
			}	
		}

		if(IsEnemybase) {
			// Adds a new DDEnemybase on every call, so calling Init twice leaves two such
			// components on the object.
			gameObject.AddComponent<DDEnemybase>().Init();
		}

		// Building places are only hidden here; they get no sprite.
		if(objType == ObjectType.Obj_BuildingPlace) {
			GetComponent<Renderer>().enabled = false;
		} else {
			if(spriteObject != null) {
				// An empty name means the type has no sprite mapping. The current sprite is then
				// kept, but the renderer is still enabled below.
				string name = GetSpriteName(objType, additionalInfo_1, additionalInfo_2);
				if(!string.IsNullOrEmpty(name)) {
					// Obstacles always switch to the AtlasPicker's obstacle atlas, so an
					// AtlasPicker component is required here. In snow mode an id of 0 from
					// GetSpriteIdByName is taken to mean "N_snow" is missing, and the plain name N
					// from the obstacle atlas is used instead.
					if(GameConsts.IsObstacle(objectType)) {
						objectsAtlas = gameObject.GetComponent<AtlasPicker>().ObjectsAtlasObstacles;
						if(Player.I.snow==0)
						{
							spriteObject.SetSprite(objectsAtlas,name);
						}
						else
						{
							objectsAtlas = gameObject.GetComponent<AtlasPicker>().ObjectsAtlasSnow;
							if(objectsAtlas.GetSpriteIdByName(name + "_snow")==0)
							{
								objectsAtlas = gameObject.GetComponent<AtlasPicker>().ObjectsAtlasObstacles;
								spriteObject.SetSprite(objectsAtlas,name);
							}
							else
							{
								spriteObject.SetSprite(objectsAtlas,name+"_snow");
							}
						}							
					} else if(GameConsts.IsResource(objectType)) {		
						if(Player.I.snow==0)
						{
							spriteObject.SetSprite(name);							
						}
						else
						{
							AtlasPicker atlasPicker = gameObject.GetComponent<AtlasPicker>();
							if(atlasPicker==null)	
							{
								spriteObject.SetSprite(name);
							}
							else
							{
								objectsAtlas = atlasPicker.ObjectsAtlasSnow;
								if(objectsAtlas.GetSpriteIdByName(name + "_snow")==0)
								{
									spriteObject.SetSprite(name);
								}
								else
								{
									spriteObject.SetSprite(objectsAtlas,name+"_snow");
								}
							}							
						}
					} else {
						// Other types use objectsAtlas as set in the inspector. In snow mode that
						// field is replaced by the snow atlas only when the "_snow" variant exists
						// there.
						if(Player.I.snow==0)
						{
							spriteObject.SetSprite(objectsAtlas,name);
						}
						else
						{
							if(gameObject.GetComponent<AtlasPicker>() == null || gameObject.GetComponent<AtlasPicker>().ObjectsAtlasSnow.GetSpriteIdByName(name + "_snow")==0)
							{
								spriteObject.SetSprite(objectsAtlas,name);
							}
							else
							{
								objectsAtlas = gameObject.GetComponent<AtlasPicker>().ObjectsAtlasSnow;
								spriteObject.SetSprite(objectsAtlas,name+"_snow");
							}
						}						
					}

					if(GameConsts.IsBonfire(objType)) {
						if(gameObject.GetComponent<DDBonfireFire>() != null) {
							gameObject.GetComponent<DDBonfireFire>().Init();
						}
					}
					
					
					// Starts an animation with the same name as the sprite, on objects that have
					// an AtlasPicker.
					AtlasPicker atlasPckr = gameObject.GetComponent<AtlasPicker>();
					if(atlasPckr != null) {
						atlasPckr.PlayAnimation(name, true);
					}
				}
				GetComponent<Renderer>().enabled = true;
			}
		}

		// A new child GameObject is created on each Init call.
		fakeWorkPoint = new WorkPoint();
		fakeWorkPoint.visualPoint = new GameObject("fakeWorkPoint").transform;
		fakeWorkPoint.visualPoint.parent = transform;
		fakeWorkPoint.visualPoint.localPosition = Vector3.zero;
		
		if(additionalInfo_3 == 1) DDay.DDTaskManager.AddToList(objectType,additionalInfo_1);
	}
		
		/// <summary>
		/// For the listed multi-stage types, returns true while additionalInfo_1 &gt; 0; for
		/// bridges 02 and 03, while additionalInfo_2 &gt; 0. DeInit checks this before
		/// decrementing. For example, a castle with 1 stays on its path point on that call and
		/// drops to 0; the next call finds 0 and removes it.
		/// </summary>
		bool HasStagesLeft()
		{
			if(GameConsts.IsObst_Waterlily(objectType) ||
				GameConsts.IsFatso(objectType) ||
				GameConsts.IsDinosaur(objectType) ||
				GameConsts.IsDinosaurBos(objectType) ||
				GameConsts.IsObst_Castle(objectType) ||
				GameConsts.IsArcheopteryx(objectType) ||
				GameConsts.IsRepeater(objectType) ||
				GameConsts.IsEnemybase(objectType) ||
				GameConsts.IsCrossbowPterodactel(objectType)) {
				if(additionalInfo_1 > 0)return true;
			}
			if(GameConsts.IsObst_Bridge02(objectType)  ||
				GameConsts.IsObst_Bridge03(objectType)) {
				if(additionalInfo_2 > 0)return true;
			}
			return false;
		}


		/// <summary>
		/// Activates the first worker of the first House whose IsHumoristHouse is true, and assumes
		/// that house has at least one worker. The humorist resource is set to 1 even if no such
		/// house is found.
		/// </summary>
		public void GoHumorist()	
		{
			
			House[] allh = FindObjectsOfType<House>();
			foreach(House h in allh)	{
				if(h.IsHumoristHouse)
				{
					h.workers[0].gameObject.SetActive(true);
					break;
				}
			}
			Player.I.ResourcesHave.humorist=1;
		}


	/// <summary>
	/// Returns true only on the final stage of fatso, dinosaur and dinosaur-boss objects, or when
	/// destroy is set and no type branch matched. Every staged change returns false. destroy and
	/// destroyDelay matter only for those removal paths.
	/// </summary>
	public virtual bool DeInit(bool destroy = false, float destroyDelay = 0f)
	{
		
		if(tutorial7Action != null) {
			tutorial7Action();
			tutorial7Action = null;
		}

		if(!HasStagesLeft()) {
				if(objectPathPoint != null) {
					objectPathPoint.PointObjects.Remove(this);
				}
		}

		// Bonfires only lose their collider, and the method returns before any other branch runs.
		if(IsBonfire) {
			gameObject.GetComponent<Collider>().enabled = false;
			return false;
		} else if(GameConsts.IsRepeater(objectType)) {
			if(additionalInfo_1 == 0)
			{
				GetComponent<AtlasPicker>().PlayAnimation("obst_repeater_attack", true);
				gameObject.GetComponent<Collider>().enabled = false;
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_repeater);
            }
			if(additionalInfo_1 == 1)
			{
				spriteObject.SetSprite ("obst_repeater_3");
				additionalInfo_1 --;
			}		
			if(additionalInfo_1 == 2)
			{
				spriteObject.SetSprite ("obst_repeater_2");
				additionalInfo_1 --;
			}
			return false;
		} else if(GameConsts.IsObst_Signalfire(objectType)) {
			GetComponent<AtlasPicker>().PlayAnimation("obst_bonfire_burn", true);
			gameObject.GetComponent<Collider>().enabled = false;
		} else if(GameConsts.IsTable(objectType)) {
			spriteObject.SetSprite("obst_table_remove");
			gameObject.GetComponent<Collider>().enabled = false;
		} else if (GameConsts.IsPaint(objectType)) {
			if (additionalInfo_1 == 1) {
				spriteObject.SetSprite("obst_paint_remove");
				additionalInfo_1 --;
			} else {
				spriteObject.SetSprite("obst_paint_all");
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if(GameConsts.IsTotem(objectType)) {
			spriteObject.SetSprite("obst_totem_remove");
			gameObject.GetComponent<Collider>().enabled = false;
		} else if(GameConsts.IsObst_Pit(objectType)) {
			// Appends "_engulf" to the current sprite's name and looks it up in objectsAtlas.
			spriteObject.SetSprite(objectsAtlas,spriteObject.CurrentSprite.name + "_engulf");
			gameObject.GetComponent<Collider>().enabled = false;
		} else if(GameConsts.IsObst_Swamp(objectType)) {
			// For example, "X_snow" becomes "X_bridge", and then "X_bridge_snow" if snow is 1.
			// Removing "_snow" first keeps the suffix from being doubled.
			string name = spriteObject.CurrentSprite.name;
			name = name.Replace("_snow",string.Empty) + "_bridge";
			if(Player.I.snow==1){
				name+="_snow";
			}
			spriteObject.SetSprite(objectsAtlas,name);
			gameObject.GetComponent<Collider>().enabled = false;
		} else if(IsGate) {
			if(additionalInfo_1 == 1) {
				additionalInfo_1 = 0;
				spriteObject.SetSprite("obst_gate_1");
			} else {
				spriteObject.SetSprite("obst_gate_2");
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if(IsEnemybase) {
			// Downgrade receives the value before it is decremented. For example, 1 gives
			// Downgrade(1) and then 0; the next call turns off the collider, calls Downgrade(0),
			// and leaves -1.
			if(additionalInfo_1 == 0)
			{
				gameObject.GetComponent<Collider>().enabled = false;
			}
			gameObject.GetComponent<DDEnemybase>().Downgrade(additionalInfo_1);
			additionalInfo_1--;
			
		} else if(GameConsts.IsObst_Bridge(objectType)) {
			// additionalInfo_2 counts the repair stages left. For example, Bridge03 with
			// additionalInfo_1 0 and additionalInfo_2 2 shows "obst_bridge03_01_left_broken" and
			// drops to 1. The next call shows "obst_bridge03_02_left_broken" and drops to 0. The
			// third removes "_broken" from the current name and turns off the collider.
			if(additionalInfo_2 == 0) {
					spriteObject.SetSprite(objectsAtlas,spriteObject.CurrentSprite.name.Replace("_broken",string.Empty));
					gameObject.GetComponent<Collider>().enabled = false;			
			} else {
				if(!GameConsts.IsObst_Bridge01(objectType)) {
					if(Player.I.snow == 1) {
						spriteObject.SetSprite(GetSpriteName(ObjectType,additionalInfo_1,additionalInfo_2)+"_snow");
					} else {
						spriteObject.SetSprite(GetSpriteName(ObjectType,additionalInfo_1,additionalInfo_2));
					}
					additionalInfo_2 --;
				}
			}
		} else if(GameConsts.IsLiana(objectType)) {
			spriteObject.SetSprite(objectsAtlas,spriteObject.CurrentSprite.name + "_broken");
			gameObject.GetComponent<Collider>().enabled = false;
		} else if(GameConsts.IsCrossbowPterodactel(objectType)) {
			if(additionalInfo_1 == 1){
			    additionalInfo_1 = 0;
				spriteObject.SetSprite("obst_crossbow");
			}else{
				if(dDTutorialEventManager != null){
					dDTutorialEventManager.DDTutorialEvent("PterodactilIsKill");
				}     
			    transform.Find("pterodactel").GetComponent<MeshRenderer>().enabled = false;
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if (GameConsts.IsObst_Castle(objectType)) {
			if (additionalInfo_1 == 1) {
				additionalInfo_1 = 0;			
				spriteObject.SetSprite("obst_castle_2");
			} else {
				spriteObject.SetSprite("obst_castle_3");
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if(GameConsts.IsArcheopteryx(objectType)) {
			if(additionalInfo_1 == 1){
				additionalInfo_1 = 0;
				spriteObject.SetSprite ("obst_slingshot");
			}
			else{
				transform.Find("archeopteryx").GetComponent<MeshRenderer>().enabled = false;
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if(GameConsts.IsFatso(objectType) || GameConsts.IsDinosaur(objectType)) {
			if (additionalInfo_1 > 0) {
				additionalInfo_1--;
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_dino_afr);
            } else {
				if(gameObject.GetComponent<Collider>() != null) {
					gameObject.GetComponent<Collider>().enabled = false;
				}
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_dino_win);
                Transform dino = transform.Find("Fatso");
				dino.GetComponent<MeshRenderer>().enabled = true;
				dino.GetComponent<AtlasPicker>().PlayAnimation("disappearence", true);
				Schedule.Action(DinosaurDissapirance, 0.9f, false);
				return true;
			}
		} else if(GameConsts.IsDinosaurBos(objectType)) {
			if (additionalInfo_1 > 0) {
				additionalInfo_1--;
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_dino_afr);
            } else {
				if(gameObject.GetComponent<Collider>() != null) {
					gameObject.GetComponent<Collider>().enabled = false;
				}
                wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_dino_bos);
                GoHumorist();
				Schedule.Action(DestroySelf,destroyDelay);
				return true;
			}
		} else if(GameConsts.IsPool(objectType)) {
			if (additionalInfo_1 == 1) {
				tk2dSprite spr = gameObject.GetComponent<tk2dSprite>();
				spr.SetSprite("pool_restore");
				additionalInfo_1 --;
			} else {
				gameObject.GetComponent<AtlasPicker>().PlayAnimation("pool", false);
				gameObject.GetComponent<Collider>().enabled = false;
			}
		} else if(destroy) {
			if(gameObject.GetComponent<Collider>()!=null)
			{
				gameObject.GetComponent<Collider>().enabled = false;
			}
			Schedule.Action(DestroySelf,destroyDelay);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hides the object's own renderer and unregisters itself from Schedule, so it runs once.
	/// </summary>
	void DinosaurDissapirance()	
	{
		GetComponent<MeshRenderer>().enabled = false;
		Schedule.RemoveAction(DinosaurDissapirance);
	}

	/// <summary>
	/// Unregisters itself first so that it does not fire again. Claws and gremlins go back to
	/// DDObjectsPool rather than being destroyed, and their pending demolish action is removed when
	/// the queue manager exists.
	/// </summary>
	void DestroySelf() {
		Schedule.RemoveAction(DestroySelf);
		if(GameConsts.IsClaw(objectType)) {
			if(wqLocalSingletonBehaviour<ActionsQueueManager>.Inited) {
				wqLocalSingletonBehaviour<ActionsQueueManager>.I.RemoveAction(ActionType.Act_Obj_Demolish,this);
			}
			DDObjectsPool.DestroyClaw(gameObject);
		} else if(GameConsts.IsGremlin(objectType)) {
			if(wqLocalSingletonBehaviour<ActionsQueueManager>.Inited) {
				wqLocalSingletonBehaviour<ActionsQueueManager>.I.RemoveAction(ActionType.Act_Obj_Demolish,this);
			}
			DDObjectsPool.DestroyGremlin(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Получаем имя спрайта для задания его объекту.
	/// </summary>
	/// <returns>The sprite name.</returns>
	/// <param name="objType">Object type.</param>
	/// <param name="additionalInfo1">Additional info1.</param>
	/// <param name="additionalInfo2">Additional info2.</param>
	protected static string GetSpriteName(ObjectType objType, int additionalInfo1, int additionalInfo2)
	{
		// Builds names from the object type plus the two info values. Types with no mapping get an
		// empty string, which makes Init leave the sprite as it is.
		if(GameConsts.IsResource(objType))
		{
			return objType.ToString().ToLower();
		} else if(GameConsts.IsDDayGetSpriteName(objType)) {
			return objType.ToString().ToLower();
		} else if(GameConsts.IsObst_Bridge(objType)) {
			// Bridge types other than 02, 03 and 04 use the "obst_bridge01" stem. For example,
			// Bridge02 with additionalInfo2 1 and additionalInfo1 0 gives
			// "obst_bridge02_01_left_broken".
			string name = "obst_bridge01";
			if(objType==ObjectType.Obst_Bridge02)
			{
				name = "obst_bridge02";
				if(additionalInfo2==1)
				{
					name+="_01";
				}
			}
			else if(objType==ObjectType.Obst_Bridge03)
			{
				name = "obst_bridge03";
				if(additionalInfo2 == 1)
				{
					name+="_02";
				}
				if(additionalInfo2 == 2)
				{
					name+="_01";
				}
			}
			else if(objType==ObjectType.Obst_Bridge04)
			{
				name = "obst_bridge04";
			}

			// additionalInfo1 0 means left here and for lianas, while wood00 below picks left on
			// 1.
			if(additionalInfo1 == 0)
			{
				name+="_left";
			} else {
				name+="_right";
			}
			name+="_broken";
			return name;
		} else if(GameConsts.IsObst_Wood00(objType)) {
			string name = "obst_wood00";
			if(additionalInfo1 == 1) {
				name += "_left";
			} else {
				name += "_right";
			}
			return name;
		} else if (GameConsts.IsLiana(objType)) {
			string name = "obst_liana";
			if (additionalInfo1 == 0) {
				name += "_left";
			} else {
				name += "_right";
			}
			return name;
		} else if(GameConsts.IsObst_Waterlily(objType)) {
			return "water_leaf_1";
		} else if(GameConsts.IsObst_Pit(objType) ||
				  GameConsts.IsObst_Stone(objType) ||
				  GameConsts.IsObst_Swamp(objType) ||
				  GameConsts.IsObst_Wood(objType)) {
			return objType.ToString().ToLower();
		} else if(GameConsts.IsPortal(objType)) {
			// For example, additionalInfo2 2 with additionalInfo1 1 gives
			// "portal_violet_disabled". Values outside 0–5 leave color null, which concatenates as
			// empty and gives "portal_".
			bool disable = (additionalInfo1 == 1);
			string color = null;
			switch(additionalInfo2) {
			case 0:
				color = "blue";
				break;
			case 1:
				color = "green";
				break;
			case 2:
				color = "violet";
				break;
			case 3:
				color = "normal";
				break;
			case 4:
				color = "gray";
				break;
			case 5:
				color = "red";
				break;
			default:
				break;
			}
			return "portal_" + color + (disable ? "_disabled" : string.Empty);
		} else if(GameConsts.IsFarm(objType))
        {
            // Assumes farm types sit in ObjectType contiguously from Build_FarmWater, in the same
            // order as FarmType. Build_FarmWater itself maps to FarmType value 0, and the enum
            // member's name forms the suffix.
            int i = ((int)objType) - ((int)ObjectType.Build_FarmWater);
            FarmType fType = (FarmType)i;
            return "farm_" + fType;
		} else if(GameConsts.IsWaterColumn(objType)) {
			// For example, additionalInfo2 3 with additionalInfo1 1 gives
			// "water_column_3_destroyed".
			string name = "water_column_" + additionalInfo2;
			if(additionalInfo1 == 1) { name += "_destroyed"; }
			return name;
		} else if(GameConsts.IsDeadTree(objType)) {
			return "garden_tress_burnen_" + additionalInfo1.ToString();
		} else if(objType == ObjectType.Obj_BuildingPlace) {
			return "building_place01";
		} else {
			return string.Empty;
		}
	}


	/// <summary>
	/// Ищем ближайшую рабочую точку.
	/// </summary>
	/// <returns>The closest free work point.</returns>
	/// <param name="workerPosition">Worker position.</param>
	public virtual WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
	{
		// The base version ignores the worker's position and always returns the single
		// fakeWorkPoint; subclasses can override it.
		return fakeWorkPoint;
	}


	#region Свойства-Крюки

	/// <summary>
	/// Each of these properties passes ObjectType to the matching GameConsts check.
	/// IsProductionBuilding and IsAnimation combine several checks.
	/// </summary>
	public bool IsBuildingPlace {
		get {
			return GameConsts.IsBuildingPlace(ObjectType);
		}
	}

	public bool IsHouse {
		get {
			return GameConsts.IsHouse(ObjectType);
		}
	}

	public bool IsFiremanHouse {
		get {
			return GameConsts.IsFiremanHouse(ObjectType);
		}
	}

	public bool IsWizardHouse {
		get {
			return GameConsts.IsWizardHouse(ObjectType);
		}
	}

	public bool IsHumoristHouse {
		get {
			return GameConsts.IsHumoristHouse(ObjectType);
		}
	}

	public bool IsMill {
		get {
			return GameConsts.IsMill(ObjectType);
		}
	}

	public bool IsSawmill {
		get {
			return GameConsts.IsSawmill(ObjectType);
		}
	}

	public bool IsQuarry {
		get {
			return GameConsts.IsQuarry(ObjectType);
		}
	}

	public bool IsDinosaur {
		get {
			return GameConsts.IsDinosaur(ObjectType);
		}
	}
	public bool IsRaptor {
		get {
			return GameConsts.IsRaptor(ObjectType);
		}
	}
	public bool IsObst_Castle {
		get {
			return GameConsts.IsObst_Castle(ObjectType);
		}
	}
	public bool IsDinosaurBos {
		get {
			return GameConsts.IsDinosaurBos(ObjectType);
		}
	}

	public bool IsMine {
		get {
			return GameConsts.IsMine(ObjectType);
		}
	}

	public bool IsFatso {
		get {
			return GameConsts.IsFatso(ObjectType);
		}
	}
	
	public bool IsFarm {
		get {
			return GameConsts.IsFarm(ObjectType);
		}
	}

	public bool IsObstacle {
		get {
			return GameConsts.IsObstacle(ObjectType);
		}
	}

	public bool IsFire {
		get {
			return GameConsts.IsFire(ObjectType);
		}
	}
	public bool IsProductionBuilding {
		get {
			return IsMill || IsMine || IsQuarry || IsSawmill;
		}
	}

	public bool IsResource {
		get {
			return GameConsts.IsResource(ObjectType);
		}
	}

	public bool IsDeadTree {
		get {
			return GameConsts.IsDeadTree(ObjectType);
		}
	}

	public bool IsGardenTree {
		get {
			return GameConsts.IsGardenTree(ObjectType);
		}
	}

	public bool IsStoneheadge {
		get {
			return GameConsts.IsStoneheadge(ObjectType);
		}
	}

	public bool IsMagicTree {
		get {
			return GameConsts.IsMagicTree(ObjectType);
		}
	}

	public bool IsObst_Bees {
		get {
			return GameConsts.IsObst_Bees(ObjectType);
		}
	}

	public bool IsBeeHives {
		get {
			return GameConsts.IsBeeHives(ObjectType);
		}
	}

	public bool IsFishNet {
		get {
			return GameConsts.IsFishNet(ObjectType);
		}
	}


	public bool IsTower {
		get {
			return GameConsts.IsTower(ObjectType);
		}
	}

	public bool IsCastle {
		get {
			return GameConsts.IsCastle(ObjectType);
		}
	}

	public bool IsPaint {
		get {
			return GameConsts.IsPaint(ObjectType);
		}
	}

	public bool IsGate {
		get {
			return GameConsts.IsGate(ObjectType);
		}
	}

	public bool IsStatue {
		get {
			return GameConsts.IsStatue(ObjectType);
		}
	}
	public bool IsWharf {
		get {
			return GameConsts.IsWharf(ObjectType);
		}
	}

	public bool IsWaterlily {
		get {
			return GameConsts.IsWaterlily(ObjectType);
		}
	}

	public bool IsCrossbowPterodactel {
		get {
			return GameConsts.IsCrossbowPterodactel(ObjectType);
		}
	}

	public bool IsFern {
		get {
			return GameConsts.IsObst_Fern(ObjectType);
		}
	}

	public bool IsPortal {
		get {
			return GameConsts.IsPortal(ObjectType);
		}
	}

	public bool IsPool {
		get {
			return GameConsts.IsPool(ObjectType);
		}
	}

	public bool IsCableway {
		get {
			return GameConsts.IsCableway(ObjectType);
		}
	}

	public bool IsAltar {
		get {
			return GameConsts.IsAltar(ObjectType);
		}
	}
	
	public bool IsWaterColumn {
		get {
			return GameConsts.IsWaterColumn(ObjectType);
		}
	}

	public bool IsHall {
		get {
			return GameConsts.IsHall(ObjectType);
		}
	}

	public bool IsGremlin {
		get {
			return GameConsts.IsGremlin(ObjectType);
		}
	}

	public bool IsClaw {
		get {
			return GameConsts.IsClaw(ObjectType);
		}
	}

	public bool IsObst_Bridge02 {
		get {
			return GameConsts.IsObst_Bridge02(ObjectType);
		}
	}


	public bool IsObst_Bridge03 {
		get {
			return GameConsts.IsObst_Bridge03(ObjectType);
		}
	}

	public bool IsSleepyhead {
		get {
			return GameConsts.IsObst_Sleepyhead(ObjectType);
		}
	}

	public bool IsRemuve {
		get {
			return GameConsts.IsObstacleRemuve(ObjectType);
		}
	}

	public bool IsAnimation {
		get {
			return GameConsts.IsDnk(ObjectType) || GameConsts.IsFatso(ObjectType);
		}
	}

	public bool IsTroll {
		get {
			return GameConsts.IsObst_Troll(ObjectType);
		}
	}

	public bool IsBonfire {
		get {
			return GameConsts.IsBonfire(ObjectType);
		}
	}
	public bool IsEnemybase {
		get {
			return GameConsts.IsEnemybase(ObjectType);
		}
	}

	public bool IsArcheopteryx {
		get {
			return GameConsts.IsArcheopteryx(ObjectType);
		}
	}

	public bool IsRepeater {
		get {
			return GameConsts.IsRepeater(ObjectType);
		}
	}
	#endregion
}
}
