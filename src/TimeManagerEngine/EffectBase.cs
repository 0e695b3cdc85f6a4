using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// An effect that EffectManager makes from its prefab: it plays its clip (its Animation's, its sprite animator's) once
	/// and then tells OnFinishEffect. It runs in real time, so that it ends while the game is paused too.
	/// </summary>
	public class EffectBase : MonoBehaviour
	{
		/// <summary>
		/// The type of effect this prefab makes.
		/// </summary>
		public EffectType type;

		public event System.Action OnFinishEffect;

		public bool IsPlaying { get; protected set; }

		bool destroyOnFinish;

		float timeLeft;

		/// <summary>
		/// Plays the effect for the length of its clip; when it ends, it is destroyed if asked, else put aside to be played again.
		/// </summary>
		public virtual void Play(bool destroyOnFinish)
		{
			this.destroyOnFinish = destroyOnFinish;
			// who listened to the effect's last play does not hear this one
			OnFinishEffect = null;
			IsPlaying = true;
			timeLeft = 0f;
			Animation anim = GetComponent<Animation>();
			if (anim != null && anim.clip != null)
			{
				anim.Play();
				timeLeft = anim.clip.length;
			}
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			if (animator != null && animator.DefaultClip != null)
			{
				animator.Play();
				timeLeft = Mathf.Max(timeLeft, animator.DefaultClip.frameCount / animator.DefaultClip.fps);
			}
		}

		protected virtual void Update()
		{
			if (!IsPlaying)
				return;
			timeLeft -= AppTimer.I.guiDTime;
			if (timeLeft <= 0f)
				Finish();
		}

		protected void Finish()
		{
			IsPlaying = false;
			if (OnFinishEffect != null)
				OnFinishEffect();
			if (destroyOnFinish)
				Destroy(gameObject);
			else
				gameObject.SetActive(false);
		}
	}
}
