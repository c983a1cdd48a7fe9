/*
 * Boots the game and checks four behaviours in a live scene: back-key buttons going inactive when
 * their manager is destroyed, a networked match scene falling back to the lobby, fast join drawing
 * both game modes, and a consumable count held at 255.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static MenuTests;

// The plain slips of issue 10: each test fails without its mend.
public class SlipTests : GameTest
{
	[Fact]
	public void BackKeyManagerDeactivatesEveryRegisteredButtonWhenDestroyed()
	{
		Boot();
		// Adding an AndroidKeyButton registers the object with the manager, so the count of four
		// must hold before the manager is destroyed.
		GameObject[] buttons = Enumerable.Range(0, 4).Select(i => new GameObject("Button" + i, typeof(UIButton), typeof(AndroidKeyButton))).ToArray();
		Assert.Equal(4, Singleton<AndroidKeyManager>.Instance.buttons.Count);

		Object.DestroyImmediate(Singleton<AndroidKeyManager>.Instance);

		Assert.All(buttons, b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void AMatchSceneWithoutAConnectionGoesBackToTheLobby()
	{
		Boot();
		PhotonNetwork.offlineMode = false;
		Engine.LoadNow("MultiMap_Factory");
		Engine.Step(0.05f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void FastJoinFromTheAllTabAsksForBothModes()
	{
		SaveGame(d => d.gameDataACT.rank = 3);
		Boot();
		Object.FindObjectOfType<MainManager>().MultiPlayStart();
		Engine.Run(3.5f);
		MultiPlayLobbyManager lobby = Object.FindObjectOfType<MultiPlayLobbyManager>();
		MethodInfo random = typeof(MultiPlayLobbyManager).GetMethod("GetRandomGameMode", BindingFlags.NonPublic | BindingFlags.Instance);
		// A hundred calls to the private method, reduced to sorted distinct values, must give
		// exactly 0 and 1.
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 100).Select(i => (int)random.Invoke(lobby, null)).Distinct().OrderBy(m => m));
	}

	[Fact]
	public void AConsumablesCountStopsAt255()
	{
		Menu(d => { d.gameDataACT.gold = 5000; d.gameData.userInventory.bomb[0].amount = 255; });
		Click("Button_Shop");
		Engine.Run(0.2f);
		Click("Panel_Shop/Tabs/Button_Consume");
		Engine.Run(0.2f);
		ShopManager shop = Object.FindObjectOfType<ShopManager>();
		shop.OnBuyItem(GameObject.Find("42010001").transform);
		shop.Buy(string.Empty);
		// One more purchase at 255 must leave the count at 255.
		Assert.Equal(255, (int)Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount);
	}
}
