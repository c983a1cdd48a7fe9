// The main menu scene (GameMain): the managers under _MainManager and the panels they open.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Stores the main menu layout in Engine.Scenes under the key "GameMain", so "load GameMain"
	/// can reach it by that name.
	/// </summary>
	static partial void RegisterMenu()
	{
		// Each indented line is a child of the line above it. After "Name:" come component names,
		// "[off]" marks an object that starts inactive, and "Component.field = value" lines set
		// fields (dotted for nested fields, commas for lists). Every Panel_ and Popup_ starts off
		// and is opened by a button calling MainManager.ShowObject. Its Back or Close button calls
		// HideObject. The Gold, Cash and scroll buttons first set the matching Panel_InApp tab,
		// then open the panel and select that tab by name. The create-name OK button starts
		// disabled, and Input_Name's onChange calls CheckUserName.
		Engine.Scenes["GameMain"] = @"
_MainManager: MainManager OptionManager UnityAdsManager
  MainManager.player = Player
  MainManager.buttonGold = Button_MainGold
  MainManager.buttonCash = Button_MainCash
  MainManager.buttonUpScroll = Button_MainUpScroll
  MainManager.buttonBUpScroll = Button_MainBUpScroll
  MainManager.labelNickname = Info_Player/Label_Name
  MainManager.googleCloudPopup = Popup_GoogleCloud
  MainManager.googleCloud_StateMsg = Popup_GoogleCloud/Label_State
  MainManager.googleAuthPopup = Popup_GoogleAuth
  MainManager.buttonShopNewItem = Button_Shop/NewItem
  MainManager.reviewPopup = Popup_Review
  MainManager.panelAlert.obj = Popup_Alert
  MainManager.panelAlert.alertTitle = Popup_Alert/Label_Title
  MainManager.panelAlert.alertMessage = Popup_Alert/Label_Message
  MainManager.panelAlert.positiveBtn = Popup_Alert/Button_Yes
  MainManager.panelAlert.positiveText = Popup_Alert/Button_Yes/Label
  MainManager.panelAlert.negativeBtn = Popup_Alert/Button_No
  MainManager.panelAlert.negativeText = Popup_Alert/Button_No/Label
  MainManager.panelRankAlert = Panel_RankAlert
  MainManager.popupNotice = Popup_Notice
  MainManager.mainCam = Camera_Main
  MainManager.playerCam = Camera_Player
  MainManager.shopCam = Camera_Shop
  MainManager.upgradeCam = Camera_Upgrade
  MainManager.buttonOnline = Button_Online
  MainManager.cheaterNotice = Popup_CheaterNotice
  OptionManager.sliderSensitivity = Panel_Option/Slider_Sensitivity
  OptionManager.buttonAutoFire = Panel_Option/Button_AutoFire
  OptionManager.toggleLeftControl = Panel_Option/Toggle_LeftControl
  OptionManager.toggleInvertCam = Panel_Option/Toggle_InvertCam
  OptionManager.sliderSFX = Panel_Option/Slider_SFX
  OptionManager.sliderBGM = Panel_Option/Slider_BGM
  OptionManager.labelLanguage = Panel_Option/Label_Language
  OptionManager.toggleShowBlood = Panel_Option/Toggle_ShowBlood
  OptionManager.toggleShowDamage = Panel_Option/Toggle_ShowDamage
  OptionManager.buttonAutoGrenade = Panel_Option/Button_AutoGrenade
  OptionManager.buttonAutoHeal = Panel_Option/Button_AutoHeal
  MainManager.panelReward = Panel_Reward
  MainManager.panelStarterPack = Panel_Starterpack
  MainManager.panelEventItem.On = Belt_On, Supply5_On, Supply3_On
  MainManager.panelEventItem.Off = Belt_Off, Supply5_Off, Supply3_Off
  MainManager.panelEventItemPurchase.obj = Popup_EventItemPurchase
  UnityAdsManager.freegold_delay_sec = 1800
  UnityAdsManager.targets = Button_FreeGem
  UnityAdsManager.targetsText = [1]
  UnityAdsManager.popupRewardGem = Popup_RewardGem
  Shop: ShopManager
    ShopManager.itemGrid = Panel_Shop/ItemList/Grid
    ShopManager.itemObject = @Menu/ShopRow
    ShopManager.itemListView = Panel_Shop/ItemList
    ShopManager.curSelectItemType = Panel_Shop/Tabs/Button_Weapon
    ShopManager.curSelectItemTypeSub = Panel_Shop/SubTabs/Button_All
    ShopManager.curSelectItem = null
    ShopManager.slotShop = ShopStand
    ShopManager.slotShopObj = ShopStand/Stand
    ShopManager.slotShopPreviewObj = null
    ShopManager.slotHead = Player/Slot_Head
    ShopManager.slotFace = Player/Slot_Face
    ShopManager.slotBack = Player/Slot_Back
    ShopManager.slotFoot = Player/Slot_FootL, Player/Slot_FootR
    ShopManager.mainCam = Camera_Main
    ShopManager.playerCam = Camera_Player
    ShopManager.weaponCam = Camera_Shop
    ShopManager.infoWeapon.obj = Panel_Shop/Info_Weapon
    ShopManager.infoDefense.obj = Panel_Shop/Info_Defense
    ShopManager.infoSkin.obj = Panel_Shop/Info_Skin
    ShopManager.infoConsume.obj = Panel_Shop/Info_Consume
    ShopManager.defenseSpecialOption = Panel_Shop/Info_Defense/Label_SpecialOption
    ShopManager.defenseSpecialOptionDesc = Panel_Shop/Info_Defense/Label_SpecialOptionDesc
    ShopManager.popupBuyItem.obj = Panel_Shop/Popup_BuyItem
  Inventory: InventoryManager
    InventoryManager.itemTypeButtons = Panel_Inventory/Tabs/Button_Weapon, Panel_Inventory/Tabs/Button_Defense, Panel_Inventory/Tabs/Button_Skin, Panel_Inventory/Tabs/Button_Consume
    InventoryManager.itemGrid = Panel_Inventory/ItemList/Grid
    InventoryManager.itemObject = @Menu/InventoryRow
    InventoryManager.slotHead = Player/Slot_Head
    InventoryManager.slotFace = Player/Slot_Face
    InventoryManager.slotBack = Player/Slot_Back
    InventoryManager.slotFoot = Player/Slot_FootL, Player/Slot_FootR
    InventoryManager.popupUpgrade = Panel_Inventory/Popup_Upgrade
    InventoryManager.upgradeName = Panel_Inventory/Popup_Upgrade/Label_Name
    InventoryManager.upgradeLevel = Panel_Inventory/Popup_Upgrade/Label_Level
    InventoryManager.upgradeChance = Panel_Inventory/Popup_Upgrade/Label_Chance
    InventoryManager.upgradeChanceBlessed = Panel_Inventory/Popup_Upgrade/Label_ChanceBlessed
    InventoryManager.upgradeScroll = Panel_Inventory/Popup_Upgrade/Label_Scroll
    InventoryManager.upgradeBlessedScroll = Panel_Inventory/Popup_Upgrade/Label_BlessedScroll
    InventoryManager.upgradeUseBlessed = Panel_Inventory/Popup_Upgrade/Toggle_Blessed
    InventoryManager.upgradeResult = Panel_Inventory/Popup_Upgrade/Label_Result
  World: WorldManager
    WorldManager.stageButton = prefab StageButton
    WorldManager.root = Panel_World/Scroll View/Grid
    WorldManager.labelStage = Panel_World/Stage/Label_Stage
    WorldManager.labelDesc = Panel_World/Stage/Label_Desc
    WorldManager.texturePreview = Panel_World/Stage/Texture_Preview
    WorldManager.labelReward = Panel_World/Stage/Label_Reward
    WorldManager.sprRank = Panel_World/Stage/Sprite_Rank
  InApp: InAppManager
    InAppManager.goldTapButton = Button_MainGold
    InAppManager.cashTapButton = Button_MainCash
    InAppManager.upScrollTapButton = Button_MainUpScroll
    InAppManager.productListGold.prefab = prefab ProductListPrefab
    InAppManager.productListGem.prefab = prefab ProductListPrefab
    InAppManager.productListScroll.prefab = prefab ProductListPrefab
    InAppManager.productListGold.toggle = Panel_InApp/Button_Gold
    InAppManager.productListGold.tapButton = Panel_InApp/Button_Gold
    InAppManager.productListGem.toggle = Panel_InApp/Button_Gem
    InAppManager.productListGem.tapButton = Panel_InApp/Button_Gem
    InAppManager.productListScroll.toggle = Panel_InApp/Button_UpScroll
    InAppManager.productListScroll.tapButton = Panel_InApp/Button_UpScroll
    InAppManager.root = Panel_InApp/ProductList
    InAppManager.loading = Panel_InApp/Loading
  Profile: UserProfileManager
    UserProfileManager.panelStarterPack = Panel_Starterpack
    UserProfileManager.StarterPackButton = Button_StarterPack
    UserProfileManager.infoPlayer.obj = Info_Player
    UserProfileManager.infoPlayer.userName = Info_Player/Label_Name
    UserProfileManager.infoPlayer.rank = Info_Player/Sprite_Rank
    UserProfileManager.infoPlayer.exp = Info_Player/Slider_Exp
    UserProfileManager.panelRankUp.obj = Panel_RankUp
    UserProfileManager.panelRankUp.anim = Panel_RankUp
    UserProfileManager.panelRankUp.spriteRank = Panel_RankUp/Sprite_Rank
    UserProfileManager.panelRankUp.rewardListRoot = Panel_RankUp/Grid_Reward
    UserProfileManager.panelRankUp.rewardPrefab = prefab RewardUI
    UserProfileManager.panelCreateUserName.panel = Popup_CreateUserName
    UserProfileManager.panelCreateUserName.inputLabel = Popup_CreateUserName/Input_Name
    UserProfileManager.panelCreateUserName.button = Popup_CreateUserName/Button_OK
    UserProfileManager.panelCreateUserName.buttonLabel = Popup_CreateUserName/Button_OK/Label
Camera_Main: Camera
Camera_Player [off]: Camera
Camera_Shop [off]: Camera
Camera_Upgrade [off]: Camera
Player:
  Slot_Head:
  Slot_Face:
  Slot_Back:
  Slot_FootL:
  Slot_FootR:
ShopStand: Animation
  Stand: MeshRenderer
Info_Player:
  Label_Name: UILabel
  Sprite_Rank: UISprite
  Slider_Exp: UISlider
Button_MainGold: UIButton
  UIButton.onClick = Panel_InApp/Button_Gold.Set(Button_MainGold.hasChanged); MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_Gold.name)
  Label_gold: UILabel
