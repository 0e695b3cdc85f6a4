using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	/// <summary>
	/// Stand-in for a comics scene: its own code is not part of this project. It shows the comics by name and
	/// its Skip button goes on to the map, as the comics do when they end.
	/// </summary>
	class ComicsScene : MonoBehaviour
	{
		public string nextScene;

		public static void Build(string name)
		{
			var comics = Kit.Obj("Comics");
			Kit.Sprite("Picture", comics, name.ToLower());
			Kit.Add<ComicsScene>(comics).nextScene = name.StartsWith("Secondary") ? "SecondaryMetaMap" : "MetaMap";
			Kit.Button("Skip", comics, comics, "Skip");
		}

		void Skip()
		{
			Player.I.NextScene = nextScene;
			Application.LoadLevel("Loader");
		}
	}
}
