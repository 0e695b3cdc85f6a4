/*
 * Awards achievements by listening to events from the player, game logic, task, boost and enemy
 * singletons. Each handler tests a condition and passes an achievement type to EarnAchievement.
 * EarnAchievement marks the type in Player.I.achievements, queues it for display and saves, and
 * any call may also grant the AllTrophies award once enough entries are set. Update shows the
 * queued awards through the panel, one at a time. Handlers are subscribed only while trophies are
 * enabled in ProjectSettings, and every handler that acts returns early unless
 * Player.I.HigthComplexity is true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager> {

        /// <summary>
        /// Awards waiting to be shown, in the order they were earned; Update takes them from the
        /// front.
        /// </summary>
        private List<AchievementType> showList = new List<AchievementType>();

        [HideInInspector]
        public List<AchievementType> earnedList = new List<AchievementType>();

        public GameAchievementPanel panel;
            
        /// <summary>
        /// Loop indices and tallies are kept as fields; each method that uses one resets it first,
        /// so no value carries over between calls.
        /// </summary>
        private int i;
        private int j;
        private int n;
        private int counter;
        private int earnedCount;
        
        

        /// <summary>
        /// Subscribes only when trophies are enabled, so with the flag off no handler runs and no
        /// achievement can be earned.
        /// </summary>
        public override void DoAwake()
        {
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;
                wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged += Handleevent_taskChanged;
                wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted += Handleevent_tasksCompleted;
                wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed += Handleevent_boostUsed;
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement += Handleevent_gremlinWasDestroied;
            }
        }

        public override void DoDestroy()
        {
            // Mirrors DoAwake. Each local singleton is checked with Inited before unsubscribing,
            // so one that is already gone is not touched; Player.I is used without a check.
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;

                if (wqLocalSingletonBehaviour<GameLogicManager>.Inited)
                {
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
                }

                if (wqLocalSingletonBehaviour<TaskManager>.Inited)
                {
                    wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged -= Handleevent_taskChanged;
                    wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted -= Handleevent_tasksCompleted;
                }

                if (wqLocalSingletonBehaviour<BoostsManager>.Inited)
                {
                    wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed -= Handleevent_boostUsed;
                }

                if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
                {
                    wqLocalSingletonBehaviour<EnemyManager>.I.gremlinAchievement -= Handleevent_gremlinWasDestroied;
                }
            }

            base.DoDestroy();
        }

    	// Update is called once per frame
    	void Update () {
            
            // Shows at most one queued award per frame, and only while the panel is idle, so
            // awards earned together appear one after another.
            if (showList.Count > 0 && panel.IsAnimate == false)
            {
                panel.Show(showList[0]);
                showList.RemoveAt(0);
            }
    	}

        


        /// <summary>
        /// An entry below 1 counts as unearned. Setting it to 1 makes later calls for the same type
        /// skip the queueing, so duplicates never reach the panel. The all-trophies check and Save
        /// still run on every call.
        /// </summary>
        private void EarnAchievement(AchievementType type)
        {
            if(Player.I.achievements[(int)type] < 1)
            {
                Player.I.achievements[(int)type] = 1;
                showList.Add(type);
                earnedList.Add(type);
            }

            CheckAllTrophieEarned();

            Player.I.Save();
        }

        private void CheckAllTrophieEarned()
        {
            // Skipped once AllTrophies is set. Otherwise it counts every entry at 1 or more;
            // AllTrophies is still below 1 here, so it is not part of the tally. For example, with
            // 19 other entries set, earnedCount is 19 and AllTrophies is awarded.
            if(Player.I.achievements[(int)AchievementType.AllTrophies] < 1)
            {
                earnedCount = 0;

                for (j = 0; j < Player.I.achievements.Length; j++)
                {
                    if (Player.I.achievements[j] >= 1)
                        earnedCount++;
                }

                if (earnedCount >= 19)
                {
                    Player.I.achievements[(int)AchievementType.AllTrophies] = 1;
                    showList.Add(AchievementType.AllTrophies);
                    earnedList.Add(AchievementType.AllTrophies);
                }
            }
        }


        void Handleevent_gremlinWasDestroied()
        {
            if (Player.I.HigthComplexity == false)
                return;

            EarnAchievement(AchievementType.MusicLover);
        }

        private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
        }

        void Handleevent_afterObjectCreated(BaseObject obj)
        {
            if (Player.I.HigthComplexity == false)
                return;

            if (GameConsts.IsProductionBuilding(obj.ObjectType))
            {
                EarnAchievement(AchievementType.Builder);
            }

            if (GameConsts.IsTimeMashine03(obj.ObjectType))
            {
                EarnAchievement(AchievementType.TimeMashine);
            }
        }

        void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {
            if (Player.I.HigthComplexity == false)
                return;
             
            // Destroying a bonfire or signal fire earns Lifeguard, and an object that also passes
            // IsObstacle earns Sinker in the same call.
            if(GameConsts.IsBonfire(obj.ObjectType) || GameConsts.IsObst_Signalfire(obj.ObjectType))
            {
                EarnAchievement(AchievementType.Lifeguard);
            }

            if(GameConsts.IsObstacle(obj.ObjectType))
            {
                EarnAchievement(AchievementType.Sinker);
            }

            // TRexBoss also needs additionalInfo_1 to be 0 on the destroyed object; any other
            // value skips this award.
            if(GameConsts.IsDinosaurBos(obj.ObjectType) && obj.additionalInfo_1 == 0)
            {
                EarnAchievement(AchievementType.TRexBoss);
            }
        }

        void Handleevent_taskChanged()
        {
            if (Player.I.HigthComplexity == false)
                return;

            // Walks every task slot, and a slot counts as complete once its have amount reaches
            // its required amount. taskType, taskAmount and taskHaveAmount are indexed in
            // parallel, so they must have the same length. This runs on every task change, so a
            // completed Spread or Funcs task calls EarnAchievement, and so Save, each time.
            for(i = 0; i < wqLocalSingletonBehaviour<TaskManager>.I.taskType.Length; i++)
            {
                if(wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] <= wqLocalSingletonBehaviour<TaskManager>.I.taskHaveAmount[i])
                {
                    if(wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.Spread)
                    {
                        EarnAchievement(AchievementType.Wizard);
                    }

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.Funcs)
                    {
                        EarnAchievement(AchievementType.Repeater);
                    }
                }
            }
        }

        void Handleevent_tasksCompleted()
        {
            if (Player.I.HigthComplexity == false)
                return;

            // Counts the levels with three or more stored stars across indices 0 to MAX_LEVEL - 1.
            counter = 0;
            for(n = 0; n < Player.MAX_LEVEL; n++)
            {
                if (Player.I.levelStars[n] >= 3)
                    counter++;
            }

            // CurrentLevel is read as 1-based here (index CurrentLevel - 1), so it must be at
            // least 1. The current level is added once when its stored stars are below 3 but
            // currStarsAmount is 3 or more, so it is not counted twice. For example, 14 stored
            // three-star levels plus a new three-star result give 15, which earns Expert01.
            if(Player.I.CurrentLevel <= Player.MAX_LEVEL && Player.I.levelStars[Player.I.CurrentLevel - 1] < 3 && Player.I.currStarsAmount >= 3)
            {
                counter++;
            }

            // The thresholds add up, so a count of 30 earns both Expert01 and Expert02 in one
            // call.
            if (counter >= 15)
            {
                EarnAchievement(AchievementType.Expert01);
            }

            if (counter >= 30)
            {
                EarnAchievement(AchievementType.Expert02);
            }

            if (counter >= 50)
            {
                EarnAchievement(AchievementType.Expert03);
            }

            // The level thresholds are checked independently. Reaching level 50 awards
            // FathersDaughter and all four Pac awards, and EarnAchievement skips any of them
            // already set.
            if (Player.I.CurrentLevel >= 50)
            {
                EarnAchievement(AchievementType.FathersDaughter);
            }

            if (Player.I.CurrentLevel >= 13)
            {
                EarnAchievement(AchievementType.FirstPac);
            }

            if (Player.I.CurrentLevel >= 25)
            {
                EarnAchievement(AchievementType.SecondPac);
            }

            if (Player.I.CurrentLevel >= 39)
            {
                EarnAchievement(AchievementType.ThirdPac);
            }

            if (Player.I.CurrentLevel >= 50)
            {
                EarnAchievement(AchievementType.FourthPac);
            }
        }

        void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            if (Player.I.HigthComplexity == false)
                return;

            // None and any boost not listed here earn nothing.
            switch (boostType)
            {
                case BoostsManager.BoostType.None:
                    break;
                case BoostsManager.BoostType.FreezeTime:
                    EarnAchievement(AchievementType.TimeMasters);
                    break;
                case BoostsManager.BoostType.MovementSpeed:
                    EarnAchievement(AchievementType.Pupil);
                    break;
                case BoostsManager.BoostType.WorkSpeed:
                    EarnAchievement(AchievementType.Boatman);
                    break;
                default:
                    break;
            }
        }
    }
}
