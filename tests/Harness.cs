// Boots the game's scene table through the same frame loop as Play, with a fresh save folder and the
// CDN folder of this repository; tests then call the handlers a button would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected static readonly string CdnPath = FindCdn();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("CDN_PATH", CdnPath);
		Environment.SetEnvironmentVariable("DEVICE_PACKAGES", null);
		Scenes.Register();
		Restart();
	}

	/// <summary>stubs/cdn of this repository, found from this file's own path.</summary>
	static string FindCdn([System.Runtime.CompilerServices.CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(here)), "stubs", "cdn");
	}

	/// <summary>A fresh process: nothing alive, saved prefs read again from the save folder.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		PhotonNetwork.Reset();
		EtceteraAndroid.alertTitle = EtceteraAndroid.alertMessage = null;
		EtceteraAndroid.alertButtons = null;
	}

	/// <summary>Starts the game from the entry scene and runs frames for the given seconds.</summary>
	protected static void Boot(float seconds = 12f)
	{
		Engine.LoadNow(Scenes.Entry);
		Engine.Run(seconds);
	}

	/// <summary>A first start (left on the loading screen, before the tutorial hands out anything), then a
	/// saved game with the edit applied, then a fresh process.</summary>
	protected static void SaveGame(Action<DataManager> edit)
	{
		Boot(1f);
		DataManager data = Singleton<DataManager>.Instance;
		data.startMode = false;
		edit(data);
		data.SaveData();
		Quit();
	}

	/// <summary>Quits as the player would (prefs are written) and starts a fresh process.</summary>
	protected static void Quit()
	{
		Application.Quit();
		Restart();
	}

	public void Dispose()
	{
		Restart();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
