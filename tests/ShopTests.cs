/*
 * Checks the shop and the inventory in GameMain. OpenShop edits a save, enters the menu through
 * MenuTests.Menu and picks a tab, and Buy selects a row before paying with a price type. The
 * asserts read labels by hierarchy path and the DataManager singleton, and some tests quit and
 * boot again to prove that a change was saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

// Issue 4: the shop (browse, buy and its rules), the inventory (equip, upgrade) and closing the shop.
public class ShopTests : GameTest
{
	static MainManager Main { get { return UnityEngine.Object.FindObjectOfType<MainManager>(); } }
	static ShopManager Shop { get { return UnityEngine.Object.FindObjectOfType<ShopManager>(); } }
	static InventoryManager Inventory { get { return UnityEngine.Object.FindObjectOfType<InventoryManager>(); } }
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	/// <summary>
	/// Item rows are named by their item code, so finding by the code returns that row.
	/// </summary>
	static Transform Row(string code) { return GameObject.Find(code).transform; }

	/// <summary>A saved game in GameMain with the shop open on a tab.</summary>
	static void OpenShop(Action<DataManager> edit, string tab = "Weapon")
	{
		Menu(edit);
		Click("Button_Shop");
		Engine.Run(0.2f);
		Click("Panel_Shop/Tabs/Button_" + tab);
		Engine.Run(0.2f);
	}

	static void Buy(string code, string type)
	{
		// OnBuyItem opens the purchase for the row, and Buy pays with the given type: buyType_1
		// takes gold, buyType_2 gems, and an empty type a consumable's single price.
		Shop.OnBuyItem(Row(code));
		Shop.Buy(type);
	}

	[Fact]
	public void BrowsingListsTheTabsItemsWithPricesAndShowsTheSelectedOnesInfo()
	{
		OpenShop(d => { });
		// 10020101 shows no Buy button on a fresh save, matching the inventory test where it is
		// listed as owned.
		Assert.Equal(new[] { "10010301", "10010401", "10020101", "10030701" }, Obj("Panel_Shop/ItemList/Grid").transform.Cast<Transform>().Select(t => t.name));
		// A dual price: 10000 gold or 100 gems; 10010401 shows only its gold price.
		Assert.Equal("10000", Text("10010301/BuyType_Dual/Label_buyPrice1"));
		Assert.Equal("100", Text("10010301/BuyType_Dual/Label_buyPrice2"));
		Assert.False(Obj("10010401/BuyType_Dual/Label_buyPrice2").activeSelf);
		Assert.True(Obj("10010401/NewItem").GetComponent<UISprite>().enabled);
		Assert.False(Obj("10010301/NewItem").GetComponent<UISprite>().enabled);
		Assert.False(Obj("10020101/Button_Buy").activeSelf);

		Shop.OnSelectItem(Row("10010401"));
		Assert.Equal("20", Shop.infoWeapon.damage.text);
		Assert.Equal(0.6f, Shop.infoWeapon.range.value, 4);
		// The selected item's model is placed on the stand as its second child.
		Assert.Equal("AV48(Clone)", Obj("ShopStand").transform.GetChild(1).name);

		Click("Panel_Shop/SubTabs/Button_Secondary");
		Engine.Run(0.2f);
		Assert.Equal("10020101", Obj("Panel_Shop/ItemList/Grid").transform.GetChild(0).name);
		Assert.Equal(1, Obj("Panel_Shop/ItemList/Grid").transform.childCount);

		Click("Panel_Shop/Tabs/Button_Skin");
		Engine.Run(0.2f);
		Shop.OnSelectItem(Row("30000002"));
		Assert.Equal("120", Shop.infoSkin.health.text);
	}

	[Fact]
	public void BuyingTakesTheCurrencyAndOwnsTheItemOrAddsOneConsumable()
	{
		OpenShop(d => { d.gameDataACT.gold = 5000; d.gameDataACT.cash = 150; });
		// Worked: 150 gems − 100 = 50, shown on the main cash label as well.
		Buy("10010301", "buyType_2");
		Assert.Equal(50, (int)Data.gameDataACT.cash);
		Assert.Equal("50", Text("Button_MainCash/Label_cash"));
		Assert.True(Data.gameData.userInventory.primary.subMachinegun[0].isHave);
		Assert.False(Obj("10010301/Button_Buy").activeSelf);

		Click("Panel_Shop/Tabs/Button_Consume");
		Engine.Run(0.2f);
		// Worked: 5000 − 300 = 4700 gold, and the bomb's amount goes from 0 to 1.
		Buy("42010001", string.Empty);
		Assert.Equal(4700, (int)Data.gameDataACT.gold);
		Assert.Equal(1, Data.gameData.userInventory.bomb[0].amount);
		Quit();

		Boot();
		Assert.True(Data.gameData.userInventory.primary.subMachinegun[0].isHave);
		Assert.Equal(4700, (int)Data.gameDataACT.gold);
		Assert.Equal(50, (int)Data.gameDataACT.cash);
	}

	[Fact]
	public void TooLittleGoldOrGemsOpensTheAlertAndTakesNothing()
	{
		OpenShop(d => { d.gameDataACT.gold = 9999; d.gameDataACT.cash = 99; });
		// 9999 gold is one short of 10000 and 99 gems one short of 100, so each attempt shows only
		// the matching alert and takes nothing.
		Buy("10010301", "buyType_1");
		Assert.True(Obj("Popup_Alert").activeSelf);
		Assert.Equal(Localization.Get("Alert_Msg_Gold"), Text("Popup_Alert/Label_Message"));
		Buy("10010301", "buyType_2");
		Assert.Equal(Localization.Get("Alert_Msg_Gem"), Text("Popup_Alert/Label_Message"));
		Assert.Equal(9999, (int)Data.gameDataACT.gold);
		Assert.Equal(99, (int)Data.gameDataACT.cash);
		Assert.False(Data.gameData.userInventory.primary.subMachinegun[0].isHave);
	}

	[Fact]
	public void AnOwnedItemHasNoBuyButtonToBuyItAgain()
	{
		OpenShop(d => { d.gameDataACT.cash = 500; d.gameData.userInventory.primary.subMachinegun[0].isHave = true; });
		Assert.False(Obj("10010301/Button_Buy").activeSelf);
		// An owned row loses its click handler as well, not only its visible button.
		Assert.Empty(Obj("10010301/Button_Buy").GetComponent<UIButton>().onClick);
		Assert.NotEmpty(Obj("10010401/Button_Buy").GetComponent<UIButton>().onClick);
	}

	[Fact]
	public void AConsumableCostsThePriceOfItsLevel()
	{
		OpenShop(d => { d.gameDataACT.gold = 1000; d.gameData.userInventory.bomb[0].level = 2; }, "Consume");
		// At level 2 the bomb costs 340 against 300 on a fresh save, and the other consumable
		// stays at 200; worked: 1000 − 340 = 660.
		Assert.Equal("340", Text("42010001/BuyType_Single/Label_buyPrice"));
		Assert.Equal("200", Text("42060001/BuyType_Single/Label_buyPrice"));
		Buy("42010001", string.Empty);
		Assert.Equal("340", Shop.popupBuyItem.buyPrice.text);
		Assert.Equal(660, (int)Data.gameDataACT.gold);
	}

	[Fact]
	public void TheInventoryListsOwnedItemsEquipsTheSelectedOneAndUpgradesWithScrolls()
	{
		Menu(d => { d.gameData.userInventory.primary.subMachinegun[0].isHave = true; d.gameDataACT.blessedUpgradeScroll = 1; d.gameDataACT.upgradeScroll = 1; });
		Click("Button_Inventory");
		Assert.Equal(new[] { "10010301", "10020101", "10030701" }, Obj("Panel_Inventory/ItemList/Grid").transform.Cast<Transform>().Select(t => t.name));
		Inventory.OnSelectItem(Row("10010301"));
		Assert.Equal(10010301, Data.gameData.userMountInfo.primary);
		Assert.True(Obj("10010301/Mounted").activeSelf);

		Inventory.ShowUpgradePopup(Row("10010301"));
		Assert.Equal("+0", Text("Panel_Inventory/Popup_Upgrade/Label_Level"));
		// The blessed scroll raises +0 to +1 and is used up.
		Obj("Panel_Inventory/Popup_Upgrade/Toggle_Blessed").GetComponent<UIToggle>().value = true;
		Inventory.UseScroll();
		Assert.Equal(1, Data.gameData.userInventory.primary.subMachinegun[0].level);
		Assert.Equal(0, (int)Data.gameDataACT.blessedUpgradeScroll);
		Assert.Equal("+1", Text("10010301/Label_level"));

		Obj("Panel_Inventory/Popup_Upgrade/Toggle_Blessed").GetComponent<UIToggle>().value = false;
		Data.gameData.userInventory.primary.subMachinegun[0].level = 2;
		// Takes the first seed below 999 whose first System.Random draw from 0 to 99 lands in
		// 70–74 and seeds Unity's random with it; with that seed the plain scroll's result is a
		// drop from level 2 to 1.
		UnityEngine.Random.InitState(Enumerable.Range(0, 999).First(s => new System.Random(s).Next(0, 100) is >= 70 and < 75));
		Inventory.UseScroll();
		Assert.Equal(1, Data.gameData.userInventory.primary.subMachinegun[0].level);
		Assert.Equal(Localization.Get("Upgrade_Down"), Text("Panel_Inventory/Popup_Upgrade/Label_Result"));

		// No scrolls remain, so a third use shows the alert and closes the upgrade popup.
		Inventory.UseScroll();
		Assert.True(Obj("Popup_Alert").activeSelf);
		Assert.False(Obj("Panel_Inventory/Popup_Upgrade").activeSelf);
		Quit();
		// The equipped weapon and its level survive a quit and boot.
		Boot();
		Assert.Equal(10010301, Data.gameData.userMountInfo.primary);
		Assert.Equal(1, Data.gameData.userInventory.primary.subMachinegun[0].level);
	}

	[Fact]
	public void ClosingTheShopClearsThePreviewAndRefreshesTheMountedItems()
	{
		OpenShop(d => { d.gameDataACT.gold = 5000; }, "Defense");
		// Selecting a face item previews it in the player's face slot.
		Shop.OnSelectItem(Row("21020001"));
		Assert.Equal(1, Obj("Player/Slot_Face").transform.childCount);
		Buy("21010001", "buyType_1");
		// The bought helmet is mounted in the save data directly; closing the shop then drops the
		// preview and shows the mounted helmet, and the inventory lists it.
		Data.gameData.userMountInfo.head = 21010001;

		Click("Panel_Shop/Anchor - Top/Button_Back");
		Assert.False(Obj("Panel_Shop").activeSelf);
		Assert.Equal(0, Obj("Player/Slot_Face").transform.childCount);
		Assert.Equal("Helmet(Clone)", Obj("Player/Slot_Head").transform.GetChild(0).name);
		Click("Button_Inventory");
		Click("Panel_Inventory/Tabs/Button_Defense");
		Assert.NotNull(GameObject.Find("21010001"));
	}
}
