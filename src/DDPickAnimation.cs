/*
 * At start, when Player.I.snow is 1, replaces the sprite animator's default clip with the clip of
 * the same name plus "_snow", then plays it.
 */
using UnityEngine;

public class DDPickAnimation : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
        if (TimeManagerEngine.Player.I.snow == 1)
        {
            animator.DefaultClipId = animator.GetClipIdByName(animator.DefaultClip.name + "_snow");
        }

        animator.Play();
    }
}
