/*
 * Shows the localized string for a serialized id on this object's text component, refreshing at
 * Start and whenever the id is assigned.
 */
using UnityEngine;

using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class LocalizationItem : MonoBehaviour 
    {

        [SerializeField]
        private string stringId;

        public string StringId
        {
            set
            {
                // Assigning the id re-applies the text at once, so no separate refresh call is
                // needed.
                stringId = value;
                Localize();
            }

            get { return stringId; }
        }


        private void Start()
        {
            Localize();	
        }

        private void Localize()
        {
            tk2dTextMesh tempText = GetComponent<tk2dTextMesh>();

            // A tk2d text mesh takes priority; the UI Text is used only when none is attached.
            if (tempText != null)
            {
                tempText.text = LocalizationManager.GetLocalizedString(stringId);
                tempText.Commit();
            } else 
            {
                Text tempUIText = GetComponent<Text>();

                // With neither component present, nothing changes.
                if (tempUIText)
                    tempUIText.text = LocalizationManager.GetLocalizedString(stringId);
            }
        }
    }
}
