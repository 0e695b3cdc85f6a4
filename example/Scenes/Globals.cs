/*
 * Builds the objects shared by the game, main menu and map scenes, each of which calls this first.
 * These are an AudioManager filled from the AudioClipId enum, an AppTimer and ProjectSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// The global singletons (they keep themselves across scenes; a second copy destroys itself).
	/// </summary>
	static class Globals
	{
		public static void Build()
		{
			var ids = Enum.GetValues(typeof(AudioClipId)).Cast<AudioClipId>().ToList();
			// Ids are split by name prefix: music_ ids get 60-second clips, sound_ ids get
			// 1-second clips, and an id with neither prefix gets no entity.
			List<AudioClipEntity> music = ids.Where(id => id.ToString().StartsWith("music_")).Select(id => Entity(id, 60f)).ToList();
			Kit.Add<AudioManager>(Kit.Obj("AudioManager"))
				.Set("soundAudioClipEntities", ids.Where(id => id.ToString().StartsWith("sound_")).Select(id => Entity(id, 1f)).ToList())
				.Set("musicAudioClipEntities", music)
				.Set("extrasMusicAudioClipEntities", new List<AudioClipEntity>(music))
				.Set("gameMusicIds", music.Select(m => m.Id).Where(id => id != AudioClipId.music_main_menu).ToList());
			Kit.Add<AppTimer>(Kit.Obj("AppTimer"));
			Kit.Add<ProjectSettings>(Kit.Obj("ProjectSettings"));
		}

		static AudioClipEntity Entity(AudioClipId id, float seconds)
		{
			return new AudioClipEntity { Id = id, TargetAudioClip = Kit.Clip(id.ToString(), seconds) };
		}
	}
}
