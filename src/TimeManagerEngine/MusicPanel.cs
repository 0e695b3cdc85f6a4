using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class MusicPanel : wqWindowCustomClip
	{
		public RectTransform container;
		public GameObject extrasMusicPrefab;

		void Start()
		{
			foreach(AudioClipEntity _item in AudioManager.Instance.extrasMusicAudioClipEntities)
			{
				GameObject _go = (GameObject)Instantiate(extrasMusicPrefab, container);
				ExtrasMusicButton _script = _go.GetComponentInChildren<ExtrasMusicButton>();
				_script.id = _item.Id;
				_script.localizationItem.StringId = _item.Id.ToString();
			}
		}

		public void OnButtonClick_Ok()
		{
			MetaMapManager.Instance.windowManager.HideWnd(this, true);
			AudioManager.Instance.StopPlayExtrasMusic();
		}

		public void OnButtonClick_Ok_InMainMenu()
		{
			MainMenuManager.Instance.windowManager.HideWnd(this, true);
			AudioManager.Instance.StopPlayExtrasMusic();
		}
	}
}
