/*
 * Records which kinds of object carry a special destroy task. Types are kept in normalized form:
 * AddToList and IsHaveObjectSpecialTask both pass their input through GetType. Every variant of a
 * family therefore maps to one representative, and a query for any variant matches one added
 * earlier. The list is static and shared for the whole run, and nothing here removes entries.
 */
using System.Collections.Generic;
using TimeManagerEngine;

namespace DDay
{
	public static class DDTaskManager 
	{
		static List<ObjectType> objectsToDestroy = new List<ObjectType>();

		public static void AddToList (ObjectType objType, int additionalInfo)
		{
			ObjectType _objType = GetType(objType, additionalInfo);

            // The Contains check keeps each normalized type in the list at most once.
            if (!objectsToDestroy.Contains(_objType))
                objectsToDestroy.Add(_objType);
		}

		public static bool IsHaveObjectSpecialTask (ObjectType objType, int additionalInfo)
		{
			ObjectType _objType = GetType(objType, additionalInfo);
			return objectsToDestroy.Contains(_objType);
		}

		static ObjectType GetType(ObjectType objType, int additionalInfo)
		{
			if(GameConsts.IsObst_Swamp(objType))
				return ObjectType.Obst_Swamp01;
			else if(GameConsts.IsObst_Wood(objType))
				return ObjectType.Obst_Wood01;
			else if(GameConsts.IsObst_Pit(objType))
				return ObjectType.Obst_Pit01;
			else if(GameConsts.IsObst_Stone(objType))
				return ObjectType.Obst_Stone01;
			else if(GameConsts.IsObst_Bridge(objType))
				return ObjectType.Obst_Bridge01;
			else if(GameConsts.IsHouse(objType))
				return ObjectType.Obj_House01;
			else if(GameConsts.IsFiremanHouse(objType))
				return ObjectType.Obj_FiremanHouse01;
			else if(GameConsts.IsMill(objType))
				return ObjectType.Obj_Mill01;
			else if(GameConsts.IsMine(objType))
				return ObjectType.Obj_Mine01;
			else if(GameConsts.IsSawmill(objType))
				return ObjectType.Obj_Sawmill01;
			else if(GameConsts.IsQuarry(objType))
				return ObjectType.Obj_Quarry01;

			else if (objType == ObjectType.Obj_BuildingPlace)
			{
				// A building place maps to the building it will hold by its additionalInfo code,
				// so (Obj_BuildingPlace, 2) becomes Obj_House01. Codes other than 0 to 5 fall
				// through, and the building place type is kept as is.
				if(additionalInfo==1)
					return ObjectType.Obj_Mill01;
				else if(additionalInfo==0)
					return ObjectType.Obj_Quarry01;
				else if(additionalInfo==2)
					return ObjectType.Obj_House01;
				else if(additionalInfo==3)
					return ObjectType.Obj_Mine01;
				else if(additionalInfo==4)
					return ObjectType.Obj_FiremanHouse01;
				else if(additionalInfo==5)
					return ObjectType.Obj_Sawmill01;
			}

			return objType;
		}
	}
}
