/*
 * Makes a Unit whose work is a cast: it forces the stop-flag mode of AnimateWork, so work ends
 * when CastEffectEnded is called from the work panel timer or an animation event. It shows a meat
 * object while heading to a raptor. After work it shows an icon for the first resource in the
 * action reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;
using DD;
using DDay;

namespace TimeManagerEngine
{
	public class Wizard : Unit
	{
        [SerializeField] private GameObject meat;
		public ParticleSystem effect_cast;
		public AnimationClip castClip;
		public tk2dBaseSprite ico_res;
		BaseObject targetObject;

		protected override void Start()
		{
			base.Start();
			PlayAnimation(ActionType.Act_None, "idle");
			ico_res.gameObject.SetActive(false);

		}

		/// <summary>
		/// The meat object is shown only for raptor targets and is hidden again in OnWorkComplete.
		/// </summary>
		public override void StartRunToWorkObject(BaseObject objTowork) {
			targetObject = objTowork;
			if (targetObject.IsRaptor) {
                meat.SetActive(true);
			}

		

			ico_res.gameObject.SetActive(false);
			base.StartRunToWorkObject(objTowork);
		}

		protected override void OnWorkComplete()
		{

            if(meat.activeSelf) {
                meat.SetActive(false);
            }

            // This reward is used only to choose the icon. base.OnWorkComplete builds currReward
            // separately.
            ResourcesAmount reward = GameLogicManager.I.GetReward(currentAction, target);
			if (target.IsResource)
				AudioManager.I.PlaySound (AudioClipId.sound_resources_picked);

			if(reward.haveResources)
			{
				// Scans indices 0 through Res_Raptor in order. The first non-zero amount picks a
				// sprite named by the lowercase enum name.
				for (int i=0; i<=(int)ResourceType.Res_Raptor; i++) {
					if (reward[i] != 0) {
						ico_res.SetSprite(((ResourceType)i).ToString().ToLower());
						break;
					}
				}

				ico_res.gameObject.SetActive(true);
				needToReturnHomeAfterWork = true;
			}



			base.OnWorkComplete();
		}

		protected override IEnumerator AnimateWork(float duration, Action callback)
		{
			if (target.IsCrossbowPterodactel)
				target.transform.GetComponent<AtlasPicker>().PlayAnimation("crossbow_attack");
			if (target.IsArcheopteryx)
				target.transform.GetComponent<AtlasPicker>().PlayAnimation("catapult_attack");

			// Set before calling the base so the base coroutine takes the branch that waits for
			// needToStopWork.
			objectToWorkHaveAnimation = true;

			if (currWorkPanel != null)
				currWorkPanel.TimerCallEvent = CastEffectEnded;

			return base.AnimateWork(duration, callback);
		}

		public void SpawnCastEffect()
		{
			// The effect copy is placed 10 units lower on z than the target and destroyed after 4
			// seconds. Sleepyhead and Troll targets start their death animation after a scheduled
			// delay of 1.
			var spweneffect = UnityEngine.Object.Instantiate (effect_cast.gameObject).GetComponent<ParticleSystem> ();
			spweneffect.transform.position = target.transform.position + new Vector3 (0, 0, -10);
			spweneffect.gameObject.SetActive (true);
			spweneffect.Clear ();
			spweneffect.Play ();
			UnityEngine.Object.Destroy (spweneffect.gameObject, 4);

			if (target is Sleepyhead)
				Schedule.Action (() => (target as Sleepyhead).PlayDeathAnim(), 1, true);
			if (target is Troll)
				Schedule.Action (() => (target as Troll).PlayDeathAnim(), 1, true);
		}

		public void CastEffectEnded()
		{
			needToStopWork = true;
		}

		public override float GetAnimationSpeed(int animNameHash)
		{
			// Stretches the cast clip over the boosted action time. Example: a 2-second clip with
			// action time 6 and coefficient 1.5 gives 2 / 4 = 0.5.
			if (animNameHash == Animator.StringToHash("Base Layer.druidCast")) {
				float actionTimeForWizard = ObjectsDataManager.I.GetActionTime (target.ObjectType, currentAction) / BoostsManager.I.WorkSpeedCoeff;
				return castClip.length/actionTimeForWizard;
			}
			else
				return base.GetAnimationSpeed(animNameHash);
		}


		/// <summary>
		/// Build, upgrade and removal all use druidCast; any other action uses the base choice.
		/// </summary>
		protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null) {
			string result = null;
			if (action == ActionType.Act_Obj_Build || 
				action == ActionType.Act_Obj_Upgrade || 
				action == ActionType.Act_Obst_Remove) {
				result = "druidCast";
			}

			if (string.IsNullOrEmpty (result)) {
				result = base.GetAnimationNameAndEnableObjects (action, animName);
			}
			return result;
		}
	}
}
