/*
 * Maps string ids to English text, loaded on first use from a tab-separated file in streaming
 * assets; a null or unknown id is returned as it is.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> strings;

		public static string GetLocalizedString(string id)
		{
			if (strings == null)
				Load();
			string localized;
			if (id != null && strings.TryGetValue(id, out localized))
				return localized;
			return id;
		}

		static void Load()
		{
			strings = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization/English.txt")))
			{
				int tab = line.IndexOf('\t');
				// Skips lines with no tab or an empty id; a repeated id keeps its last line.
				if (tab > 0)
					strings[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
			}
		}
	}
}
