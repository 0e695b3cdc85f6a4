/*
 * Holds one level's data as read from its JSON file: start and end conditions, tasks, grid cells,
 * path points and joints, placed objects, environment objects and enemies. LevelDataManager fills
 * it through JsonConvert, then hands each part to its manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class LDLevel
    {
        /// <summary>
        /// Every property starts as an empty instance. Clear can then run on a fresh level, and any
        /// property that the JSON leaves out stays an empty list instead of null.
        /// </summary>
        public LDLevel()
        {
            start_condition = new LDStartCondition();
            end_condition = new LDEndCondition();
            level_tasks = new List<LDTask>();

            grid_cells = new List<LDGridCell>();

            path_points = new List<LDPathPoint> ();
            path_joints = new List<LDPathJoint> ();

            objects = new List<LDObject>();
            env_objects = new List<LDEnvObject>();
            enemies = new List<LDEnemyInfo>();
        }

        public LDStartCondition start_condition
        {
            get;
            set;
        }

        public LDEndCondition end_condition
        {
            get;
            set;
        }

        public List<LDTask> level_tasks
        {
            get;
            set;
        }

        public List<LDGridCell> grid_cells
        {
            get;
            set;
        }

        public List<LDPathPoint> path_points
        {
            get;
            set;
        }

        public List<LDPathJoint> path_joints
        {
            get;
            set;
        }

        public List<LDObject> objects
        {
            get;
            set;
        }

        public List<LDEnvObject> env_objects
        {
            get;
            set;
        }

        public List<LDEnemyInfo> enemies
        {
            get;
            set;
        }

        /// <summary>
        /// Resets both conditions through their own Clear and empties every list. It needs each
        /// property to be non-null, which the constructor ensures until a setter replaces one.
        /// </summary>
        public void Clear()
        {
            start_condition.Clear();
            end_condition.Clear();
            level_tasks.Clear();

            grid_cells.Clear();

            path_points.Clear();
            path_joints.Clear();

            objects.Clear();
            env_objects.Clear();
            enemies.Clear();
        }
    }
}
