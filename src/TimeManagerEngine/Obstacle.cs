/*
 * Sets up map obstacles by kind in Init, reading additionalInfo_1 and additionalInfo_2 as options
 * for each kind. Creature kinds are flipped, and big creatures get a hidden child obstacle and
 * scaled work points. Some kinds have their option values overwritten, and flying creatures get an
 * animated child with the whole obstacle mirrored and shifted. Ferns spawn an animated fern child
 * whose "IsOpened" animator flag, read by IsOpened, is set by FernOpened. FernIdle clears the flag
 * again after 30 s of game time.
 */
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

		/// <summary>
		/// Returns false until a fern child has been created, so non-fern obstacles report closed.
		/// </summary>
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
				GetComponent<MeshCollider>().enabled = false;
			}
			if (IsDinosaur || IsDinosaurBos || IsFatso || GameConsts.IsRaptor(objType))
			{
				// additionalInfo_2 is the facing option for these creature kinds.
				gameObject.GetComponent<Flip2DObj>().FlipObject(additionalInfo_2);
			}
			if (IsFatso || IsDinosaur)
			{
				// The child is an invisible, non-colliding instance of the obstacle prefab; for
				// fatso it sits 33 units to the right.
				Transform fatso = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				fatso.parent = transform;
				fatso.localPosition = Vector3.zero;
				fatso.name = "Fatso";
				if (IsFatso)
				{
					fatso.localPosition = Vector3.right * 33f;
					// Work points are spread wider for bigger creatures: 1.5× for fatso, 2× for
					// dinosaur and dinosaur boss.
					transform.Find("WorkPoints").localScale = new Vector3(1.5f, 1.5f, 1f);
				}
				else if (IsDinosaur)
				{
					fatso.localScale = new Vector3(1.5f, 1.5f, 1f);
					transform.Find("WorkPoints").localScale = new Vector3(2f, 2f, 1f);
				}
				fatso.GetComponent<Collider>().enabled = false;
				fatso.GetComponent<MeshRenderer>().enabled = false;
				// Facing option 1 also mirrors the child on x.
				if (additionalInfo_2 == 1)
				{
					Vector3 localScale = fatso.localScale;
					localScale.x *= -1f;
					fatso.localScale = localScale;
				}
			}
			if (IsDinosaurBos)
			{
				transform.Find("WorkPoints").localScale = new Vector3(2f, 2f, 1f);
			}
			// These kinds override the option values given to them. Paint and gate force
			// additionalInfo_1 to 1, bridge 02 and 03 force additionalInfo_2 to 1 and 2, and
			// repeater forces additionalInfo_1 to 2.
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
				// The fern child sits 20 units back on z and replaces the obstacle's own renderer.
				// additionalInfo_1 selects one of three tilts, and any other value keeps the
				// prefab's rotation.
				Transform fern = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_fern).transform;
				fern.parent = transform;
				fern.localPosition = new Vector3(0f, 0f, 20f);
				fern.name = "fern";
				GetComponent<Renderer>().enabled = false;
				if (additionalInfo_1 == 1)
				{
					fern.localEulerAngles = new Vector3(15f, 180f, 330f);
				}
				else if (additionalInfo_1 == 2)
				{
					fern.localEulerAngles = new Vector3(15f, 180f, 15f);
				}
				else if (additionalInfo_1 == 3)
				{
					fern.localEulerAngles = new Vector3(15f, 180f, 60f);
				}
				fernAnimator = fern.gameObject.GetComponent<Animator>();

                    Transform idleParticles = fern.Find("IdleParticles");
				if (idleParticles)
				{
                    ParticleSystem particles = idleParticles.GetComponent<ParticleSystem>();
					if (particles)
					{
						// startRotation is in radians: variant 1 uses -0.5236 (-30°) and variant 3
						// uses 0.2618 (15°).
						switch (additionalInfo_1)
						{
						case 1:
							particles.startRotation = -0.52359879f;
							break;
						case 2:
							particles.startRotation = 0f;
							break;
						case 3:
							particles.startRotation = 0.2617994f;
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
				Transform pterodactyl = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				pterodactyl.parent = transform;
				pterodactyl.name = "pterodactel";
				// The whole obstacle is mirrored and moved 150 left and down. The child, mirrored
				// again under the mirrored parent, ends up unmirrored.
				transform.localScale = new Vector3(-1f, 1f, 1f);
				transform.localPosition -= new Vector3(150f, 150f, 0f);
                    pterodactyl.GetComponent<DDay.AtlasPicker>().PlayAnimation("pterodactyl_idle", true);
				pterodactyl.GetComponent<Collider>().enabled = false;
				pterodactyl.localPosition = new Vector3(-150f, 150f, -100f);
				pterodactyl.localScale = new Vector3(-1f, 1f, 1f);
				if (additionalInfo_2 == 1)
				{
					// Facing option 1 undoes the mirror and shifts 300 right, a net 150 right of
					// the original spot.
					transform.position += Vector3.right * 300f;
					transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			if (IsArcheopteryx)
			{
				// Same setup as the pterodactyl, but with the archaeopteryx idle animation.
				Transform archeopteryx = Object.Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_obstacle).transform;
				archeopteryx.parent = transform;
				archeopteryx.name = "archeopteryx";
				transform.localScale = new Vector3(-1f, 1f, 1f);
				transform.localPosition -= new Vector3(150f, 150f, 0f);
                    archeopteryx.GetComponent<DDay.AtlasPicker>().PlayAnimation("archaeopteryx_idle", true);
				archeopteryx.GetComponent<Collider>().enabled = false;
				archeopteryx.localPosition = new Vector3(-150f, 150f, -100f);
				archeopteryx.localScale = new Vector3(-1f, 1f, 1f);
				if (additionalInfo_2 == 1)
				{
					transform.position += Vector3.right * 300f;
					transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}

		/// <summary>
		/// Opening disables the collider, takes the obstacle out of its path point's objects and
		/// hides the path blocker.
		/// </summary>
		public void FernOpened()
		{
			wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_fern_opened);
			fernAnimator.SetBool(kIsOpenedBoolName, true);
			GetComponent<MeshCollider>().enabled = false;
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Remove(this);
			}
			renderer_pathBlocker.gameObject.SetActive(false);
		}

		/// <summary>
		/// Adds game time frame by frame until 30 s pass, then reverses FernOpened: it clears the
		/// animator flag, turns the collider back on and returns the obstacle to its path point's
		/// objects.
		/// </summary>
		private IEnumerator FernIdle()
		{
            float maxTime = 30f;
            float currentTime = 0f;
            while (currentTime < maxTime)
            {
				currentTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
				yield return null;
            }
            fernAnimator.SetBool(kIsOpenedBoolName, false);
			GetComponent<MeshCollider>().enabled = true;
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Add(this);
			}
		}
	}
}