Button_MainCash: UIButton
  UIButton.onClick = Panel_InApp/Button_Gem.Set(Button_MainCash.hasChanged); MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_Gem.name)
  Label_cash: UILabel
Button_MainUpScroll: UIButton
  UIButton.onClick = Panel_InApp/Button_UpScroll.Set(Button_MainUpScroll.hasChanged); MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_UpScroll.name)
  Label_UpScroll: UILabel
Button_MainBUpScroll: UIButton
  UIButton.onClick = Panel_InApp/Button_UpScroll.Set(Button_MainBUpScroll.hasChanged); MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_UpScroll.name)
  Label_BUpScroll: UILabel
Button_Shop: UIButton
  UIButton.onClick = MainManager.ShowObject(Panel_Shop); ShopManager.InitSelectItemType(Panel_Shop/Tabs/Button_Weapon)
  NewItem: UISprite
    UISprite.m_Enabled = false
Button_Inventory: UIButton
  UIButton.onClick = MainManager.ShowObject(Panel_Inventory)
Button_Option: UIButton
  UIButton.onClick = MainManager.ShowObject(Panel_Option)
Button_World: UIButton
  UIButton.onClick = MainManager.ShowObject(Panel_World)
Button_Online: UIButton
  UIButton.onClick = MainManager.MultiPlayStart()
