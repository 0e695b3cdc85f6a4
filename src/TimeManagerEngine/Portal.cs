/*
 * Paired teleport portals. Each portal pairs in Init through a static waiting list, matching
 * another portal with the same additionalInfo_1 and additionalInfo_2. A portal with
 * additionalInfo_1 equal to 1 starts inactive. Activating either portal activates both, and once
 * active, HandleMoveableObjectEnteredOtherPortal moves an object to this portal's work point and
 * plays effects at both portals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Portal : BaseBuilding
	{
		/// <summary>
		/// Portals still waiting for a partner; set back to null when emptied.
		/// </summary>
		private static List<Portal> portalsHaventOtherPortal = null;

		[HideInInspector]
		public bool isActivated;

		private Portal otherPortal;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite("portal_green_disabled");
			if (Player.I.snow == 1)
			{
                tk2dSprite sprite = GetComponent<tk2dSprite>();
				// Switching objectsAtlas here makes later sprite changes use the snow atlas too.
				sprite.Collection = GetComponent<DDay.AtlasPicker>().ObjectsAtlasSnow;
				objectsAtlas = GetComponent<DDay.AtlasPicker>().ObjectsAtlasSnow;
				spriteObject.SetSprite("portal_green_disabled_snow");
			}
			isActivated = (additionalInfo_1 != 1);
			spriteObject.ForceCreateCollider();
			if (otherPortal == null)
			{
				FindOtherPortal();
			}
		}

		private void FindOtherPortal()
		{
			if (portalsHaventOtherPortal != null)
			{
				// The first portal of a pair waits in the list, and the second links both ways and
				// removes it. A third portal with the same values would wait unpaired.
				otherPortal = portalsHaventOtherPortal.FirstOrDefault((Portal x) => x.additionalInfo_1.Equals(additionalInfo_1) && x.additionalInfo_2.Equals(additionalInfo_2));
				if (otherPortal != null)
				{
					otherPortal.otherPortal = this;
					portalsHaventOtherPortal.Remove(otherPortal);
					if (portalsHaventOtherPortal.Count == 0)
					{
						portalsHaventOtherPortal = null;
					}
					return;
				}
			}
			if (portalsHaventOtherPortal == null)
			{
				portalsHaventOtherPortal = new List<Portal>();
			}
			portalsHaventOtherPortal.Add(this);
		}

		public void Activate()
		{
			if (isActivated)
			{
                return;
			}
			Activate(true);
		}

		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
		{
			if (isActivated)
			{
				// Keeps the object's own z so its depth stays unchanged.
				obj.transform.position = new Vector3(fakeWorkPoint.visualPoint.position.x, fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);
				CreateUnitTeleportedEffect();
				otherPortal.CreateUnitTeleportedEffect();
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_portal);
			}
		}

		private void CreateUnitTeleportedEffect()
		{
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
            // Plays the clip whose name equals the current sprite name, so each sprite state needs
            // a matching clip.
            animator.DefaultClipId = animator.GetClipIdByName(GetComponent<tk2dSprite>().CurrentSprite.name);
			animator.Play();
			effectPos = transform.position;
			effectPos.z -= 20f;
			effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
		}

		private void Activate(bool activateOtherPortal)
		{
			isActivated = true;
			// Strips "_disabled" from the current sprite name: "portal_green_disabled_snow"
			// becomes "portal_green_snow".
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_disabled", string.Empty));
			spriteObject.ForceCreateCollider();
			if (activateOtherPortal)
			{
				// Passing false stops the partner from calling back into this portal.
				otherPortal.Activate(false);
			}
		}
	}
}
