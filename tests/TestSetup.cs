using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	/// <summary>Unity's persistentDataPath (and so the saved profiles) goes to a fresh temporary folder.</summary>
	[ModuleInitializer]
	internal static void Init()
	{
		// A new folder for every run, so no profile saved by an earlier run is read back.
		string config = Path.Combine(Path.GetTempPath(), "dayd-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(config);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
	}
}
