/*
 * Keeps the current player's settings and progress. Player is a facade: most of its properties
 * read and write PlayerProfile.I.data, and per-player values come from the ids dictionary entry
 * keyed by data.selectedId. Resources and reserved firemen live only in Player's memory.
 * PlayerProfile loads GameData from a binary file in a folder chosen by operating system, and it
 * falls back to defaults when the file is absent or a SerializationException occurs.
 * PlayerProfileBinder limits which types that read may create. Setters change memory only: disk is
 * written by Save, which SaveLevelData and AddPlayer call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TimeManagerEngine
{
	public class Player
	{
		public const int MAX_IDS = 6;
		public const int MIN_LEVEL = 1;
		public const int MAX_LEVEL = 50;
		public const int MAX_STARS = 3;
		public const int MAX_COMICS = 9;

		private int firemanReserved = 0;
		public int snow = 0;

		[HideInInspector]
		public bool OneBrainIsContain = false;

		public int currStarsAmount = 0;

		#region Event
		public event System.Action<ResourcesAmount> event_resourcesAmountChanged;
		public event System.Action<bool> event_tutorialSkippedChanged;
		public event System.Action<string> event_selectedIdChanged;
		public event System.Action event_sound_volume_changed;
		public event System.Action event_music_volume_changed;
		public event System.Action event_tutorial_enabled_changed;
		#endregion

		/// <summary>
		/// Resource counts are held only here, not in GameData, so they are not saved with the
		/// profile.
		/// </summary>
		ResourcesAmount resourcesHave = new ResourcesAmount();
		#region Instance

		/// <summary>
		/// Built when the type is first used. Its constructor calls Load, which reaches
		/// PlayerProfile, whose own initializer also loads the file.
		/// </summary>
		private static Player instance = new Player();

		string nextScene = "Game_temp";
		private Player() {
			Load();
		}

		public static Player Instance { get { return instance; } }

		public static Player I { get { return instance; } }

		public string NextScene
		{
			get { return nextScene; }
			set{ nextScene = value; }
		}

		public int lastPlayedLevel { get; set; }

		/// <summary>
		/// Returns the live dictionary. The per-player members below index it with selectedId
		/// directly, so they need a selected id that exists in it.
		/// </summary>
		private Dictionary<string, PlayerData> currentIDS()
		{
			return PlayerProfile.I.data.ids;
		}

		public void SaveLevelData()
		{
			var currentIDS = this.currentIDS();
			
			// Level n uses index n-1, and the stored star count can only rise, so replaying with
			// fewer stars keeps the best. New players start at -1, so any result of 0 or more is
			// stored.
			if (currentIDS[PlayerProfile.I.data.selectedId].levelStars[currentIDS[PlayerProfile.I.data.selectedId].currentLevel - 1] < currStarsAmount)
				currentIDS[PlayerProfile.I.data.selectedId].levelStars[currentIDS[PlayerProfile.I.data.selectedId].currentLevel - 1] = currStarsAmount;	
			Save();
		}
		#endregion

		#region Properties

		public ResourcesAmount ResourcesHave
		{
			get { return resourcesHave; }
			set { resourcesHave = value; }
		}

		public int FiremanReseved
		{
			get { return firemanReserved; }
			set { firemanReserved = value; }
		}

		public bool IsMuteMusic
		{
			get { return PlayerProfile.I.data.musicVolume == 0; }
			// Unmuting sets 100, not the volume held before muting.
			set { MusicVolume = value ? 0 : 100; }
		}

		public bool IsMuteSound
		{
			get { return PlayerProfile.I.data.soundVolume == 0; }
			set { SoundVolume = value ? 0 : 100; }
		}

		public int MusicVolume
		{
			get { return PlayerProfile.I.data.musicVolume; }
			set
			{
				// Clamped to 0..100, and the event fires even if the value did not change.
				PlayerProfile.I.data.musicVolume = Mathf.Clamp(value, 0, 100);
				if (event_music_volume_changed != null)
					event_music_volume_changed();
			}
		}

		public int SoundVolume
		{
			get { return PlayerProfile.I.data.soundVolume; }
			set
			{
				PlayerProfile.I.data.soundVolume = Mathf.Clamp(value, 0, 100);
				if (event_sound_volume_changed != null)
					event_sound_volume_changed();
			}
		}

		public int CurrentLevel
		{
			get
			{
				var currentIDS = this.currentIDS();
				return currentIDS[PlayerProfile.I.data.selectedId].currentLevel;
			}
			set
			{
				var currentIDS = this.currentIDS();
				// Clamped to 1..MAX_LEVEL. MaxAvailableLevel gets the unclamped value, but that
				// setter clamps too: for example, 60 stores currentLevel 50 and raises
				// maxAvailableLevel to 50.
				currentIDS[PlayerProfile.I.data.selectedId].currentLevel = value;
				if (currentIDS[PlayerProfile.I.data.selectedId].currentLevel < MIN_LEVEL)
					currentIDS[PlayerProfile.I.data.selectedId].currentLevel = MIN_LEVEL;

				if (currentIDS[PlayerProfile.I.data.selectedId].currentLevel > MAX_LEVEL)
					currentIDS[PlayerProfile.I.data.selectedId].currentLevel = MAX_LEVEL;

				MaxAvailableLevel = value;
			}
		}

		public bool HigthComplexity
		{
			get
			{
				return PlayerProfile.I.data.higthComplexity;
			}
			set
			{
				PlayerProfile.I.data.higthComplexity = value;
			}
		}

		public int MaxAvailableLevel
		{
			get
			{
				var currentIDS = this.currentIDS();
				if (currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel < Player.MAX_LEVEL || I.isGameBought)
					return currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel;
				else
					return Player.MAX_LEVEL;
			}
			set
			{
				var currentIDS = this.currentIDS();
				// The stored value only rises and is then kept within 1..MAX_LEVEL. For example,
				// stored 5 with value 3 stays 5, and stored 0 with value 0 becomes 1.
				if (value > currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel)
					currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel = value;

				if (currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel < 1)
					currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel = 1;

				if (currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel > MAX_LEVEL)
					currentIDS[PlayerProfile.I.data.selectedId].maxAvailableLevel = MAX_LEVEL;
			}
		}

		public bool Fullscreen
		{
			get { return PlayerProfile.I.data.fullscreen; }
			set
			{
				// Ignored on Android and iPhone. Full screen uses the last entry of
				// Screen.resolutions, and windowed mode uses 1280x800.
				if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					PlayerProfile.I.data.fullscreen = value;
					if (PlayerProfile.I.data.fullscreen)
						Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, true);
					else
						Screen.SetResolution(1280, 800, false);
				}
			}
		}
		
		public bool SystemCursor
		{
			get { return PlayerProfile.I.data.systemCursor; }
			set
			{
				if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					PlayerProfile.I.data.systemCursor = value;
				}
			}
		}

		public int[] achievements
		{
			get
			{
				return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].achievements;
			}
		}

		public int[] levelStars
		{
			get
			{
				var currentIDS = this.currentIDS();
				return currentIDS[PlayerProfile.I.data.selectedId].levelStars;
			}
		}

		public int[] levelUnlock
		{
			get
			{
				var currentIDS = this.currentIDS();
				return currentIDS[PlayerProfile.I.data.selectedId].levelUnlock;
			}
		}

		public bool isGameBought
		{
			get
			{
				return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought;
			}

			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought = value;

			}
		}

		public int[] comicsShowed
		{
			get
			{
				var currentIDS = this.currentIDS();
				return currentIDS[PlayerProfile.I.data.selectedId].comicsShowed;
			}
		}
		
		/// <summary>
		/// A live key collection, so players added later show up in it.
		/// </summary>
		public ICollection<string> Ids
		{
			get
			{
				var currentIDS = this.currentIDS();
				return currentIDS.Keys;
			}
		}

		public bool TutorialEnabled
		{
			get
			{
				return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled; 
			}
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled = value;
				if (event_tutorial_enabled_changed != null)
					event_tutorial_enabled_changed();
			}
		}

		public string SelectedId
		{
			get
			{
				var currentIDS = this.currentIDS();
				// A null or unknown id is replaced by the last key in the dictionary's enumeration
				// order, and that key is stored. With no players, the stored value is returned
				// unchanged.
				if (PlayerProfile.I.data.selectedId == null || !currentIDS.ContainsKey(PlayerProfile.I.data.selectedId))
				{
					if(currentIDS.Count != 0)
						PlayerProfile.I.data.selectedId = currentIDS.Keys.LastOrDefault();
				}
				return PlayerProfile.I.data.selectedId;
			}
			set
			{
				// No check that the id exists, and listeners get the new value as given.
				PlayerProfile.I.data.selectedId = value;
				if (event_selectedIdChanged != null)
					event_selectedIdChanged(value);
			}
		}
		#endregion
		
		/// <summary>
		/// A missing object maps to Vector3.zero, which the overload below treats as showing no
		/// effect.
		/// </summary>
		public void AddResources(ResourcesAmount resources, BaseMapObject obj = null)
		{
			AddResources(resources, obj == null ? Vector3.zero : obj.transform.position);
		}
		
		public void AddResources(ResourcesAmount resources, Vector3 effPos)
		{
			resourcesHave.AddResources(resources);
			if (event_resourcesAmountChanged != null)
				event_resourcesAmountChanged(resourcesHave);
			
			// A zero position doubles as "no effect", so effects are only spawned for nonzero
			// positions.
			if (effPos != Vector3.zero)
			{
				var eff = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_ResourceGroup);
				EffectResourcesGroup effResGroup = eff.gameObject.GetComponent<EffectResourcesGroup>();
				effResGroup.Play(resources, effPos, EffectType.kEffect_FlyUpResurces);
			}
		}

		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, BaseMapObject obj = null)
		{
			return DecreaseResources(resourcesToDecrease, obj == null ? Vector3.zero : obj.transform.position);
		}
		
		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, Vector3 effPos)
		{
			// When the decrease reports failure, entries 0 through 7 are raised to at least 0.
			// Listeners are notified and the effect plays whether or not it succeeded.
			bool wasDecreased = resourcesHave.DecreaseResources(resourcesToDecrease, true);
			if (!wasDecreased)
			{
				for (int i = 0; i < 8; ++i)
					resourcesHave[i] = Mathf.Max(0, resourcesHave[i]);
			}
			if (event_resourcesAmountChanged != null)
				event_resourcesAmountChanged(resourcesHave);
			
			if(effPos != Vector3.zero)
			{
				var eff = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_ResourceGroup);
				EffectResourcesGroup effResGroup = eff.gameObject.GetComponent<EffectResourcesGroup>();
				effResGroup.Play(resourcesToDecrease, effPos, EffectType.kEffect_FallDownResource);
			}
			return wasDecreased;
		}

		public void Load()
		{
			PlayerProfile.I.Load();
			// Goes through the Fullscreen setter, so on desktop loading also applies the saved
			// resolution mode.
			Fullscreen = PlayerProfile.I.data.fullscreen;
		}
		
		public void Save()
		{
			PlayerProfile.I.Save();
		}

		public void AddPlayer(string name)
		{
			int i;
			// Builds two PlayerData entries with the same defaults: every level's stars at -1, the
			// first 10 levels unlocked, 20 achievement slots, MAX_COMICS comic flags, tutorial on,
			// and current and max level 1. One goes into ids and the other into easy, under the
			// same name.
			var newPlayer = new PlayerData();
			newPlayer.levelStars = new int[MAX_LEVEL];
			for (i = 0; i < MAX_LEVEL; i++)
				newPlayer.levelStars[i] = -1;

			newPlayer.levelUnlock = new int[MAX_LEVEL];
			for (i = 0; i < MAX_LEVEL; i++)
			{
				if (i < 10)
					newPlayer.levelUnlock[i] = 1;
				else
					newPlayer.levelUnlock[i] = 0;
			}

			newPlayer.achievements = new int[20];
			for (i = 0; i < 20; i++)
				newPlayer.achievements[i] = 0;

			newPlayer.comicsShowed = new int[MAX_COMICS];
			for (i = 0; i < MAX_COMICS; i++)
				newPlayer.comicsShowed[i] = 0;

			newPlayer.isGameBought = false;
			newPlayer.tutorialEnabled = true;
			newPlayer.currentLevel = 1;
			newPlayer.maxAvailableLevel = 1;
			i = 0;
			var newPlayerEasy = new PlayerData();
			newPlayerEasy.levelStars = new int[MAX_LEVEL];
			for (i = 0; i < MAX_LEVEL; i++)
				newPlayerEasy.levelStars[i] = -1;
			
			newPlayerEasy.levelUnlock = new int[MAX_LEVEL];
			for (i = 0; i < MAX_LEVEL; i++)
			{
				if (i < 10)
					newPlayerEasy.levelUnlock[i] = 1;
				else
					newPlayerEasy.levelUnlock[i] = 0;
			}
			
			newPlayerEasy.achievements = new int[20];
			for (i = 0; i < 20; i++)
				newPlayerEasy.achievements[i] = 0;
			
			newPlayerEasy.comicsShowed = new int[MAX_COMICS];
			for (i = 0; i < MAX_COMICS; i++)
				newPlayerEasy.comicsShowed[i] = 0;

			newPlayerEasy.isGameBought = false;
			newPlayerEasy.tutorialEnabled = true;
			newPlayerEasy.currentLevel = 1;
			newPlayerEasy.maxAvailableLevel = 1;
			
			// Dictionary.Add throws on a name already present. ids is added before easy, and
			// selection and saving happen only after both succeed.
			PlayerProfile.I.data.ids.Add(name, newPlayer);
			
			if(PlayerProfile.I.data.easy == null)
			{
				PlayerProfile.I.data.easy = new Dictionary<string, PlayerData>();
			}
			
			PlayerProfile.I.data.easy.Add(name, newPlayerEasy);
			
			// Goes through the SelectedId setter, so event_selectedIdChanged fires for the new
			// player.
			SelectedId = name;

			lastPlayedLevel = 0;
			Save();
		}

		public void DeletePlayer()
		{
			// Removes the selected player from both dictionaries. The two assignments that follow
			// each fire event_selectedIdChanged, and the second, from easy, sets the final
			// selection. With no players left, LastOrDefault gives null. Nothing is saved here.
			PlayerProfile.I.data.ids.Remove(PlayerProfile.I.data.selectedId);
			PlayerProfile.I.data.easy.Remove(PlayerProfile.I.data.selectedId);

			SelectedId = PlayerProfile.I.data.ids.Keys.LastOrDefault();
			SelectedId = PlayerProfile.I.data.easy.Keys.LastOrDefault();
		}

		public void SelectPlayer(string name)
		{
			SelectedId = name;
		}
	}

	public class PlayerProfile
	{
		private static PlayerProfile instance = new PlayerProfile();
		
		private string _configPath;
		private string _gameStudioName = "solrozo";
		private string _productName = "DayDThroughTime_SURVEY";

		private PlayerProfile()
		{
			Load();
		}

		public static PlayerProfile Instance { get { return instance; } }
		
		public static PlayerProfile I { get { return instance; } }


		public GameData data;

		public void Load()
		{
			// The path is computed once and cached for later Load and Save calls.
			if (string.IsNullOrEmpty(_configPath))
				_configPath = GetConfigPath();
			data = null;
			if (File.Exists(_configPath + "/player_config.dat"))
			{
				var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				binaryFormatter.Binder = new PlayerProfileBinder();
				using (var file = File.Open(_configPath + "/player_config.dat", FileMode.Open))
				{
					// Only SerializationException is caught here, and it leaves data null so the
					// defaults below are used. I/O errors and a failed cast still propagate.
					try { data = (GameData)binaryFormatter.Deserialize(file); }
					catch (System.Runtime.Serialization.SerializationException) { }
				}
			}
			if (data == null)
			{
				// Defaults: volumes 50, full screen, empty selectedId, banner on, empty player
				// dictionaries, and higthComplexity true from its field initializer.
				data = new GameData();
				data.musicVolume = 50;
				data.soundVolume = 50;
				data.fullscreen = true;
				data.selectedId = string.Empty;
				
				data.isBannerEnabled = true;
				data.ids = new Dictionary<string, PlayerData>();
				
				data.easy = new Dictionary<string, PlayerData>();
			}
		}
		
		public void Save()
		{
			if (string.IsNullOrEmpty(_configPath))
				_configPath = GetConfigPath();
			if (!Directory.Exists(_configPath))
				Directory.CreateDirectory(_configPath);
			var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// File.Create replaces any existing file, so each save rewrites the whole profile.
			var file = File.Create(_configPath + "/player_config.dat");
			Debug.Log(_configPath + "/player_config.dat");
			binaryFormatter.Serialize(file, data);
			file.Close();
		}

		private string GetConfigPath()
		{
			// Chooses the folder by substring match on SystemInfo.operatingSystem. XP gets a fixed
			// shared folder, and 7, Vista and 10 go three levels up from persistentDataPath into
			// Roaming under studio and product folders. Any other system uses persistentDataPath
			// as is.
			if (SystemInfo.operatingSystem.Contains("Windows XP"))
				return "C:/Documents and Settings/All Users/Application Data/" + _gameStudioName + "/" + _productName;
			if (SystemInfo.operatingSystem.Contains("Windows 7") || SystemInfo.operatingSystem.Contains("Windows Vista") || SystemInfo.operatingSystem.Contains("Windows 10"))
				return Application.persistentDataPath + @"/../../../Roaming/" + _gameStudioName + "/" + _productName;
			return Application.persistentDataPath;
		}
	}
	/// <summary>
	/// Lets the saved profile bring back only the types it is made of, so that a replaced file makes no other object.
	/// </summary>
	class PlayerProfileBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Compared against Type.ToString(), which writes generic arguments in square brackets, so
		/// entries must match that form exactly.
		/// </summary>
		static readonly string[] profileTypes = {
			"TimeManagerEngine.GameData",
			"TimeManagerEngine.PlayerData",
			"System.Collections.Generic.Dictionary`2[System.String,TimeManagerEngine.PlayerData]",
			"System.Collections.Generic.KeyValuePair`2[System.String,TimeManagerEngine.PlayerData]",
			"System.Collections.Generic.GenericEqualityComparer`1[System.String]" };

		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			// A type that cannot be resolved or is not listed raises SerializationException, the
			// exception type that PlayerProfile.Load catches.
			if (type == null || !profileTypes.Contains(type.ToString()))
				throw new System.Runtime.Serialization.SerializationException(typeName + " is no part of a player's profile");
			return type;
		}
	}
	/// <summary>
	/// One player's saved progress. AddPlayer sizes the arrays, and -1 in levelStars marks a level
	/// with no result yet.
	/// </summary>
	[System.Serializable]
	public class PlayerData
	{
		public bool tutorialEnabled;
		
		public int currentLevel;
		
		public int maxAvailableLevel;
		
		public int[] levelStars;
		
		public int[] achievements;
		
		public int[] comicsShowed;
		
		public int[] levelUnlock;
		
		public bool isGameBought;
	}
	/// <summary>
	/// The whole saved profile. ids and easy hold one entry per player name. Field initializers run
	/// for new GameData() but not when BinaryFormatter restores an instance, since it skips
	/// constructors, so restored fields take their values from the file.
	/// </summary>
	[System.Serializable]
	public class GameData
	{
		public int musicVolume;
		public int soundVolume;
		public bool fullscreen;
		public bool systemCursor;
		public string selectedId;
		public bool isBannerEnabled;
		
		public bool higthComplexity = true;
		public Dictionary<string, PlayerData> ids = new Dictionary<string,PlayerData>();

		public Dictionary<string, PlayerData> easy = new Dictionary<string, PlayerData>();
	}
}
