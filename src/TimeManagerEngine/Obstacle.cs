using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Obstacle : BaseMapObject
	{
		private const string kIsOpenedBoolName = "IsOpened";

		public Renderer renderer_pathBlocker;

		[HideInInspector]
		public ObjectType creator;

		private Animator fernAnimator;

		public bool IsOpened
		{
			get
			{
				if (fernAnimator == null)
				{
					return false;
				}
				return fernAnimator.GetBool(kIsOpenedBoolName);
			}
		}

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.ForceCreateCollider();
			if (GameConsts.IsTrex2(objType))
			{
				base.GetComponent<MeshCollider>().enabled = false;
			}
			if (IsDinosaur || IsDinosaurBos || IsFatso || GameConsts.IsRaptor(objType))
			{
				base.gameObject.GetComponent<Flip2DObj>().FlipObject(additionalInfo_2);
			}
			if (IsFatso || IsDinosaur)
			{
				Transform transform = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				transform.parent = base.transform;
				transform.localPosition = Vector3.zero;
				transform.name = "Fatso";
				if (IsFatso)
				{
					transform.localPosition = Vector3.right * 33f;
					base.transform.Find("WorkPoints").localScale = new Vector3(1.5f, 1.5f, 1f);
				}
				else if (IsDinosaur)
				{
					transform.localScale = new Vector3(1.5f, 1.5f, 1f);
					base.transform.Find("WorkPoints").localScale = new Vector3(2f, 2f, 1f);
				}
				transform.GetComponent<Collider>().enabled = false;
				transform.GetComponent<MeshRenderer>().enabled = false;
				if (additionalInfo_2 == 1)
				{
					Vector3 localScale = transform.localScale;
					localScale.x *= -1f;
					transform.localScale = localScale;
				}
			}
			if (IsDinosaurBos)
			{
				base.transform.Find("WorkPoints").localScale = new Vector3(2f, 2f, 1f);
			}
			if (IsPaint || IsGate)
			{
				additionalInfo_1 = 1;
			}
			if (GameConsts.IsObst_Bridge02(objType))
			{
				additionalInfo_2 = 1;
			}
			if (GameConsts.IsObst_Bridge03(objType))
			{
				additionalInfo_2 = 2;
			}
			if (IsFern)
			{
				renderer_pathBlocker.gameObject.SetActive(true);
				Transform transform2 = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_fern).transform;
				transform2.parent = base.transform;
				transform2.localPosition = new Vector3(0f, 0f, 20f);
				transform2.name = "fern";
				GetComponent<Renderer>().enabled = false;
				if (additionalInfo_1 == 1)
				{
					transform2.localEulerAngles = new Vector3(15f, 180f, 330f);
				}
				else if (additionalInfo_1 == 2)
				{
					transform2.localEulerAngles = new Vector3(15f, 180f, 15f);
				}
				else if (additionalInfo_1 == 3)
				{
					transform2.localEulerAngles = new Vector3(15f, 180f, 60f);
				}
				fernAnimator = transform2.gameObject.GetComponent<Animator>();

                    Transform transform3 = transform2.Find("IdleParticles");
				if ((bool)transform3)
				{
                    ParticleSystem component = transform3.GetComponent<ParticleSystem>();
					if ((bool)component)
					{
						switch (additionalInfo_1)
						{
						case 1:
							component.startRotation = -0.52359879f;
							break;
						case 2:
							component.startRotation = 0f;
							break;
						case 3:
							component.startRotation = 0.2617994f;
							break;
						}
					}
				}
			}
			if (IsRepeater)
			{
				additionalInfo_1 = 2;
			}
			if (IsCrossbowPterodactel)
			{
				Transform transform4 = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				transform4.parent = base.transform;
				transform4.name = "pterodactel";
				base.transform.localScale = new Vector3(-1f, 1f, 1f);
				base.transform.localPosition -= new Vector3(150f, 150f, 0f);
                    transform4.GetComponent<DDay.AtlasPicker>().PlayAnimation("pterodactyl_idle", true);
				transform4.GetComponent<Collider>().enabled = false;
				transform4.localPosition = new Vector3(-150f, 150f, -100f);
				transform4.localScale = new Vector3(-1f, 1f, 1f);
				if (additionalInfo_2 == 1)
				{
					base.transform.position += Vector3.right * 300f;
					base.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			if (IsArcheopteryx)
			{
				Transform transform5 = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				transform5.parent = base.transform;
				transform5.name = "archeopteryx";
				base.transform.localScale = new Vector3(-1f, 1f, 1f);
				base.transform.localPosition -= new Vector3(150f, 150f, 0f);
                    transform5.GetComponent<DDay.AtlasPicker>().PlayAnimation("archaeopteryx_idle", true);
				transform5.GetComponent<Collider>().enabled = false;
				transform5.localPosition = new Vector3(-150f, 150f, -100f);
				transform5.localScale = new Vector3(-1f, 1f, 1f);
				if (additionalInfo_2 == 1)
				{
					base.transform.position += Vector3.right * 300f;
					base.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}

		public void FernOpened()
		{
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_fern_opened);
			fernAnimator.SetBool("IsOpened", true);
			base.GetComponent<MeshCollider>().enabled = false;
			if (objectPathPoint != null)
			{
				base.objectPathPoint.PointObjects.Remove(this);
			}
			renderer_pathBlocker.gameObject.SetActive(false);
		}

		private IEnumerator FernIdle()
		{
            float maxTime = 30f;
            float currentTime = 0f;
            while (currentTime < maxTime)
            {
				currentTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
				yield return null;
            }
            fernAnimator.SetBool("IsOpened", false);
			GetComponent<MeshCollider>().enabled = true;
			if (objectPathPoint != null)
			{
				base.objectPathPoint.PointObjects.Add(this);
			}
		}
	}
}
