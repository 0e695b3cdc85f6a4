using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ConfigData
	{
		public ODActionResourcesData costs;
		public ODActionResourcesData gives;
	}

	// config.tsv: a header row, then one row per action: its Act_Type_Raw name, what it costs
	// (food, wood, stone, gem, worker, fireman, wizard, humorist), what it gives (the same eight) and its time in seconds.
	public static class ConfigParser
	{
		const int COSTS_COLUMN = 1;
		const int GIVES_COLUMN = 9;
		const int TIME_COLUMN = 17;

		public static ConfigData GetConfigData(string text)
		{
			ConfigData data = new ConfigData();
			data.costs = new ODActionResourcesData();
			data.costs.actions_resources = new List<ODActionResources>();
			data.gives = new ODActionResourcesData();
			data.gives.actions_resources = new List<ODActionResources>();

			string[] rows = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 1; i < rows.Length; i++)
			{
				string[] cells = rows[i].Split('\t');
				data.costs.actions_resources.Add(ReadResources(cells, COSTS_COLUMN));
				data.gives.actions_resources.Add(ReadResources(cells, GIVES_COLUMN));
			}
			return data;
		}

		static ODActionResources ReadResources(string[] cells, int first)
		{
			ODActionResources res = new ODActionResources();
			res.name = cells[0];
			res.food = int.Parse(cells[first]);
			res.wood = int.Parse(cells[first + 1]);
			res.stone = int.Parse(cells[first + 2]);
			res.gem = int.Parse(cells[first + 3]);
			res.worker = int.Parse(cells[first + 4]);
			res.fireman = int.Parse(cells[first + 5]);
			res.wizard = int.Parse(cells[first + 6]);
			res.humorist = int.Parse(cells[first + 7]);
			res.time = int.Parse(cells[TIME_COLUMN]);
			return res;
		}
	}
}
