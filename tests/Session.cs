using System;
using System.IO;
using System.Linq;
using DayD.Example;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game as example/'s host does: typed commands on the scenes it builds.
/// </summary>
static class Session
{
	/// <summary>No saved profiles.</summary>
	public static void NoProfiles()
	{
		// Every save file under XDG_CONFIG_HOME is deleted before Load, so Load finds none.
		foreach (string file in Directory.GetFiles(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "player_config.dat", SearchOption.AllDirectories))
			File.Delete(file);
		PlayerProfile.I.Load();
	}

	/// <summary>No saved profiles: the game starts as on a first launch, in the main menu.</summary>
	public static void FirstLaunch()
	{
		NoProfiles();
		Host.Start();
	}

	/// <summary>A first launch, then a profile made in the new player window.</summary>
	public static void NewPlayer(string name)
	{
		FirstLaunch();
		Do("type MainMenu/Windows/NewPlayerPanel/NameInput " + name, "click MainMenu/Windows/NewPlayerPanel/Ok");
	}

	/// <summary>A new player who has seen the first comics goes from the menu to the map.</summary>
	public static void ToMap(string name = "Anna")
	{
		NewPlayer(name);
		// Marking the first comics as seen makes Play reach the map after 4 seconds.
		Player.I.comicsShowed[0] = 1;
		Do("click MainMenu/BottomPanel/Play", "wait 4");
		Assert.Equal("MetaMap", Application.loadedLevelName);
	}

	/// <summary>A new player plays the level from the map: the game scene is loaded and its start panel open.</summary>
	public static void ToLevel(int level)
	{
		ToMap();
		// MaxAvailableLevel is set before CurrentLevel.
		Player.I.MaxAvailableLevel = level;
		Player.I.CurrentLevel = level;
		Do("click MetaMap/BottomPanel/Play", "wait 9");
		Assert.Equal("Game_temp", Application.loadedLevelName);
	}

	/// <summary>The level is started: the start panel's and the start message's Ok are clicked.</summary>
	public static void PlayLevel(int level)
	{
		ToLevel(level);
		Do("click Game/GUI/Windows/StartPanel/Ok", "wait 1", "click Game/GUI/Windows/StartMessage/Ok");
	}

	/// <summary>The host's path of the object, numbered ("#n") where several stand at one path.</summary>
	public static string PathTo(Component c)
	{
		string path = Host.PathOf(c.transform);
		// The number is the 1-based index among transforms sharing the path. For example, the
		// third of three gets "#3".
		var same = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => Host.PathOf(t) == path).ToList();
		return same.Count == 1 ? path : path + "#" + (same.IndexOf(c.transform) + 1);
	}

	/// <summary>Clicks the map object as the host does.</summary>
	public static string Click(Component c)
	{
		return Do("click " + PathTo(c));
	}

	/// <summary>The level's objects of the type, in the order the level lists them.</summary>
	public static T[] Objects<T>(ObjectType type) where T : BaseObject
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(o => o.ObjectType == type).ToArray();
	}

	/// <summary>Runs the commands; returns what they printed, with the last show.</summary>
	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string command in commands)
			Host.Execute(command, output);
		// Any "error: " in the output fails the test, so a rejected command cannot pass silently.
		Assert.DoesNotContain("error: ", output.ToString());
		return output.ToString();
	}

	public static string Show()
	{
		return Do("show");
	}

	public static T Find<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	public static AudioSource[] AudioSources()
	{
		// Tests rely on this order: index 0 is menu or level music and index 1 is the extras
		// track.
		return AudioManager.I.GetComponents<AudioSource>();
	}
}
