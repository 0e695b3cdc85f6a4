/*
 * On Awake, finds the scene object named "DDText" and stores its UI Text; SetText then writes the
 * localized string for the given id into it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class DDLocalizationItem : MonoBehaviour 
	{
		public string stringId;
        private tk2dTextMesh textMesh;
        private UnityEngine.UI.Text currentText;

        private void Awake()
        {
            currentText = UnityEngine.GameObject.Find("DDText").GetComponent<UnityEngine.UI.Text>();
        }

        public void SetText (string _stringId)
		{
            currentText.text = LocalizationManager.GetLocalizedString(_stringId);
		}
	}
}
