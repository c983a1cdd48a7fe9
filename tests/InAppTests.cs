/*
 * Drives the shop, alerts, and paid and free rewards through a booted menu. Each test saves a game
 * with given wallet values, boots into GameMain, acts as a button would, and checks the live data
 * and what was written to prefs. EtceteraAndroid.Answer gives the player's reply to a confirm
 * alert, and GoogleIAB.Paid decides whether a store purchase completes; it is reset in finally so
 * a paid state does not carry over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InAppTests : GameTest
{
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }

	static MainManager Menu(Action<DataManager> edit)
	{
		// SaveGame leaves a fresh process with the edited save, so Boot here runs the full start
		// and lands on the menu.
		SaveGame(edit);
		Boot();
		return UnityEngine.Object.FindObjectOfType<MainManager>();
	}

	/// <summary>Opens the shop tab, taps the row and answers the confirm alert (null: no alert).</summary>
	static void Tap(InAppManager inApp, string tab, string row, string answer)
	{
		inApp.OnSelectTap(tab);
		inApp.root.Find(row).gameObject.SendMessage("OnClick");
		if (answer != null) EtceteraAndroid.Answer(answer);
	}

	static List<string> Log(Action act)
	{
		List<string> lines = new List<string>();
		Action<string> see = lines.Add;
		// The handler is attached only for the action and removed in finally, so an action that
		// throws does not leave it on the shared event.
		Debug.Logged += see;
		try { act(); }
		finally { Debug.Logged -= see; }
		return lines;
	}

	/// <summary>
	/// Reads the save back from prefs instead of the live DataManager, so a grant that was not
	/// saved fails the check.
	/// </summary>
	static int Saved(Func<UserGameData, int> field) { return field(PlayerPrefsPro.GetClass<GameData>("gameData").userGameData); }

	[Fact]
	public void TheShopListsItsRowsAndBuyPaysAndGrantsWhileCancelDoesNothing()
	{
		MainManager main = Menu(d => { d.gameDataACT.gold = 600; d.gameDataACT.cash = 50; });
		InAppManager inApp = main.inAppManager;
		inApp.OnSelectTap("Button_Gem");
		ProductListPrefab gem = inApp.root.Find("1002").GetComponent<ProductListPrefab>();
		Assert.Equal("Gem_2", gem.productName.key);
		Assert.Equal("50", gem.bonus.text);
		Assert.Equal("$4.99", gem.buyPrice.text);

		Tap(inApp, "Button_Gold", "101", "Cancel");
		Assert.Equal(600, (int)Data.gameDataACT.gold);
		Assert.Equal(50, (int)Data.gameDataACT.cash);

		// Buy on row 101 turns 600 gold into 1600 live and drops the saved gems from 50 to 40, so
		// the row trades 10 gems for 1000 gold.
		Tap(inApp, "Button_Gold", "101", "Buy");
		Assert.Equal(1600, (int)Data.gameDataACT.gold);
		Assert.Equal(40, Saved(u => u.cash));

		// Row 201 is paid in gold. 1600 saved as 1100 means it costs 500, and the scroll count is
		// saved as 2. The menu gold label follows the same value.
		Tap(inApp, "Button_UpScroll", "201", "Buy");
		Assert.Equal(1100, Saved(u => u.gold));
		Assert.Equal(2, Saved(u => u.upgradeScroll));
		Assert.Equal("1100", main.buttonGold.transform.FindChild("Label_gold").GetComponent<UILabel>().text);

		inApp.PurchaseEvent("301");
		EtceteraAndroid.Answer("Buy");
		Assert.True(Data.gameData.userInventory.eventItem[0].isHave);
		Assert.Equal(10, Saved(u => u.cash));
	}

	[Fact]
	public void BuyingWithTooFewGemsIsRefusedWithTheAlert()
	{
		// 5 gems is below the 10 that row 101 took in the first test, so nothing is paid or
		// granted and the gem alert opens instead.
		MainManager main = Menu(d => d.gameDataACT.cash = 5);
		Tap(main.inAppManager, "Button_Gold", "101", "Buy");
		Assert.Equal(5, (int)Data.gameDataACT.cash);
		Assert.Equal(0, (int)Data.gameDataACT.gold);
		Assert.True(main.panelAlert.obj.activeSelf);
		Assert.Equal("Alert_Title_Gem", main.panelAlert.alertTitle.key);
	}

	[Fact]
	public void TheExitAlertQuitsOnYesOnly()
	{
		Menu(d => { });
		List<string> log = Log(() =>
		{
			// The key is held before one step so the frame loop sees Escape and raises the exit
			// alert; answering No must not quit.
			Input.HoldKey(KeyCode.Escape);
			Engine.Step(0.05f);
			EtceteraAndroid.Answer("No");
		});
		Assert.Contains("Alert: Quit the game? |  [Yes] [No]", log);
		Assert.DoesNotContain("[Application.Quit]", log);

		Input.HoldKey(KeyCode.Escape);
		Engine.Step(0.05f);
		Assert.Contains("[Application.Quit]", Log(() => EtceteraAndroid.Answer("Yes")));
	}

	[Fact]
	public void GemsForMoneyCreditNothingUnpaidAndAmountPlusBonusWhenPaid()
	{
		MainManager main = Menu(d => d.gameDataACT.cash = 0);
		// With GoogleIAB.Paid false the store call does not complete and no gems arrive. Paid, the
		// row gives 500 plus its bonus of 50, which is 550.
		Tap(main.inAppManager, "Button_Gem", "1002", null);
		Assert.Equal(0, (int)Data.gameDataACT.cash);
		GoogleIAB.Paid = true;
		try { Tap(main.inAppManager, "Button_Gem", "1002", null); }
		finally { GoogleIAB.Paid = false; }
		Assert.Equal(550, Saved(u => u.cash));
		Assert.Equal("550", main.buttonCash.transform.FindChild("Label_cash").GetComponent<UILabel>().text);
	}

	[Fact]
	public void AStorePriceOfZeroIsRefusedAsAnIllegalProgram()
	{
		MainManager main = Menu(d => d.gameDataACT.cash = 0);
		// The row's store price is set to zero in the table after boot. Even with payment
		// completing, the purchase is refused with a warning alert and no gems are added.
		Singleton<DBTableManager>.Instance.defineInAppList[1001].priceAmountMicros = "0";
		GoogleIAB.Paid = true;
		try { Tap(main.inAppManager, "Button_Gem", "1001", null); }
		finally { GoogleIAB.Paid = false; }
		Assert.Equal(0, (int)Data.gameDataACT.cash);
		Assert.Equal("경고", EtceteraAndroid.alertTitle);
	}

	[Fact]
	public void TheStarterPackAsksBeforeClosingShowsItsButtonAndIsBoughtOnce()
	{
		MainManager main = Menu(d => d.gameDataACT.cash = 0);
		GameObject panel = main.panelStarterPack;
		StarterPack pack = panel.GetComponent<StarterPack>();
		GameObject button = main.userProfileManager.StarterPackButton;
		// With the pack not marked bought, closing first asks through alertPopup; Close then shuts
		// the panel without asking.
		pack.bIsBuyStargerPack = false;
		panel.SetActive(true);
		pack.OnClickCloseButton();
		Assert.True(pack.alertPopup.activeSelf);
		pack.Close();
		Assert.False(panel.activeSelf);

		// ShowObject sets bIsBuyStargerPack, so the next close skips the alert, hides the panel
		// and shows the starter pack button.
		main.ShowObject(panel);
		Assert.False(button.activeSelf);
		pack.OnClickCloseButton();
		Assert.False(panel.activeSelf);
		Assert.True(button.activeSelf);

		main.ShowObject(panel);
		GoogleIAB.Paid = true;
		// A completed PurchasePackage saves 300 gems from 0 and the IsBuyStarterPack key. Turning
		// the profile object off and on again then keeps the button hidden.
		try { main.inAppManager.PurchasePackage(panel); }
		finally { GoogleIAB.Paid = false; }
		Assert.Equal(300, Saved(u => u.cash));
		Assert.True(PlayerPrefs.HasKey("IsBuyStarterPack"));
		main.userProfileManager.gameObject.SetActive(false);
		main.userProfileManager.gameObject.SetActive(true);
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void AnEventItemBoughtForGemsShowsItsCountdown()
	{
		MainManager main = Menu(d => d.gameDataACT.cash = 100);
		main.ShowPanelEventItemPurchase(GameObject.Find("Button_Belt").GetComponent<UIButton>());
		Assert.True(main.panelEventItemPurchase.obj.activeSelf);
		// The panel asks 30 gems, and after a step 100 becomes 70 saved. buyDate lies about 1440
		// minutes past the web time, so it holds an expiry one day ahead and the countdown reads
		// 23:59.
		Assert.Equal("X30", main.panelEventItemPurchase.need_gem.text);
		main.PurchaseEventItem();
		Engine.Step(0.05f);

		InvenEvent belt = Data.gameData.userInventory.eventItem[0];
		Assert.True(belt.isHave);
		Assert.Equal(70, Saved(u => u.cash));
		Assert.Equal(1440, Math.Round(new TimeSpan(belt.buyDate - Data.GetWebTime().Ticks).TotalMinutes));
		Assert.False(main.panelEventItem.Off[0].activeSelf);
		Assert.Equal("23:59", main.panelEventItem.On[0].GetComponent<LimitTime>().m_lable.text);
	}

	[Fact]
	public void AnEventItemRunsOutAtStartOrWhileShownAndIsSaved()
	{
		// Slot 1 is saved with a buyDate one minute in the past. Since buyDate holds the expiry,
		// the item is already over at start: it is shown Off and saved as not owned.
		MainManager main = Menu(d => d.gameData.userInventory.eventItem[1] = new InvenEvent { isHave = true, buyDate = DateTime.Now.AddMinutes(-1).Ticks });
		Assert.False(main.panelEventItem.On[1].activeSelf);
		Assert.True(main.panelEventItem.Off[1].activeSelf);
		Assert.False(PlayerPrefsPro.GetClass<GameData>("gameData").userInventory.eventItem[1].isHave);

		// A free purchase of slot 0 after changing its free-minutes entry: the item is on after
		// one second, and 62 seconds later it is gone and saved as not owned.
		Data.eventItemOption.eventItemfree_min[0] = 2;
		main.m_eventItemtype_purchase = EventItemType.Belt;
		main.PurchaseEventItem(true);
		Engine.Run(1f);
		Assert.True(main.panelEventItem.On[0].activeSelf);
		Engine.Run(62f);
		Assert.False(main.panelEventItem.On[0].activeSelf);
		Assert.False(PlayerPrefsPro.GetClass<GameData>("gameData").userInventory.eventItem[0].isHave);
	}

	[Fact]
	public void TheDailyRewardStampsTodayGrantsOnCloseAndNotTwiceADay()
	{
		string cdn = Path.Combine(dataPath, "cdn");
		Directory.CreateDirectory(cdn);
		foreach (string f in Directory.GetFiles(CdnPath)) File.Copy(f, Path.Combine(cdn, Path.GetFileName(f)));
		string daily = Path.Combine(cdn, "daily.csv");
		// The month field of row 1 in the copied daily table is set to the current year and month,
		// so today's reward is due on this boot.
		File.WriteAllText(daily, File.ReadAllText(daily).Replace("\n1,202612,", "\n1," + DateTime.Now.ToString("yyyyMM") + ","));
		Environment.SetEnvironmentVariable("CDN_PATH", cdn);
		Menu(d => d.gameDataACT.gold = 0);
		// Quitting with the popup open leaves today's reward to claim on the next start.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<DailyPopup>().rewardButton);
		Quit();
		Boot();
		MainManager main = UnityEngine.Object.FindObjectOfType<MainManager>();

		DailyPopup popup = main.panelReward.GetComponent<DailyPopup>();
		Assert.True(popup.gameObject.activeSelf);
		Assert.Same(popup.buttons[0], popup.rewardButton);
		Assert.Equal("1 Day", popup.buttons[0].dayText.text);
		// The first Close pays 500 gold from 0 and stamps day one; a second Close hides the popup.
		Assert.Contains("Toast: Daily reward item was paid", Log(popup.Close));
		Assert.True(popup.buttons[0].check_ani.gameObject.activeSelf);
		Assert.Equal(500, Saved(u => u.gold));
		popup.Close();
		Assert.False(popup.gameObject.activeSelf);

		main.ShowPanelReward_NonDelayed();
		Engine.Run(0.1f);
		Assert.True(popup.gameObject.activeSelf);
		popup.Close();
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(500, (int)Data.gameDataACT.gold);
	}

	[Fact]
	public void ACouponGrantsOnceAndAReusedOrUnknownCodeIsRefused()
	{
		Menu(d => d.gameDataACT.cash = 0);
		CouponWindow coupon = Resources.FindObjectsOfTypeAll<CouponWindow>()[0];
		Func<string, string> enter = code =>
		{
			coupon.gameObject.SetActive(true);
			coupon.inputField.GetComponent<UIInput>().value = code;
			coupon.GetMessage();
			return string.Join("\n", Log(coupon.AcceptCoupon));
		};
		Assert.Contains("다이아 x 200", enter("PIAM-1234-TF01"));
		Assert.Equal(200, Saved(u => u.cash));
		Assert.False(coupon.gameObject.activeSelf);
		// After the first grant, a second code is refused as already used and an unknown code is
		// refused; the 200 gems stay.
		Assert.Contains("이미 사용된", enter("PIAM-5678-TF01"));
		Assert.Contains("잘못된", enter("ABCD-1234-WXYZ"));
		Assert.Equal(200, (int)Data.gameDataACT.cash);
	}

	[Fact]
	public void AnAdGivesFreeGoldThenWaitsAndTheAdButtonGivesAFreeEventItem()
	{
		MainManager main = Menu(d => d.gameDataACT.gold = 0);
		UnityAdsManager ads = main.GetComponent<UnityAdsManager>();
		// The free-gem ad pays 500 gold and saves it, then starts a wait whose timer text begins
		// with 00:29 after 0.3 seconds. A second Show during that wait pays nothing.
		ads.Show("Button_FreeGem");
		Assert.Equal(500, Saved(u => u.gold));
		Engine.Run(0.3f);
		Assert.True(ads.popupRewardGem.activeSelf);
		Assert.StartsWith("00:29:", ads.targetsText[0].text);
		ads.Show("Button_FreeGem");
		Assert.Equal(500, (int)Data.gameDataACT.gold);

		main.m_eventItemtype_purchase = EventItemType.Type3_Support;
		ads.Show("Button_Advertising");
		Assert.True(Data.gameData.userInventory.eventItem[2].isHave);
		Assert.True(main.panelEventItem.On[2].activeSelf);
	}

	[Fact]
	public void TheFeedbackMailCarriesTheCheatHistoryOfAFlaggedPlayer()
	{
		Menu(d => { });
		// Flags the player and adds a history entry, so the RefInfo line of the composed e-mail
		// must carry that entry.
		Singleton<AntiCheatManager>.Instance.cheater = true;
		Singleton<AntiCheatManager>.Instance.CheatHistoryAdd("Wallet (1, 2)");
		ExternalActivities links = UnityEngine.Object.FindObjectOfType<ExternalActivities>();
		string log = string.Join("\n", Log(() => { links.ShowWebsite(); links.SendEmail(); }));
		Assert.Contains("Web view: https://", log);
		Assert.Matches(@"E-mail composer: to \S+@\S+ \| .*Feedback\n(.*\n)*RefInfo : .*Wallet \(1, 2\)", log);
	}
}
