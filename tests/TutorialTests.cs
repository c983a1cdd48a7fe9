/*
 * Plays the first-start tutorial from start to finish, reading the tutorial manager's private step
 * index through reflection after each stage of play. Taps, trigger entries and forced kills move
 * the steps forward. The test then ends the tutorial's menu part with a polling loop and boots
 * again to show that the tutorial is not repeated.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	static int Step { get { return (int)typeof(TutorialManager).GetField("curIdx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TutorialManager.Instance); } }

	/// <summary>The player taps the helper object the tutorial points at.</summary>
	static void Tap()
	{
		GameObject.FindObjectsOfType<UIButton>().First(b => b.name.StartsWith("Tap_")).SendMessage("OnClick");
		Engine.Step(0.05f);
	}

	static void Enter(string name)
	{
		Engine.Enter(GameObject.Find(name));
		Engine.Step(0.05f);
	}

	/// <summary>Every live monster takes a killing hit, as a weapon sends it.</summary>
	static void KillMonsters()
	{
		// Monsters already dead are skipped. The 100000 damage is enough to kill any of them in a
		// single RPC.
		foreach (Monster m in GameObject.FindObjectsOfType<Monster>().Where(m => m.monsterState != Monster.MonsterState.Death))
			m.GetComponent<PhotonView>().RPC("TakeDamage", PhotonTargets.All, 100000f, false, 0f, PhotonNetwork.player.ID, "Bayonet");
		Engine.Run(0.5f);
	}

	[Fact]
	public void AFirstStartIsGuidedFromTheTutorialStageThroughTheShopAndInventoryToTheEnd()
	{
		Boot();
		// A boot with no saved game starts in the tutorial scene.
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Engine.Run(3f);
		Assert.Equal(1, Step);
		GameManager game = Singleton<GameManager>.Instance;
		Assert.False(game.panelUserControl.btnFire.gameObject.activeSelf);
		Tap();
		Tap();
		Engine.Run(3.5f);
		Enter("Spawn_Melee");
		Enter("Trigger_4");
		Engine.Run(2.5f);
		Assert.Equal(5, Step);
		KillMonsters();
		Engine.Run(2f);
		Enter("Spawn_Gun");
		Enter("Trigger_7");
		Tap();
		Assert.Equal(8, Step);
		Engine.Run(2f);
		KillMonsters();
		Tap();
		Engine.Run(2.5f);
		Tap();
		Enter("Trigger_11");
		Enter("SpawnZone");
		Engine.Run(3.5f);
		Assert.Equal(17, Step);
		Assert.True(game.panelUserControl.swapConsume[0].button.gameObject.activeSelf);
		KillMonsters();
		Assert.Equal(18, Step);
		Engine.Run(2f);
		Engine.Enter(TutorialManager.Instance.dropItem);
		Engine.Run(4f);
		// The 4 seconds finish the tutorial stage, and the 12 seconds let the menu scene load.
		Engine.Run(12f);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.Equal(0, (int)Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount);

		// Closing the review popup moves to step 20, where the player enters a name. Confirming it
		// moves to step 21.
		Object.FindObjectOfType<MainManager>().ReviewPopupCancel();
		Assert.Equal(20, Step);
		GameObject.Find("Input_Name").GetComponent<UIInput>().value = "Rookie";
		GameObject.Find("Button_OK").SendMessage("OnClick");
		Assert.Equal(21, Step);
		Engine.Run(4.5f);
		Assert.Equal(5000, (int)Singleton<DataManager>.Instance.gameDataACT.gold);
		var seen = new System.Collections.Generic.HashSet<int>();
		// Each pass taps any helper that is shown and records the current step. The loop stops
		// when the manager is gone, or after 200 passes of half a second, which is 100 seconds of
		// game time.
		for (int i = 0; i < 200 && TutorialManager.Instance != null; i++)
		{
			if (GameObject.FindObjectsOfType<UIButton>().Any(b => b.name.StartsWith("Tap_"))) Tap();
			if (TutorialManager.Instance != null) seen.Add(Step);
			Engine.Run(0.5f);
		}
		Assert.Contains(44, seen);
		Assert.Null(TutorialManager.Instance);
		Assert.False(Singleton<DataManager>.Instance.startMode);
		Assert.Equal(10010301, Singleton<DataManager>.Instance.gameData.userMountInfo.primary);
		Quit();

		// A second boot goes straight to the menu because the finished tutorial was saved.
		Boot();
		Assert.Equal("GameMain", Application.loadedLevelName);
	}
}
