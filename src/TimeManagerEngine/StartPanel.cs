/*
 * Fills the level start window each time it is enabled with a title, intro text, a world picture
 * chosen by level range and the level's task list. On OK it hides itself and opens the mission and
 * game panels.
 */
using UnityEngine;
using DayD.Mission;

namespace TimeManagerEngine
{
	public class StartPanel : wqWindowCustomClip
	{
		public Animation _boosts;
		public tk2dTextMesh textTitle;
		public tk2dTextMesh startLevelText;
		public tk2dSpriteCollectionData startPicturesAtlas;
		public tk2dBaseSprite startPictureSprite;
		public tk2dTextMesh[] tasks;
		
		private int i;
		
		void OnEnable()
		{
			textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
			textTitle.Commit();
			
			// Level numbers are padded to two digits, so level 7 reads the key start_txt_level07.
			startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level" + Player.Instance.CurrentLevel.ToString("00"));
			startLevelText.Commit();
			
			string atlasName;
			
			// Boundaries are inclusive: level 13 uses sp_world01, 14 uses sp_world02, 26 uses
			// sp_world03, and 39 and above use sp_world04.
			if(Player.I.CurrentLevel <= 13)
				atlasName = "sp_world01";
			else if(Player.I.CurrentLevel <= 25)
				atlasName = "sp_world02";
			else if(Player.I.CurrentLevel <= 38)
				atlasName = "sp_world03";
			else
				atlasName = "sp_world04";
			
			startPictureSprite.SetSprite(startPicturesAtlas,atlasName);
			
			
			for(i = 0; i < TaskManager.Instance.taskType.Length; i++)
			{
				// Each row starts hidden and is shown only when its task type is known. The tasks
				// array needs at least as many entries as taskType.
				tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
				
				if(TaskManager.Instance.taskType[i] != (int)TaskType.Task_Unknown)
				{
					tasks[i].text = "^c620F"
									+ LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i]))
									+ "^c00DF"
									+ " (" + TaskManager.Instance.taskAmount[i] + ")";
					tasks[i].Commit();
					
					tasks[i].gameObject.transform.parent.gameObject.SetActive(true);
				}
			}
		}
		
		public void OnButtonOk_Click()
		{
			if (_boosts != null) {
				_boosts.Play("boosts_show");
			}
			
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this, true, false);
            DDMissionImplamentation.Instance.OpenPanel();
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.ShowGamePanel();
		}
	}
}
