/*
 * Ids for the music tracks and the sound effects. The music_ entries come first, then the sound_
 * entries for buttons, awards, work, magic and creatures.
 */
namespace TimeManagerEngine
{
	public enum AudioClipId
	{
		music_main_menu,
		music_jungle,
		music_desert,
		music_ice,
		music_volcano,

		sound_btn_click,
		sound_achievement_earn,
		sound_mission_completed,
		sound_firework,
		sound_building,
		sound_worker_build,
		sound_worker_cut,
		sound_worker_mine,
		sound_farming_resources,
		sound_resources_picked,
		sound_well,
		sound_fight_fire,
		sound_druid_cast,
		sound_portal,
		sound_fern_opened,
		sound_raptor,
		sound_pterodactel,
		sound_archeopteryx,
		sound_repeater,
		sound_dino_afr,
		sound_dino_win,
		sound_dino_bos,
		sound_dino_bos_topot
	}
}
