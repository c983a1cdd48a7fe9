/*
 * Drives the offline stages the way a player would, through a saved game, the world map and
 * simulated button presses, then reads the game state and the UI labels. OpenWorld writes the save
 * and boots the game, and PlayStage builds on it to start a stage and wait until the player
 * exists. Most tests start from PlayStage, and so from a fresh boot. The static lookups are read
 * again on each access, so after a scene load they find the new scene's objects and not destroyed
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6: the world map and the offline stages (play, fight, missions, results, pause).
public class StageTests : GameTest
{
	static GameManager Game { get { return GameManager.Instance; } }
	static WorldManager World { get { return UnityEngine.Object.FindObjectOfType<WorldManager>(); } }
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	static GameObject Obj(string path) { return Engine.Named(path, new List<GameObject>()); }
	/// <summary>
	/// The engine steps one frame after each message, so the press or release is handled before the
	/// caller's next assertion.
	/// </summary>
	internal static void Press(string button, bool down) { Obj(button).SendMessage("OnPress", down); Engine.Step(0.05f); }

	/// <summary>A saved game (all stages open unless the edit says otherwise) with the world map open.</summary>
	static void OpenWorld(Action<DataManager> edit)
	{
		// The default of 60 opens every stage. The caller's edit runs afterwards, so it can lower
		// the default or change other fields before the save is written.
		SaveGame(d => { d.gameData.userStageInfo.openStageEpisode1 = 60; edit(d); });
		Boot();
		UnityEngine.Object.FindObjectOfType<MainManager>().ShowObject(Obj("Panel_World"));
	}

	/// <summary>Picks the stage's button and Start, as the player does, and runs until the stage plays.</summary>
	internal static void PlayStage(int stage, Action<DataManager> edit = null)
	{
		OpenWorld(edit ?? (d => { }));
		World.root.Find(stage.ToString()).SendMessage("OnClick");
		Obj("Button_Start").SendMessage("OnClick");
		// The seed is set after the clicks and before the stage loads, so spawns and other random
		// draws repeat for a given stage number.
		UnityEngine.Random.InitState(stage);
		// Twelve seconds of simulated time is the wait used throughout for a scene load. The
		// player check confirms that the stage actually started.
		Engine.Run(12);
		Assert.NotNull(Game.player);
	}

	[Fact]
	public void TheWorldMapLocksStagesAboveTheOpenOneAndStartsTheChosenStageOffline()
	{
		OpenWorld(d => d.gameData.userStageInfo.openStageEpisode1 = 3);
		// Every stage has a button on the map. Only buttons up to the open stage get a click
		// handler, so stage 3 has one handler and stage 4 has none.
		Assert.Equal(60, World.root.childCount);
		Assert.Single(World.root.Find("3").GetComponent<UIButton>().onClick);
		Assert.Empty(World.root.Find("4").GetComponent<UIButton>().onClick);
		// The label first shows the open stage. Clicking stage 2 then replaces the title, the
		// description key and the reward.
		Assert.Equal("STAGE 3", World.labelStage.text);

		World.root.Find("2").SendMessage("OnClick");
		Assert.Equal("STAGE 2", World.labelStage.text);
		Assert.Equal("StageDesc_Defense", World.labelDesc.key);
		Assert.Equal("120", World.labelReward.text);

		Obj("Button_Start").SendMessage("OnClick");
		Engine.Run(12);
		Assert.Equal("Stage_Defense", Application.loadedLevelName);
		// Being in a room while in offline mode shows that the stage was joined offline, not over
		// the network.
		Assert.True(PhotonNetwork.offlineMode && PhotonNetwork.inRoom);
		Assert.Equal(2, Game.defineStage.stageNum);
	}

	[Fact]
	public void ARankBelowTheStagesInrankOpensTheRankAlertAndTheMenuStays()
	{
		// The save leaves the rank unchanged, and stage 11 demands a higher rank. Start therefore
		// opens the alert, which shows the required rank sprite, and no scene load follows.
		OpenWorld(d => { });
		World.root.Find("11").SendMessage("OnClick");
		Obj("Button_Start").SendMessage("OnClick");
		Assert.True(Obj("Panel_RankAlert").activeSelf);
		Assert.Equal("rank_01", Obj("Panel_RankAlert/Anchor - Center/Rank").GetComponent<UISprite>().spriteName);
		Engine.Run(12);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(PhotonNetwork.inRoom);
	}

	[Fact]
	public void AStageSpawnsThePlayerWithHisLoadoutAndMonstersChaseAndHitHim()
	{
		PlayStage(1);
		FPSController c = Game.controller;
		Assert.Equal("Player", Game.player.tag);
		Assert.IsType<Qlock18>(c.Weapons[1]);
		Assert.IsType<Bayonet>(c.Weapons[2]);
		Assert.Same(c.Weapons[1], c.currentWeapon);
		// The starting weapon is the one in slot 1, with a full magazine of 15.
		Assert.Equal(15, (int)c.currentWeapon.bulletInMagazine);

		Engine.Run(12);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Monster>(), m => m.monsterState == Monster.MonsterState.Attack);
		OnHealth h = Game.player.GetComponent<OnHealth>();
		Assert.True(h.Health < h.maxHealth);
		// The health label shows the current health with no decimals, for example 87.4 shows as
		// "87".
		Assert.Equal(h.Health.ToString("F0"), Game.healthLabel.text);
	}

	[Fact]
	public void FiringAtAMonsterSpendsBulletsAndItsDeathCountsAKillExpAndDropsGoldToPickUp()
	{
		// Auto-fire is off here, so shots come only from the fire button.
		PlayStage(1, d => d.gameOption.autoFire = false);
		Engine.Run(4);
		Monster m = UnityEngine.Object.FindObjectOfType<Monster>();
		float health = m.monsterData.health;
		// The aim target and tag send the engine's hit test to this monster's body.
		Engine.AimTarget = m.gameObject;
		Engine.AimTag = "Body";
		Press("Button_Fire", true);
		// Pressing fire shoots once at once, so the magazine goes from 15 to 14 before any more
		// time passes.
		Assert.Equal(14, (int)Game.controller.currentWeapon.bulletInMagazine);
		Assert.True(m.monsterData.health < health);

		Engine.Run(4);
		Press("Button_Fire", false);
		Assert.Equal(Monster.MonsterState.Death, m.monsterState);
		Assert.Equal(1, (int)Game.playDataRecord.kill);
		Assert.Equal((int)m.monsterData.exp, (int)Game.playDataRecord.exp);
		// The mission label counts the kills still needed. The clear test finishes stage 1 at ten
		// kills, so one kill leaves "9".
		Assert.Equal("9", Game.panelMissionType.missionType1_Label_ZombieCount.text);

		// Walking into the dropped money picks it up, which credits the monster's gold to the
		// record and to the label.
		Engine.Enter(UnityEngine.Object.FindObjectsOfType<DropItem>().First(d => d.name == "Money(Clone)").gameObject);
		Assert.Equal((int)m.monsterData.gold, (int)Game.playDataRecord.gold);
		Assert.Equal(m.monsterData.gold.ToString(), Game.panelUserInfo.labelGetGold.text);
	}

	[Fact]
	public void ReloadRefillsTheMagazineSwapChangesHandsAndJumpLeavesTheGround()
	{
		PlayStage(1, d => d.gameOption.autoFire = false);
		Weapon gun = Game.controller.currentWeapon;
		Press("Button_Fire", true);
		Engine.Run(0.5f);
		Press("Button_Fire", false);
		// If 5 rounds were spent and 100 were in reserve, the reload fills the magazine back to 15
		// and leaves 95 in reserve.
		int spent = 15 - gun.bulletInMagazine, left = gun.bulletLeft;
		Assert.True(spent > 0);
		Press("Button_Reload", true);
		Press("Button_Reload", false);
		// The 1.1 seconds cover the reload time before the magazine is checked.
		Engine.Run(1.1f);
		Assert.Equal(15, (int)gun.bulletInMagazine);
		Assert.Equal(left - spent, (int)gun.bulletLeft);

		// The pad held forward walks 5 × 0.7071 a second at any frame rate.
		Transform body = Game.player.transform;
		// A touch that begins at (100, 100) and moves to (100, 400) holds the movement pad
		// forward.
		Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(100f, 100f), phase = TouchPhase.Began });
		Engine.Step(0.05f);
		Input.touches[0] = new Touch { fingerId = 1, position = new Vector2(100f, 400f), phase = TouchPhase.Moved };
		Engine.Step(0.05f);
		// Running one second at two different frame lengths checks that the walking speed is
		// scaled by frame time. The comparison is accurate to one decimal place.
		foreach (float frame in new[] { 0.05f, 0.02f })
		{
			Vector3 from = body.position;
			Engine.Run(1f, frame);
			Assert.Equal(3.54f, Vector3.Distance(from, body.position), 1);
		}
		Input.touches.Clear();

		// The same swap sent twice toggles between the bayonet and the gun. While the bayonet is
		// out, the gun's object is inactive.
		Game.UISwapContol("Swap_Melee");
		Assert.IsType<Bayonet>(Game.controller.currentWeapon);
		Assert.False(gun.gameObject.activeSelf);
		Game.UISwapContol("Swap_Melee");
		Assert.Same(gun, Game.controller.currentWeapon);

		Press("Button_Jump", true);
		Engine.Run(0.2f);
		Assert.True(Game.player.transform.position.y > 0.1f);
	}

	[Fact]
	public void TheSniperZoomsWhileHeldAndShootsOnReleaseAndPampasBurstModeFiresThree()
	{
		// These ids replace the primary and secondary weapons, so the stage starts with the SNR7
		// in hand and the zoom button shown.
		PlayStage(1, d => { d.gameData.userMountInfo.primary = 10010402; d.gameData.userMountInfo.secondary = 10010501; d.gameOption.autoFire = false; });
		Camera cam = Game.controller.PlayerCam.GetComponent<Camera>();
		Assert.IsType<SNR7>(Game.controller.currentWeapon);
		Assert.True(Obj("Button_SniperZoom").activeInHierarchy);
		Press("Button_SniperZoom", true);
		// While zoom is held, the field of view narrows to 10 and the scope overlay shows.
		// Releasing zoom fires one round and restores the field of view to 70.
		Assert.Equal(10f, cam.fieldOfView);
		Assert.True(Game.panelUserCrossHair.scope.activeSelf);
		Press("Button_SniperZoom", false);
		Engine.Step(0.05f);
		Assert.Equal(4, (int)Game.controller.currentWeapon.bulletInMagazine);
		Assert.Equal(70f, cam.fieldOfView);

		Game.UISwapContol("Swap_Gun");
		Assert.True(Obj("Button_BurstMode").activeInHierarchy);
		// Burst mode changes the button sprite, and then a short hold on fire takes several rounds
		// from the magazine.
		Press("Button_BurstMode", true);
		Assert.Equal("UI_Btn_PAMPAS", Game.panelUserControl.btnBurstSprite.spriteName);
		Press("Button_Fire", true);
		Engine.Run(0.3f);
		Assert.Equal(37, (int)Game.controller.currentWeapon.bulletInMagazine);
	}

	[Fact]
	public void AMedkitAndAGrenadeWorkOncePerLifeAndAreBoughtWithGoldWhenOutOfStock()
	{
		PlayStage(1, d =>
		{
			d.gameData.userMountInfo.consume[0] = 42010001;
			d.gameData.userMountInfo.consume[1] = 42060001;
			d.gameData.userInventory.bomb[0].amount = 1;
			d.gameDataACT.gold = 1000;
		});
		OnHealth h = Game.player.GetComponent<OnHealth>();
		// With auto-buy off, an item out of stock is refused and costs nothing.
		PlayerPrefs.SetInt("AutoHealUse", 0);
		PlayerPrefs.SetInt("AutoGrenadeUse", 0);
		Data.gameData.userInventory.bomb[0].amount = 0;
		Game.UISwapContol("Swap_Medical");
		Game.UISwapContol("Swap_Bomb");
		Assert.Equal(FPSController.HandType.Secondary, Game.controller.handType);
		Assert.Equal(1000, (int)Data.gameDataACT.gold);
		PlayerPrefs.SetInt("AutoHealUse", 1);
		PlayerPrefs.SetInt("AutoGrenadeUse", 1);
		Data.gameData.userInventory.bomb[0].amount = 1;

		// The 60 damage makes healing needed. With auto-buy back on and no medical stock, the swap
		// buys one for 100 gold (1000 to 900) and uses it.
		Game.player.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, 60f, null);
		Game.UISwapContol("Swap_Medical");
		Assert.Equal(900, (int)Data.gameDataACT.gold);
		Engine.Run(0.6f);
		Assert.Equal(90f, h.Health);
		Assert.Equal(0, (int)Data.gameData.userInventory.medical[0].amount);
		Assert.Equal("0", Game.panelUserControl.swapConsume[1].limit.text);
		Engine.Run(1f);
		// A second medical swap in the same life is refused even though auto-buy is on, so the
		// gold stays at 900.
		Game.UISwapContol("Swap_Medical");
		Assert.Equal(FPSController.HandType.Secondary, Game.controller.handType);
		Assert.Equal(900, (int)Data.gameDataACT.gold);

		Engine.Run(7f);
		Game.UISwapContol("Swap_Bomb");
		Assert.Equal(FPSController.HandType.Bomb, Game.controller.handType);
		// After 2.6 seconds the grenade has been thrown and its damage counted. The bomb stock of
		// 1 is then empty.
		Engine.Run(2.6f);
		Assert.Equal(0, (int)Data.gameData.userInventory.bomb[0].amount);
		Assert.True(Game.playDataRecord.damageGiven >= 200f);
		// A second grenade in the same life is refused rather than bought, so the gold is still
		// 900.
		Game.UISwapContol("Swap_Bomb");
		Assert.Equal(FPSController.HandType.Secondary, Game.controller.handType);
		Assert.Equal(900, (int)Data.gameDataACT.gold);
	}

	[Fact]
	public void ReachingTheKillCountClearsPaysUnlocksTheNextStageAndSavesAndTheAdPays200()
	{
		// The open stage is set to 1, so clearing stage 1 should raise it to 2. Gold starts at 0
		// so the payout can be read directly.
		PlayStage(1, d => { d.gameData.userStageInfo.openStageEpisode1 = 1; d.gameDataACT.gold = 0; });
		GameManager.PlayDataRecord record = Game.playDataRecord;
		record.gold = 50; record.exp = 30; record.gem = 2; record.upgradeScroll = 1;
		// Setting kills to ten meets stage 1's target without any fighting.
		record.kill = 10;
		Engine.Run(4);
		Assert.Equal(0f, Time.timeScale);
		// The gold is the record's 50 plus the stage reward of 110, which gives 160. The gem in
		// the record is paid as cash.
		Assert.Equal(160, (int)Data.gameDataACT.gold);
		Assert.Equal(30, (int)Data.gameDataACT.exp);
		Assert.Equal(2, (int)Data.gameDataACT.cash);
		Assert.Equal(2, (int)Data.gameDataACT.upgradeScroll);
		Assert.Equal(2, Data.gameData.userStageInfo.openStageEpisode1);
		// The raised open stage is also written to the stored save, not only to the data in
		// memory.
		Assert.Equal(2, PlayerPrefsPro.GetClass<GameData>("gameData").userStageInfo.openStageEpisode1);
		Assert.True(Game.panelResult.resultView.activeSelf);
		Assert.Equal("110", Game.panelResult.getRewardStage.text);
		Assert.Equal("50", Game.panelResult.getGold.text);
		Assert.Equal("10", Game.panelResult.killCnt.text);

		Assert.True(Game.panelResult.freeGemButton.activeSelf);
		// Watching the ad adds 200 gold to the saved game, which turns 160 into 360.
		Game.Show();
		Assert.Equal(360, PlayerPrefsPro.GetClass<GameData>("gameData").userGameData.gold);
	}

	[Fact]
	public void DefenseFailsWhenEveryObjectBreaksAndTheEscortWhenTheNonPlayerDies()
	{
		PlayStage(2, d => d.gameDataACT.gold = 0);
		Game.playDataRecord.gold = 40;
		// Stage 2 has two defense objects. Breaking one is not enough to end the game.
		Game.defenseObject[0].gameObject.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, 1000f, null);
		Engine.Run(0.2f);
		Assert.False(Game.gameOver);
		Game.defenseObject[1].gameObject.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, 1000f, null);
		Engine.Run(4);
		Assert.True(Game.panelResult.resultView.activeSelf);
		// A failed stage pays no stage reward. The player keeps only the 40 gold in the record,
		// and the open stage stays at 60.
		Assert.Equal("0", Game.panelResult.getRewardStage.text);
		Assert.Equal(40, (int)Data.gameDataACT.gold);
		Assert.Equal(60, Data.gameData.userStageInfo.openStageEpisode1);
		Quit();

		PlayStage(3);
		NonPlayerController npc = UnityEngine.Object.FindObjectOfType<NonPlayerController>();
		Vector3 start = npc.transform.position;
		Engine.Run(2);
		Assert.NotEqual(start, npc.transform.position);
		// With the player out of range the escort waits, and walks on once he is back.
		Transform me = Game.player.transform;
		// Moving the player 100 units away puts him out of the escort's range. Half a second later
		// the escort has stopped, and it must still be in the same place one second after that.
		me.position = npc.transform.position + new Vector3(100f, 0f, 0f);
		Engine.Run(0.5f);
		Vector3 waiting = npc.transform.position;
		Engine.Run(1);
		Assert.Equal(waiting, npc.transform.position);
		me.position = npc.transform.position;
		Engine.Run(1);
		Assert.NotEqual(waiting, npc.transform.position);
		npc.gameObject.GetPhotonView().RPC("OnDamage", PhotonTargets.MasterClient, 1000f, null);
		// The mission health bar drops to zero as soon as the escort takes the fatal damage,
		// before the result appears.
		Assert.Equal(0f, Game.panelMissionType.missionType3_HealthBar.value);
		Engine.Run(4);
		Assert.False(Game.missionSuccess);
		Assert.True(Game.panelResult.resultView.activeSelf);
	}

	[Fact]
	public void ABossStageSpawnsFromItsGeneratorsAndTheBigBossOnceTheKillCountIsReached()
	{
		PlayStage(10);
		// God mode keeps the player alive through the long waits while monsters gather.
		Game.player.GetComponent<OnHealth>().isGod = true;
		Engine.Run(10);
		Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<Monster>().Length);
		// Entering the second event generator spawns a second wave of ten.
		Engine.Enter(Obj("EventGenerator_2"));
		Engine.Run(12);
		Assert.Equal(20, UnityEngine.Object.FindObjectsOfType<Monster>().Length);
		// Setting kills to 15 reaches the count at which the big boss spawns. The boss is found by
		// its spawn point's position.
		Game.playDataRecord.kill = 15;
		Engine.Step(0.05f);
		Monster boss = UnityEngine.Object.FindObjectsOfType<Monster>().Single(m => m.transform.position == SpawnPointBigBoss.trans.position);
		// The expected boss health is 3000 × 1.45 = 4350, checked to one decimal place.
		Assert.Equal(3000f * 1.45f, (float)boss.monsterData.health, 1);
	}

	[Fact]
	public void PauseStopsTimeOptionAndBackSwitchPanelsResumeGoesOnAndExitSavesAndReturnsToTheMenu()
	{
		PlayStage(1);
		// Pausing sets the time scale to 0 and swaps the control panel for the pause panel. Option
		// and Back then move between the pause and option panels, and Resume restores a time scale
		// of 1.
		Game.UIInteraction("Button_Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Obj("Panel_Pause").activeSelf);
		Assert.False(Obj("Panel_UserControl").activeSelf);
		Game.UIInteraction("Button_Option");
		Assert.True(Obj("Panel_Option").activeSelf);
		Game.UIInteraction("Button_Back");
		Assert.True(Obj("Panel_Pause").activeSelf);
		Game.UIInteraction("Button_Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Obj("Panel_UserControl").activeSelf);

		Data.gameDataACT.gold = 777;
		Game.UIInteraction("Button_Exit");
		Engine.Run(12);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(PhotonNetwork.inRoom);
		// Gold set just before Exit must appear in the stored save, so leaving a stage writes the
		// save.
		Assert.Equal(777, PlayerPrefsPro.GetClass<GameData>("gameData").userGameData.gold);
	}
}
