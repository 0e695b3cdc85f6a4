/*
 * Plays the shared button-click sound each time the tk2dUIItem on the same GameObject reports a
 * click.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ButtonSound : MonoBehaviour {

        private tk2dUIItem item;

        private void Awake()
        {
            item = GetComponent<tk2dUIItem>();
            // Requires a tk2dUIItem on this GameObject; otherwise GetComponent returns null and
            // this subscription throws.
            item.OnClick += OnClick;
        }

        private void OnClick()
        {
            TimeManagerEngine.AudioManager.I.PlaySound(TimeManagerEngine.AudioClipId.sound_btn_click);
        }
    }
}
