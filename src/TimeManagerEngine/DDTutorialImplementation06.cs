/*
 * Leaves the movement-speed boost with almost no cooldown on wake, then moves on one step when the
 * boost coefficient differs from 1 or the tutorial button is clicked.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class DDTutorialImplementation06 : TutorialImplementation
    {
        bool firstStep = true;

        protected override void Awake()
        {
            base.Awake();
            BoostsManager.I.boosts[BoostsManager.BoostType.MovementSpeed].RemainingCooldownTime = 0.1f;
        }

        void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            this.ObjButton_Clicked(btn);
            this.Next();
        }

        void Update()
        {
            // если возникла боевая ситуация - выходим из этого шага, т.к. буст не понадобился
            if (firstStep && BoostsManager.I.MovementSpeedCoeff != 1)
            {
                HideCurrent();
                Next();
                // Cleared so that later frames with a changed coefficient do not call Next again.
                firstStep = false;
            }
        }
    }
}