Button_StarterPack [off]: UIButton
  UIButton.onClick = MainManager.ShowObject(Panel_Starterpack)
Panel_InApp [off]:
  Button_Close: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Panel_InApp)
  Button_Gold: UIToggle UIButton
    UIButton.onClick = MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_Gold.name)
  Button_Gem: UIToggle UIButton
    UIButton.onClick = MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_Gem.name)
  Button_UpScroll: UIToggle UIButton
    UIButton.onClick = MainManager.ShowObject(Panel_InApp); InAppManager.OnSelectTap(Panel_InApp/Button_UpScroll.name)
  ProductList:
  Loading [off]:
Popup_Alert [off]:
  Label_Title: UILabel UILocalize
  Label_Message: UILabel UILocalize
  Button_Yes: UIButton
    Label: UILabel UILocalize
  Button_No: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_Alert)
    Label: UILabel UILocalize
Panel_RankAlert [off]:
  Anchor - Center:
    Rank: UISprite
    Label: UILabel UILocalize
    Button_OK: UIButton AndroidKeyButton
      UIButton.onClick = MainManager.HideObject(Panel_RankAlert)
Popup_CheaterNotice [off]:
Panel_RankUp [off]: Animation
  Sprite_Rank: UISprite
  Grid_Reward: UIGrid
  Button_OK: UIButton AndroidKeyButton
    UIButton.onClick = UserProfileManager.GetRankReward()
