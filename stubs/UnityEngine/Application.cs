// Stand-in for Unity's application services: Application (scene loading by name and index, paths),
// AsyncOperation, Time, Debug, Input, Screen, SystemInfo, PlayerPrefs (kept on disk) and WWW (local files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Level loads and Quit only record a request in EngineHost fields, and Time's values change
	/// only from inside the engine assembly, as their setters are internal.
	/// </summary>
	public enum RuntimePlatform
	{
		WindowsPlayer,
		OSXPlayer,
		LinuxPlayer,
		IPhonePlayer,
		Android,
		WindowsEditor
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Russian,
		Unknown
	}

	public static class Application
	{
		public static string companyName = "DefaultCompany";
		public static string productName = "DefaultProduct";

		/// <summary>
		/// Always LinuxPlayer here, whatever the host; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>As Unity on Linux: the language of the locale, LC_ALL else LANG (ru_RU.UTF-8 is Russian).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string locale = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(locale))
					locale = Environment.GetEnvironmentVariable("LANG") ?? "";
				switch (locale.Split('_', '.', '@')[0])
				{
				case "en": return SystemLanguage.English;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "ru": return SystemLanguage.Russian;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		/// <summary>As Unity on Linux: $XDG_CONFIG_HOME (else ~/.config)/unity3d/company/product.</summary>
		public static string persistentDataPath
		{
			get
			{
				string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(config))
					config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				string path = Path.Combine(config, "unity3d", companyName, productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			EngineHost.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(EngineHost.SceneIndex(name));
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { level = EngineHost.SceneIndex(name), progress = 0.9f };
			EngineHost.pendingAsync = op;
			return op;
		}

		public static void Quit()
		{
			EngineHost.quitRequested = true;
		}

		public static string lastOpenedURL { get; private set; }

		/// <summary>No browser here: the address is logged.</summary>
		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("Open URL: " + url);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		// As Unity's, the time is kept in double (timeAsDouble): a long session's float time does not drift.
		public static double timeAsDouble { get; internal set; }
		public static float time { get { return (float)timeAsDouble; } }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}

		/// <summary>
		/// Warnings and errors are written like plain logs with no type of their own, unlike Unity,
		/// which logs them as warnings or errors.
		/// </summary>
		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}
	}

	public enum KeyCode
	{
		None,
		Escape,
		O
	}

	/// <summary>No keyboard here: no key is ever down.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 800;
		public static bool fullScreen { get; private set; }

		/// <summary>
		/// A fixed pair of sizes; Unity lists the resolutions the monitor supports.
		/// </summary>
		public static Resolution[] resolutions
		{
			get { return new[] { new Resolution { width = 1280, height = 800 }, new Resolution { width = 1920, height = 1080 } }; }
		}

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
			fullScreen = fullscreen;
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}

	/// <summary>Kept as key=value lines in persistentDataPath/prefs.</summary>
	public static class PlayerPrefs
	{
		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "prefs"); }
		}

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(FilePath))
				return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
		}

		static void Write(Dictionary<string, string> prefs)
		{
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value.ToString();
			Write(prefs);
		}

		public static void DeleteKey(string key)
		{
			var prefs = Read();
			if (prefs.Remove(key))
				Write(prefs);
		}
	}

	/// <summary>Reads local files only (no network here).</summary>
	public class WWW : IDisposable
	{
		public readonly string text;
		public readonly byte[] bytes;
		public readonly string error;
		/// <summary>
		/// Always true, as the constructor has already read the file; Unity's WWW completes over
		/// later frames.
		/// </summary>
		public bool isDone { get { return true; } }

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(4, 4);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path))
			{
				bytes = File.ReadAllBytes(path);
				text = System.Text.Encoding.UTF8.GetString(bytes);
			}
			else
				error = "Cannot open " + url;
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		/// <summary>Nothing to release: the file is read whole when the WWW is made.</summary>
		public void Dispose()
		{
		}
	}
}
