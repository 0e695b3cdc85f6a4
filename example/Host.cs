/*
 * Registers the scene builders once, loads the main menu and runs the engine, then carries out
 * text commands against the live objects: click, type, wait and show. Each command finds its
 * target by the slash-joined transform path that PathOf builds. Click and type then run the engine
 * half a second more so the scene settles. An exception from any command becomes an "error:" line
 * rather than ending the input loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// The scenes by name and build index, and the commands: click, type, wait, show.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// The step passed to every EngineHost.Run call here: thirty steps per second of game time.
		/// </summary>
		const float FRAME = 1f / 30f;
		// Frames run after a click or a typed text, so that windows finish their animations.
		const float AFTER_INPUT = 0.5f;
		/// <summary>
		/// Keeps a second Start call from adding the scenes again; it only reloads MainMenu and
		/// runs.
		/// </summary>
		static bool registered;

		public static void Start()
		{
			if (!registered)
			{
				EngineHost.AddScene("Loader", LoaderScene.Build);
				EngineHost.AddScene("MainMenu", MainMenuScene.Build);
				EngineHost.AddScene("MetaMap", () => MetaMapScene.Build(false));
				EngineHost.AddScene("SecondaryMetaMap", () => MetaMapScene.Build(true));
				EngineHost.AddScene("Game_temp", GameScene.Build);
				// Each iteration captures its own comics name, so each builder gets its own scene
				// name.
				foreach (string comics in new[] { "Comics01", "Comics02", "Comics03", "Comics04", "Comics05", "SecondaryComics01", "SecondaryComics02" })
					EngineHost.AddScene(comics, () => ComicsScene.Build(comics));
				registered = true;
			}
			Application.companyName = "solrozo";
			Application.productName = "DayD";
			Application.LoadLevel("MainMenu");
			// Runs 1.5 seconds so the menu exists before the first command is read.
			EngineHost.Run(1.5f, FRAME);
		}

		public static void Execute(string line, TextWriter output)
		{
			// Splits into at most three parts, so "type Root/Field hello world" keeps "hello
			// world" whole. Blank lines yield no words and are ignored.
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			try
			{
				Execute(words, output);
			}
			catch (Exception e)
			{
				// A command missing its path, a bad wait number or a non-numeric "#n" ends up
				// here.
				output.WriteLine("error: " + e.Message);
			}
		}

		static void Execute(string[] words, TextWriter output)
		{
			switch (words[0])
			{
			case "click":
				Click(words[1], output);
				break;
			case "type":
				var input = Find<tk2dUITextInput>(words[1], output);
				if (input != null)
				{
					// With no text given, the input is cleared.
					input.Text = words.Length > 2 ? words[2] : "";
					EngineHost.Run(AFTER_INPUT, FRAME);
				}
				break;
			case "wait":
				// Invariant culture makes "0.5" parse the same under any locale.
				EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FRAME);
				break;
			case "show":
				Show(output);
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
			}
		}

		/// <summary>
		/// The object at the path among these; "path#n" is the n-th of several objects at that path, as `show` numbers them.
		/// </summary>
		static GameObject Find(string path, IEnumerable<Transform> among)
		{
			// Uses the last '#', so "Menu/Play#2" gives base "Menu/Play" and n = 2, the second
			// match. Fewer matches, or n below 1, give null.
			int hash = path.LastIndexOf('#');
			string basePath = hash < 0 ? path : path.Substring(0, hash);
			int n = hash < 0 ? 1 : int.Parse(path.Substring(hash + 1));
			return among.Where(t => PathOf(t) == basePath).Select(t => t.gameObject).ElementAtOrDefault(n - 1);
		}

		static IEnumerable<Transform> All()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>();
		}

		static IEnumerable<Transform> Clickables()
		{
			return All().Where(t => Clickable(t.gameObject));
		}

		static void Click(string path, TextWriter output)
		{
			// Clickables are searched first so "#n" counts the way show numbers them. The fallback
			// to all objects lets a path that matches only a non-clickable object get a "disabled"
			// or "not clickable" answer instead of "nothing at".
			GameObject go = Find(path, Clickables()) ?? Find(path, All());
			if (go == null)
			{
				output.WriteLine("nothing at " + path);
				return;
			}
			var spriteButton = go.GetComponent<tk2dSpriteButton>();
			if (spriteButton != null && spriteButton.ButtonState == tk2dSpriteButton.eButtonState.kDisabled)
			{
				output.WriteLine("disabled: " + path);
				return;
			}
			if (!Clickable(go))
			{
				output.WriteLine("not clickable: " + path);
				return;
			}
			var item = go.GetComponent<tk2dUIItem>();
			var button = go.GetComponent<UnityEngine.UI.Button>();
			// An object with both a tk2dUIItem and a Button is clicked through the item.
			if (item != null)
				item.SimulateClick();
			else if (button != null)
				button.onClick.Invoke();
			else
			{
				output.WriteLine("nothing to click at " + path);
				return;
			}
			EngineHost.Run(AFTER_INPUT, FRAME);
		}

		static T Find<T>(string path, TextWriter output) where T : Component
		{
			GameObject go = Find(path, All());
			T component = go == null ? null : go.GetComponent<T>();
			if (component == null)
				output.WriteLine("no " + typeof(T).Name + " at " + path);
			return component;
		}

		static void Show(TextWriter output)
		{
			output.WriteLine("scene " + Application.loadedLevelName);
			foreach (var text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
				output.WriteLine("text " + PathOf(text.transform) + ": " + text.text);
			foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
				output.WriteLine("text " + PathOf(text.transform) + ": " + text.text);
			foreach (var sprite in UnityEngine.Object.FindObjectsOfType<tk2dBaseSprite>())
				if (sprite.CurrentSprite.name != "")
					output.WriteLine("sprite " + PathOf(sprite.transform) + ": " + sprite.CurrentSprite.name);
			foreach (var input in UnityEngine.Object.FindObjectsOfType<tk2dUITextInput>())
				output.WriteLine("input " + PathOf(input.transform) + ": " + input.Text);
			foreach (var image in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>())
				if (image.sprite != null)
					output.WriteLine("image " + PathOf(image.transform) + ": " + image.sprite.name);
			foreach (var group in Clickables().GroupBy(PathOf))
			{
				// A path with one clickable is listed bare; several get "#1", "#2"… so each line
				// can be passed back to click.
				if (group.Count() == 1)
					output.WriteLine("click " + group.Key);
				else
					for (int i = 1; i <= group.Count(); i++)
						output.WriteLine("click " + group.Key + "#" + i);
			}
		}

		/// <summary>
		/// As Unity's input: an object whose collider is off is not hit by a click.
		/// </summary>
		static bool Clickable(GameObject go)
		{
			var collider = go.GetComponent<Collider>();
			return (go.GetComponent<tk2dUIItem>() != null || go.GetComponent<UnityEngine.UI.Button>() != null) && (collider == null || collider.enabled);
		}

		public static string PathOf(Transform t)
		{
			// Builds the path from the root down, for example "Canvas/Menu/Play".
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}
	}
}
