/*
 * Checks the GameMain screen through scene objects found by name or path. Tests boot a saved game,
 * send OnClick or OnPress as a tap would, step the frame loop, and read labels, toggles and active
 * flags. They often quit and boot again to check that a change was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 3: the GameMain screen (menu, panels, alert, profile, options, online gate, Google Play, back key).
public class MenuTests : GameTest
{
	static MainManager Main { get { return Object.FindObjectOfType<MainManager>(); } }
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	/// <summary>A scene object by name or path, active or not.</summary>
	internal static GameObject Obj(string path) { return Engine.Named(path, new List<GameObject>()); }
	internal static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	/// <summary>
	/// One 0.05 second step after the click lets effects that wait for a frame happen before the
	/// test reads state.
	/// </summary>
	internal static void Click(string path) { Obj(path).SendMessage("OnClick"); Engine.Step(0.05f); }

	/// <summary>A saved game, booted into GameMain.</summary>
	internal static void Menu(System.Action<DataManager> edit)
	{
		SaveGame(edit);
		Boot();
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	[Fact]
	public void OpeningTheMenuShowsTheWalletAndProfileOrOnTheFirstRunTheReview()
	{
		// A boot with no save goes to the tutorial. Loading GameMain directly then shows the
		// review popup and stores the daily time key named from the first daily row.
		Boot();
		Engine.LoadNow("GameMain");
		Engine.Run(1f);
		Assert.True(Obj("Popup_Review").activeSelf);
		Assert.True(PlayerPrefs.HasKey("LastDailyTime_" + DAILY_CDN.Instance.getElement("1").strDescription));
		Quit();

		// With a save, the wallet and name labels show the saved values, the player is signed in
		// and the review popup stays closed.
		Menu(d => { d.gameDataACT.gold = 4321; d.gameDataACT.cash = 12; d.gameDataACT.upgradeScroll = 3; d.gameData.userGameData.userName = "Tester"; });
		Assert.Equal("4321", Text("Button_MainGold/Label_gold"));
		Assert.Equal("12", Text("Button_MainCash/Label_cash"));
		Assert.Equal("3", Text("Button_MainUpScroll/Label_UpScroll"));
		Assert.Equal("Tester", Text("Info_Player/Label_Name"));
		Assert.True(Singleton<GooglePlayManager>.Instance.IsLogin);
		Assert.True(Obj("Button_Shop/NewItem").GetComponent<UISprite>().enabled);
		Assert.False(Obj("Popup_Review").activeSelf);
		Assert.True(Data.bWebTime);
	}

	[Fact]
	public void PanelsOpenAndCloseWithTheirSetup()
	{
		Menu(d => d.gameOption.volumeSFX = 0.25f);
		// The inventory panel swaps the main camera for the player camera, and hiding it swaps
		// back; the world panel likewise leaves the main camera on.
		Main.ShowObject(Obj("Panel_Inventory"));
		Assert.True(Obj("Camera_Player").activeSelf);
		Assert.False(Obj("Camera_Main").activeSelf);
		Main.HideObject(Obj("Panel_Inventory"));
		Assert.True(Obj("Camera_Main").activeSelf);

		Main.ShowObject(Obj("Panel_Option"));
		Assert.Equal(0.25f, Obj("Panel_Option/Slider_SFX").GetComponent<UISlider>().value);

		Main.ShowObject(Obj("Panel_World"));
		Main.HideObject(Obj("Panel_World"));
		Assert.True(Obj("Camera_Main").activeSelf);

		// Hiding the notice popup clears showNotice, and showing the starter pack marks it shown
		// and hides its menu button.
		Data.showNotice = true;
		Main.ShowObject(Obj("Popup_Notice"));
		Main.HideObject(Obj("Popup_Notice"));
		Assert.False(Data.showNotice);

		Main.ShowObject(Obj("Panel_Starterpack"));
		Assert.True(Obj("Panel_Starterpack").GetComponent<StarterPack>().bIsBuyStargerPack);
		Assert.False(Obj("Button_StarterPack").activeSelf);
	}

	[Fact]
	public void TheNotEnoughAlertsYesOpensTheMatchingInAppTab()
	{
		Menu(d => { });
		Main.ShowPanelAlert(MainManager.AlertType.NotEnoughGem, "Alert_Title_Gem", "Alert_Msg_Gem");
		Assert.Equal(Localization.Get("Alert_Msg_Gem"), Text("Popup_Alert/Label_Message"));
		// Yes on a not-enough-gem alert closes the alert and opens the shop with the gem tab
		// toggled; a gold alert opens the gold tab.
		Click("Popup_Alert/Button_Yes");
		Assert.False(Obj("Popup_Alert").activeSelf);
		Assert.True(Obj("Panel_InApp").activeSelf);
		Assert.True(Obj("Panel_InApp/Button_Gem").GetComponent<UIToggle>().value);
		Assert.False(Obj("Panel_InApp/Button_Gold").GetComponent<UIToggle>().value);

		Main.ShowPanelAlert(MainManager.AlertType.NotEnoughGold, "Alert_Title_Gold", "Alert_Msg_Gold");
		Click("Popup_Alert/Button_Yes");
		Assert.True(Obj("Panel_InApp/Button_Gold").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void ABlockedNicknameIsRefusedAndAnAcceptedOneIsSavedAndShown()
	{
		Menu(d => d.gameData.userGameData.userName = "Old");
		Obj("Popup_CreateUserName").SetActive(true);
		UIInput input = Obj("Popup_CreateUserName/Input_Name").GetComponent<UIInput>();
		// OK stays disabled before a name is typed. A blocked name opens the name error popup and
		// keeps the old name.
		Assert.False(Obj("Popup_CreateUserName/Button_OK").GetComponent<UIButton>().isEnabled);

		input.value = "BlockedUser";
		Click("Popup_CreateUserName/Button_OK");
		Assert.True(Obj("Popup_NameError").activeSelf);
		Assert.Equal("Old", Data.gameData.userGameData.userName);

		input.value = "Hero";
		Assert.True(Obj("Popup_CreateUserName/Button_OK").GetComponent<UIButton>().isEnabled);
		Click("Popup_CreateUserName/Button_OK");
		Assert.Equal("Hero", Text("Info_Player/Label_Name"));
		Assert.False(Obj("Popup_CreateUserName").activeSelf);
		// Restarting shows the accepted name was saved, not only shown.
		Quit();
		Boot();
		Assert.Equal("Hero", Data.gameData.userGameData.userName);
	}

	[Fact]
	public void ReachingTheNeededExpRaisesTheRankPaysItsRewardAndOpensTheStarterPackOnce()
	{
		// 250 exp at rank 1 raises the player to rank 2 at boot and opens the rank-up and starter
		// pack panels. OK pays 1000 gold and 10 gems from 0, and the exp bar then reads 50 of 300.
		Menu(d => { d.gameDataACT.rank = 1; d.gameDataACT.exp = 250; d.gameDataACT.gold = 0; d.gameDataACT.cash = 0; });
		Assert.Equal(2, (int)Data.gameDataACT.rank);
		Assert.True(Obj("Panel_RankUp").activeSelf);
		Assert.Equal("rank_02", Obj("Panel_RankUp/Sprite_Rank").GetComponent<UISprite>().spriteName);
		Assert.True(Obj("Panel_Starterpack").activeSelf);

		Click("Panel_RankUp/Button_OK");
		Assert.False(Obj("Panel_RankUp").activeSelf);
		Assert.Equal("1000", Text("Button_MainGold/Label_gold"));
		Assert.Equal("10", Text("Button_MainCash/Label_cash"));
		Assert.Equal(50f / 300f, Obj("Info_Player/Slider_Exp").GetComponent<UISlider>().value, 4);
		Quit();

		// After a restart the gold is kept and the starter pack does not open a second time.
		Boot();
		Assert.Equal(1000, (int)Data.gameDataACT.gold);
		Assert.False(Obj("Panel_Starterpack").activeSelf);
	}

	[Fact]
	public void OptionChangesAreKeptAndSaved()
	{
		Menu(d => { d.gameOption.volumeSFX = 0.5f; d.gameOption.volumeBGM = 0.5f; d.gameOption.language = "English"; d.gameData.userStageInfo.openStageEpisode1 = 60; });
		AudioSource music = Singleton<BGMManager>.Instance.GetComponent<AudioSource>();
		Assert.Equal(0.5f, music.volume, 4);
		Main.ShowObject(Obj("Panel_Option"));
		// Each OnPress moves an option one step: SFX from 0.5 to 0.51, BGM from 0.5 to 0.49 on the
		// music source, and language from English to Korean. The presses on AutoFire and
		// ShowDamage leave both options off after the restart.
		Obj("Panel_Option/Button_SFXUp").SendMessage("OnPress", true);
		Obj("Panel_Option/Button_BGMDown").SendMessage("OnPress", true);
		Obj("Panel_Option/Button_LanguageRight").SendMessage("OnPress", true);
		Obj("Panel_Option/Button_AutoFire").SendMessage("OnPress", false);
		Obj("Panel_Option/Toggle_ShowDamage").SendMessage("OnPress", true);
		Engine.Step(0.05f);
		Assert.Equal("Korean", Localization.language);
		Assert.Equal("Korean", Text("Panel_Option/Label_Language"));
		Assert.Equal(0.49f, music.volume, 4);
		Quit();

		Boot();
		Assert.Equal(0.51f, Data.gameOption.volumeSFX, 4);
		Assert.Equal("Korean", Data.gameOption.language);
		Assert.False(Data.gameOption.autoFire);
		Assert.False(Data.gameOption.showDamage);
		Quit();

		// A hit with the damage numbers off shows no number.
		StageTests.PlayStage(1);
		Engine.Run(4);
		Dog dog = Object.FindObjectOfType<Dog>();
		float health = dog.monsterData.health;
		Engine.AimTarget = dog.gameObject;
		Engine.AimTag = "Body";
		StageTests.Press("Button_Fire", true);
		Assert.True(dog.monsterData.health < health);
		Assert.True(string.IsNullOrEmpty(dog.hitDisplayText.GetComponent<TextMesh>().text));
	}

	[Fact]
	public void OnlinePlayRefusesACheaterAndARankBelowTwo()
	{
		Menu(d => d.gameDataACT.rank = 1);
		Singleton<AntiCheatManager>.Instance.cheater = true;
		// A flagged cheater's tap disables the online button and shows the cheater notice.
		Click("Button_Online");
		Assert.False(Obj("Button_Online").GetComponent<UIButton>().isEnabled);
		Assert.True(Obj("Popup_CheaterNotice").activeSelf);

		Singleton<AntiCheatManager>.Instance.cheater = false;
		// At rank 1 the rank alert asks for rank 2 and the scene stays GameMain; at rank 2 the
		// lobby loads online.
		Main.MultiPlayStart();
		Assert.True(Obj("Panel_RankAlert").activeSelf);
		Assert.Equal("rank_02", Obj("Panel_RankAlert/Anchor - Center/Rank").GetComponent<UISprite>().spriteName);
		Engine.Step(0.05f);
		Assert.Equal("GameMain", Application.loadedLevelName);

		Data.gameDataACT.rank = 2;
		Main.MultiPlayStart();
		Engine.Step(0.05f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Assert.False(PhotonNetwork.offlineMode);
	}

	[Fact]
	public void TheCloudSaveComesBackOnceADayAndSignedOutScreensSignInFirst()
	{
		Menu(d => d.gameDataACT.gold = 700);
		// Save then load restores 700 gold and the label. A second load on the same day changes
		// nothing, leaving 5.
		Main.SaveToCloud();
		Assert.Equal(Localization.Get("SaveGame_Success"), Text("Popup_GoogleCloud/Label_State"));
		Data.gameDataACT.gold = 5;
		Main.LoadToCloud();
		Assert.Equal(Localization.Get("LoadGame_Success"), Text("Popup_GoogleCloud/Label_State"));
		Assert.Equal(700, (int)Data.gameDataACT.gold);
		Assert.Equal("700", Text("Button_MainGold/Label_gold"));
		Data.gameDataACT.gold = 5;
		Main.LoadToCloud();
		Assert.Equal(5, (int)Data.gameDataACT.gold);

		// After sign-out, the leaderboard signs in first and sets the auth label while leaving the
		// popup closed.
		Singleton<GooglePlayManager>.Instance.Logout();
		Main.ShowLeaderBoard();
		Assert.True(Singleton<GooglePlayManager>.Instance.IsLogin);
		Assert.Equal(Localization.Get("GoogleAuth_MSG"), Text("Popup_GoogleAuth/Label"));
		Assert.False(Obj("Popup_GoogleAuth").activeSelf);
	}

	[Fact]
	public void TheBackKeyClosesTheLastOpenedPanelAndOtherwiseAsksToExit()
	{
		Menu(d => { });
		// Escape first closes the last opened panel without an alert. Only when nothing is left to
		// close does it raise the exit alert, and Yes quits.
		Main.ShowObject(Obj("Panel_Option"));
		Input.HoldKey(KeyCode.Escape);
		Engine.Step(0.05f);
		Assert.False(Obj("Panel_Option").activeSelf);
		Assert.Null(EtceteraAndroid.alertButtons);

		Input.HoldKey(KeyCode.Escape);
		Engine.Step(0.05f);
		Assert.Equal(Localization.Get("mainexit"), EtceteraAndroid.alertTitle);
		List<string> log = new List<string>();
		Debug.Logged += log.Add;
		EtceteraAndroid.Answer("Yes");
		Debug.Logged -= log.Add;
		Assert.Contains("[Application.Quit]", log);
	}
}