Popup_CreateUserName [off]:
  Input_Name: UIInput
    UIInput.onChange = UserProfileManager.CheckUserName()
  Button_OK: UIButton
    UIButton.onClick = UserProfileManager.SetUserName(Popup_CreateUserName/Input_Name, Popup_NameError)
    UIButton.mIsEnabled = false
    Label: UILabel
Popup_NameError [off]:
  Button_OK: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_NameError)
Popup_Review [off]:
  Button_OK: UIButton
    UIButton.onClick = MainManager.ReviewPopupOk()
  Button_Cancel: UIButton
    UIButton.onClick = MainManager.ReviewPopupCancel()
Popup_GoogleCloud [off]:
  Label_State: UILabel
  Sprite: UISprite
  Button_Success: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_GoogleCloud)
    Label: UILabel
  Button_Fail: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_GoogleCloud)
    Label: UILabel
Popup_GoogleAuth [off]:
  Label: UILabel
  Sprite: UISprite
  Button: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_GoogleAuth)
Panel_Shop [off]:
  Anchor - Top:
    Button_Back: UIButton AndroidKeyButton
      UIButton.onClick = MainManager.HideObject(Panel_Shop)
  Tabs:
    Button_Weapon: UIButton
      UIButton.onClick = ShopManager.OnSelectItemType(Panel_Shop/Tabs/Button_Weapon); ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_All)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Defense: UIButton
      UIButton.onClick = ShopManager.OnSelectItemType(Panel_Shop/Tabs/Button_Defense); ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_All)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Skin: UIButton
      UIButton.onClick = ShopManager.OnSelectItemType(Panel_Shop/Tabs/Button_Skin); ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_All)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Consume: UIButton
      UIButton.onClick = ShopManager.OnSelectItemType(Panel_Shop/Tabs/Button_Consume); ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_All)
      Background: UISprite
      Sprite_icon: UISprite
  SubTabs:
    Button_All: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_All)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Primary: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Primary)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Secondary: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Secondary)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Melee: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Melee)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Head: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Head)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Face: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Face)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Back: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Back)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Foot: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Foot)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Bomb: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Bomb)
      Background: UISprite
      Sprite_icon: UISprite
    Button_Medical: UIButton
      UIButton.onClick = ShopManager.OnSelectItemTypeSub(Panel_Shop/SubTabs/Button_Medical)
      Background: UISprite
      Sprite_icon: UISprite
  ItemList: UIScrollView SpringPanel
    Grid: UIGrid
  Info_Weapon [off]:
  Info_Defense [off]:
    Label_SpecialOption: UILabel
    Label_SpecialOptionDesc: UILabel
  Info_Skin [off]:
  Info_Consume [off]:
  Popup_BuyItem [off]:
Panel_Inventory [off]:
  Anchor - Top:
    Button_Back: UIButton AndroidKeyButton
      UIButton.onClick = MainManager.HideObject(Panel_Inventory)
  Tabs:
    Button_Weapon: UIButton
      Background: UISprite
      Sprite_icon: UISprite
    Button_Defense: UIButton
      Background: UISprite
      Sprite_icon: UISprite
    Button_Skin: UIButton
      Background: UISprite
      Sprite_icon: UISprite
    Button_Consume: UIButton
      Background: UISprite
      Sprite_icon: UISprite
  ItemList: UIScrollView
    Grid: UIGrid
  Popup_Upgrade [off]:
    Label_Name: UILabel
    Label_Level: UILabel
    Label_Chance: UILabel
    Label_ChanceBlessed: UILabel
    Label_Scroll: UILabel
    Label_BlessedScroll: UILabel
    Toggle_Blessed: UIToggle
    Label_Result: UILabel
    Button_Use: UIButton
      UIButton.onClick = InventoryManager.UseScroll()
    Button_Close: UIButton AndroidKeyButton
      UIButton.onClick = InventoryManager.HideUpgradePopup()
