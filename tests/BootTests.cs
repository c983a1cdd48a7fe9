using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void FirstStartGoesToTutorialAndASavedGameToTheMenu()
	{
		Boot();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Singleton<DataManager>.Instance.startMode);

		DataManager data = Singleton<DataManager>.Instance;
		data.startMode = false;
		data.gameDataACT.gold = 4321;
		data.SaveData();
		Quit();

		Boot();
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(Singleton<DataManager>.Instance.startMode);
		Assert.Equal(4321, (int)Singleton<DataManager>.Instance.gameDataACT.gold);
	}
}
