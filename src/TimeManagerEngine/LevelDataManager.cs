/*
 * Loads the current level's JSON file, resets player state and the level managers, and passes each
 * part of the level to the manager that uses it. Start runs once as a coroutine. It sets game time
 * scale to zero, reads the file, picks music by level number and calls LoadLevel. LoadLevel clears
 * before it deserializes, applies the starting resources, then feeds tasks, the path graph,
 * objects, enemies and boosts, and signals level start last. IsBuildingPresent later answers from
 * the start condition's building counts.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace TimeManagerEngine
{
    public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
    {
        /// <summary>
        /// LoadLevel replaces this whole instance. The initial one exists so that levelData.Clear
        /// works before the first load.
        /// </summary>
        LDLevel levelData = new LDLevel();

        IEnumerator Start()
        {
            AppTimer.I.gameTimeScale = 0f;

            string filePath = string.Empty;
            string json = string.Empty;

            filePath = Path.Combine(Application.streamingAssetsPath, "Levels/level_" + Player.I.CurrentLevel.ToString("D2") + ".txt");

            // On Android the streaming assets path lies inside the packaged app and System.IO
            // cannot read it, so both mobile platforms fetch the file through WWW instead.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Prefixes a scheme only to a plain path, such as the one on iOS, so a path that
                // is already a URL does not get a second scheme.
                if(!filePath.Contains("://"))
                { 
                    filePath = "file://" + filePath;
                }

                WWW www = new WWW(filePath);
                yield return www;

                json = www.text;
                www.Dispose();
            }
            else
            {
                json = File.ReadAllText(filePath);
            }

            ClearLevel();
            levelData.Clear();

            AudioManager.I.StopAllTasks ();

            // The ranges do not overlap, so one track is picked: 13 and below is jungle, 14–25
            // desert, 26–38 ice and 39 up volcano. For example, level 25 plays desert and level 26
            // plays ice.
            if(Player.I.CurrentLevel <= 13)
                AudioManager.I.PlayMusic (AudioClipId.music_jungle);

            if(Player.I.CurrentLevel > 13 && Player.I.CurrentLevel <= 25)
                AudioManager.I.PlayMusic (AudioClipId.music_desert);

            if(Player.I.CurrentLevel > 25 && Player.I.CurrentLevel <= 38)
                AudioManager.I.PlayMusic (AudioClipId.music_ice);

            if(Player.I.CurrentLevel > 38)
                AudioManager.I.PlayMusic (AudioClipId.music_volcano);

            LoadLevel(json);
        }

        /// <summary>
        /// Only the level number changes here. RestartLevel in this class clears the ScheduleHelper
        /// task list and does not reload level data itself.
        /// </summary>
        public void PrevLevel()
        {
            Player.I.CurrentLevel--;

            RestartLevel();
        }

        public void NextLevel()
        {
            Player.I.CurrentLevel++;

            RestartLevel();
        }

        public void RestartLevel()
        {
            ScheduleHelper.I.ClearTaskList();
        }

        public void LoadLevel(string json)
        {
            ClearLevel();
            levelData.Clear();

            // Properties that are missing from the JSON keep the empty lists made by the LDLevel
            // constructor.
            levelData = JsonConvert.DeserializeObject<LDLevel>(json);

            // This must follow ClearLevel. ResourcesHave has been emptied by then, so the start
            // amounts are not merged with what the previous level left.
            InitStartParameters();

            TaskManager.I.LoadData(levelData.start_condition, levelData.end_condition, levelData.level_tasks);

            PathGraph.I.LoadData(levelData.path_points, levelData.path_joints);

            ObjectsManager.I.LoadData(levelData.objects);

            EnemyManager.I.LoadData(levelData.enemies);

            BoostsManager.I.LoadData(levelData.start_condition.availableBoosts);
            // Runs only after every manager has received its data.
            GameLogicManager.I.OnLevelStart();
        }

        /// <summary>
        /// Resets player counters and flags and clears the task, path, object and enemy managers
        /// before new data arrives.
        /// </summary>
        private void ClearLevel()
        {
            Player.I.ResourcesHave.Clear();
            Player.I.FiremanReseved = 0;
            Player.I.snow = 0;
			Player.I.OneBrainIsContain = false;

            TaskManager.I.ClearAll();
            PathGraph.I.ClearAll();
            ObjectsManager.I.ClearAll();
            EnemyManager.I.ClearAll();
        }

        private void InitStartParameters()
        {
            ResourcesAmount startResources = new ResourcesAmount();

            // Snow is set directly on the player. The other four amounts go through AddResources
            // as one ResourcesAmount, with null as the second argument.
            Player.I.snow = levelData.start_condition.snow;
            startResources.food = levelData.start_condition.food; 
            startResources.wood = levelData.start_condition.wood;
            startResources.stone = levelData.start_condition.stone;
            startResources.gem = levelData.start_condition.gem;

            Player.I.AddResources(startResources, null);
        }

        /// <summary>
        /// Each building family has one start-condition count, and tier N counts as present when
        /// that count is at least N. With house01 = 2, House01 and House02 return true and House03
        /// returns false. Fireman houses read barracks01 and wizard houses read magichouse01. Any
        /// type not listed returns false.
        /// </summary>
        public bool IsBuildingPresent (ObjectType objType)
        {
            switch (objType) 
            {
            case ObjectType.Obj_House01:
                return levelData.start_condition.house01 >= 1;
            case ObjectType.Obj_House02:
                return levelData.start_condition.house01 >= 2;
            case ObjectType.Obj_House03:
                return levelData.start_condition.house01 >= 3;

            case ObjectType.Obj_Mill01:
                return levelData.start_condition.mill01 >= 1;
            case ObjectType.Obj_Mill02:
                return levelData.start_condition.mill01 >= 2;
            case ObjectType.Obj_Mill03:
                return levelData.start_condition.mill01 >= 3;

            case ObjectType.Obj_Sawmill01:
                return levelData.start_condition.sawmill01 >= 1;
            case ObjectType.Obj_Sawmill02:
                return levelData.start_condition.sawmill01 >= 2;
            case ObjectType.Obj_Sawmill03:
                return levelData.start_condition.sawmill01 >= 3;

            case ObjectType.Obj_Quarry01:
                return levelData.start_condition.quarry01 >= 1;
            case ObjectType.Obj_Quarry02:
                return levelData.start_condition.quarry01 >= 2;
            case ObjectType.Obj_Quarry03:
                return levelData.start_condition.quarry01 >= 3;

            case ObjectType.Obj_Mine01:
                return levelData.start_condition.mine01 >= 1;
            case ObjectType.Obj_Mine02:
                return levelData.start_condition.mine01 >= 2;
            case ObjectType.Obj_Mine03:
                return levelData.start_condition.mine01 >= 3;

            case ObjectType.Obj_FiremanHouse01:
                return levelData.start_condition.barracks01 >= 1;
            case ObjectType.Obj_FiremanHouse02:
                return levelData.start_condition.barracks01 >= 2;
            case ObjectType.Obj_FiremanHouse03:
                return levelData.start_condition.barracks01 >= 3;

            case ObjectType.Obj_WizardHouse01:
                return levelData.start_condition.magichouse01 >= 1;
            case ObjectType.Obj_WizardHouse02:
                return levelData.start_condition.magichouse01 >= 2;
            case ObjectType.Obj_WizardHouse03:
                return levelData.start_condition.magichouse01 >= 3;

            case ObjectType.Obj_HumoristHouse01:
                return levelData.start_condition.humoristhouse01 >= 1;
            case ObjectType.Obj_HumoristHouse02:
                return levelData.start_condition.humoristhouse01 >= 2;
            case ObjectType.Obj_HumoristHouse03:
                return levelData.start_condition.humoristhouse01 >= 3;
            }	
            return false; 
        }
    }
}
