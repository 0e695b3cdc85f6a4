/*
 * Exposes the most recently awakened instance through Instance. It shows or hides the mission
 * panel for Player.I.CurrentLevel, indexed from zero, so level 1 uses missions[0].
 */
using UnityEngine;
using DayD.LocalizationSystem;
using System.Collections.Generic;
using TimeManagerEngine;

namespace DayD.Mission
{
    public class DDMissionImplamentation : MonoBehaviour
    {
        public List<GameObject> missions;
        public static DDMissionImplamentation Instance;

        void Awake()
        {
            Instance = this;
        }

        public void OpenPanel()
        {
            missions[Player.I.CurrentLevel-1].SetActive(true);
        }

        public void ClosePanel()
        {
            missions[Player.I.CurrentLevel - 1].SetActive(false);
        }
    }
}
