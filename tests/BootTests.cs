/*
 * Boots the game through the harness and checks where the boot ends: the tutorial on a first
 * start, the menu with a save, or the loading scene with one of the loader's panels up when a
 * check fails. The last test round-trips the save through the prefs encoder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	static SimpleLoader Loader { get { return UnityEngine.Object.FindObjectOfType<SimpleLoader>(); } }

	/// <summary>Of the loader's four panels, only the given one is shown (null: none is).</summary>
	static void OnlyShown(UIPanel shown)
	{
		SimpleLoader l = Loader;
		// Every panel other than the one given must be hidden, so a boot that showed two panels
		// fails here.
		foreach (UIPanel p in new[] { l.versionUpdatePanel, l.serverCheckPanel, l.blockUserPanel, l.crackUserPanel })
			Assert.Equal(p == shown, p.gameObject.activeSelf);
	}

	[Fact]
	public void FirstStartGoesToTutorialAndASavedGameToTheMenu()
	{
		// Two seconds is still inside the loading scene with no check panel up; ten more seconds
		// reach the tutorial.
		Boot(2f);
		Assert.Equal("LoadScene", Application.loadedLevelName);
		OnlyShown(null);
		Engine.Run(10f);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Singleton<DataManager>.Instance.startMode);
		Quit();

		SaveGame(data => data.gameDataACT.gold = 4321);
		Boot();
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(Singleton<DataManager>.Instance.startMode);
		Assert.Equal(4321, (int)Singleton<DataManager>.Instance.gameDataACT.gold);
	}

	[Fact]
	public void ABlockedNameStopsTheBoot()
	{
		SaveGame(data => data.gameData.userGameData.userName = "BlockedUser");
		Boot();
		Assert.Equal("LoadScene", Application.loadedLevelName);
		OnlyShown(Loader.blockUserPanel);
	}

	[Fact]
	public void ANewerVersionOnTheCdnStopsTheBoot()
	{
		string cdn = Path.Combine(dataPath, "cdn");
		Directory.CreateDirectory(cdn);
		foreach (string f in Directory.GetFiles(CdnPath)) File.Copy(f, Path.Combine(cdn, Path.GetFileName(f)));
		// The copied CDN folder gets its version.txt overwritten with a value the test expects to
		// read as newer, and CDN_PATH points the next boot at that folder.
		File.WriteAllText(Path.Combine(cdn, "version.txt"), "101");
		SaveGame(data => { });
		Environment.SetEnvironmentVariable("CDN_PATH", cdn);
		Boot();
		Assert.Equal("LoadScene", Application.loadedLevelName);
		OnlyShown(Loader.versionUpdatePanel);
	}

	[Fact]
	public void AListedCheatToolOnTheDeviceStopsTheBoot()
	{
		SaveGame(data => { });
		Environment.SetEnvironmentVariable("DEVICE_PACKAGES", "com.dimonvideo.luckypatcher");
		Boot();
		Assert.Equal("LoadScene", Application.loadedLevelName);
		OnlyShown(Loader.crackUserPanel);
	}

	[Fact]
	public void TheSaveRoundTripsWhole()
	{
		Boot();
		GameData data = Singleton<DataManager>.Instance.gameData;
		data.userGameData.userName = "Tester";
		data.userStageInfo.openStageEpisode1 = 7;
		data.userMountInfo.primary = 10010401;
		string before = PlayerPrefsPro.ClassToString(data);

		// Checks the byte encoding alone and the full SetClass/GetClass path against the same
		// string form, so a field lost in either path fails.
		Assert.Equal(before, PlayerPrefsPro.ClassToString(PlayerPrefsPro.BytesToClass<GameData>("gameData", PlayerPrefsPro.ClassToBytes("gameData", data))));
		PlayerPrefsPro.SetClass("gameData", data);
		Assert.Equal(before, PlayerPrefsPro.ClassToString(PlayerPrefsPro.GetClass<GameData>("gameData")));
		Assert.Contains("\"openStageEpisode1\":7", before);
	}
}
