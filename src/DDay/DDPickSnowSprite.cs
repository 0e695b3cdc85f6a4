/*
 * When the player's snow setting equals 1, swaps this tk2d sprite for the one named with "_snow"
 * appended.
 */
using UnityEngine;

namespace DDay
{
    public class DDPickSnowSprite : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            if(TimeManagerEngine.Player.I.snow == 1)
            {
                tk2dSprite sprite = GetComponent<tk2dSprite>();
                sprite.SetSprite(sprite.CurrentSprite.name + "_snow");
            }
        }
    }
}
