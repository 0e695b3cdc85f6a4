/*
 * Builds the loading screen: a Loader given the MeshRenderer and the tk2dUIProgressBar of one
 * ProgressBar child.
 */
using TimeManagerEngine;
using UnityEngine;

namespace DayD.Example
{
	static class LoaderScene
	{
		public static void Build()
		{
			var loader = Kit.Obj("Loader");
			var bar = Kit.Obj("ProgressBar", loader);
			Kit.Add<Loader>(loader)
				.Set("progresRender", Kit.Add<MeshRenderer>(bar))
				.Set("progress", Kit.Add<tk2dUIProgressBar>(bar));
		}
	}
}