Panel_Option [off]:
  Button_Back: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Panel_Option)
  Slider_Sensitivity: UISlider
  Button_AutoFire: UIButtonLeftControl UISprite
    UIButtonLeftControl.buttonSprite = Panel_Option/Button_AutoFire
    UIButtonLeftControl.label = Panel_Option/Button_AutoFire/Label
    UIButtonLeftControl.spriteNameNormal = Option_btn_on
    UIButtonLeftControl.spriteNamePress = Option_btn_off
    Label: UILabel
  Toggle_LeftControl: UIToggle UIButtonToggleValue
    UIButtonToggleValue.target = Panel_Option/Toggle_LeftControl
  Toggle_InvertCam: UIToggle UIButtonToggleValue
    UIButtonToggleValue.target = Panel_Option/Toggle_InvertCam
  Toggle_ShowBlood: UIToggle UIButtonToggleValue
    UIButtonToggleValue.target = Panel_Option/Toggle_ShowBlood
  Toggle_ShowDamage: UIToggle UIButtonToggleValue
    UIButtonToggleValue.target = Panel_Option/Toggle_ShowDamage
  Slider_SFX: UISlider
  Slider_BGM: UISlider
  Button_SensitivityDown: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_Sensitivity
  Button_SensitivityUp: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_Sensitivity
    UIButtonSliderValue.right = true
  Button_SFXDown: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_SFX
  Button_SFXUp: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_SFX
    UIButtonSliderValue.right = true
  Button_BGMDown: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_BGM
  Button_BGMUp: UIButtonSliderValue
    UIButtonSliderValue.target = Panel_Option/Slider_BGM
    UIButtonSliderValue.right = true
  Label_Language: UILabel
  Button_LanguageLeft: UIButtonLanguageValue
    UIButtonLanguageValue.target = Panel_Option/Label_Language
  Button_LanguageRight: UIButtonLanguageValue
    UIButtonLanguageValue.target = Panel_Option/Label_Language
    UIButtonLanguageValue.right = true
  Button_AutoGrenade: UIButton AutoUseGrenadeButton
    UIButton.onClick = AutoUseGrenadeButton.SwitchOnOff()
  Button_AutoHeal: UIButton AutoUserHealButton
    UIButton.onClick = AutoUserHealButton.SwitchOnOff()
Panel_World [off]:
  Button_Back: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Panel_World)
  Scroll View: UIScrollView
    Grid: UIGrid
  Stage:
    Label_Stage: UILabel
    Label_Desc: UILabel UILocalize
    Texture_Preview: UITexture
    Label_Reward: UILabel
    Sprite_Rank: UISprite
  Button_Start: UIButton
    UIButton.onClick = WorldManager.StartStage()
Popup_Notice [off]:
  Button_Close: UIButton AndroidKeyButton
    UIButton.onClick = MainManager.HideObject(Popup_Notice)
Panel_Starterpack [off]: StarterPack
  StarterPack.alertPopup = Panel_Starterpack/Popup_Confirm
  Popup_Confirm [off]:
Panel_Reward [off]: DailyPopup
  DailyPopup.buttons = [14]
  DailyPopup.rewardButton = null
EventItems:
  Belt_On [off]: LimitTime
  Belt_Off:
    Button_Belt: UIButton
  Supply5_On [off]: LimitTime
  Supply5_Off:
    Button_5Supply: UIButton
  Supply3_On [off]: LimitTime
  Supply3_Off:
    Button_3Supply: UIButton
Popup_EventItemPurchase [off]:
Popup_RewardGem [off]:
Button_FreeGem:
Popup_Coupon [off]: CouponWindow
Links: ExternalActivities
";
	}
}
