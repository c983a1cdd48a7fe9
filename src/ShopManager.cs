/*
 * Runs an in-game shop screen built on NGUI. Category and sub-category buttons choose which item
 * rows UpdateItemList builds from the DBTableManager shop lists. Selecting a row shows its stats
 * and a 3D preview, and the buy button opens a price popup whose confirmation spends gold or cash
 * and marks the item owned. Each row GameObject is named with its defineItem index, and both row
 * click handlers parse that name back with int.Parse. OnBuyItem must run before Buy because it
 * stores the chosen index and row; one StringBuilder field is shared across methods, and preview
 * state sits in the previewItem fields, where 0 means nothing is previewed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class ShopManager : MonoBehaviour {

	#region Inspector

	////////////////////////////////////////////////////////////////////////////////////////
	// Inspector

	[Serializable]
	public class InfoWeapon {
		/// <summary>
		/// Controls of the weapon stats panel; range, attackPerSec and ammo are sliders that
		/// UpdateItemInfo feeds with normalized fractions, and ammo with labelAmmo is hidden for
		/// melee weapons by ChangeItemInformation.
		/// </summary>
		public GameObject obj;
		public UILabel damage;
		public UISlider range;
		public UISlider attackPerSec;
		public UISlider ammo;
		public UILabel labelAmmo;
	}
	
	/// <summary>
	/// Defense stats panel; UpdateItemInfo writes the defense value from refDefense for the
	/// selected index.
	/// </summary>
	[Serializable]
	public class InfoDefense {
		public GameObject obj;
		public UILabel defense;
		public UILabel[] addStats;
	}

	/// <summary>
	/// Skin panel: health comes from refSkin, and message is a localized text whose key is the
	/// skin's objName.
	/// </summary>
	[Serializable]
	public class InfoSkin {
		public GameObject obj;
		public UILabel health;
		public UILocalize message;
	}

	/// <summary>
	/// Consumable panel: refKey switches between the Damage and HealHP keys by part type, refValue
	/// shows the level-dependent value, and desc is localized by objName.
	/// </summary>
	[Serializable]
	public class InfoConsume {
		public GameObject obj;
		public UILocalize refKey;
		public UILabel refValue;
		public UILocalize desc;
	}

	/// <summary>
	/// Purchase popup filled by OnBuyItem: buyTypeSingle shows one currency sprite and one price,
	/// buyTypeDual shows the gold and gem prices side by side, and amount is switched on only for
	/// consumables.
	/// </summary>
	[Serializable]
	public class PopupBuyItem {
		public GameObject obj;
		public UITexture objTexture;
		public UILabel amount;
		public GameObject buyTypeSingle;
		public UISprite buyType;
		public UILabel buyPrice;
		public GameObject buyTypeDual;
		public UILabel buyPrice1;
		public UILabel buyPrice2;
	}
	
	/// <summary>
	/// Shared by the defense and skin info views; UpdateItemInfo hides both labels for weapons and
	/// consumables and shows them for the other two types.
	/// </summary>
	public UILabel defenseSpecialOption;
	public UILabel defenseSpecialOptionDesc;
	
	public InfoWeapon infoWeapon;
	public InfoDefense infoDefense;
	public InfoSkin infoSkin;
	public InfoConsume infoConsume;

	/// <summary>
	/// Parent of the generated rows; its UIGrid lays them out and the SpringPanel on its parent
	/// scrolls the list.
	/// </summary>
	public Transform itemGrid;
	/// <summary>
	/// Row prefab cloned once per shop entry; UpdateItemList looks up children named Texture,
	/// Label_objName, Button_Buy, BuyType_Single, BuyType_Dual, NewItem, Label_amount and
	/// Label_amountText, so these names must exist in the prefab.
	/// </summary>
	public GameObject itemObject;

	/// <summary>
	/// Last highlighted category and sub-category buttons; their names minus the first seven
	/// characters are the keys UpdateItemList compares with literals such as Weapon or All.
	/// </summary>
	public Transform curSelectItemType;
	public Transform curSelectItemTypeSub;

	/// <summary>
	/// Material whose main texture is swapped to preview skins; being an asset, every renderer
	/// sharing it changes too, and DisablePreview puts back the texture of the mounted skin.
	/// </summary>
	public Material characterSkin;
	/// <summary>
	/// slotShop hosts the weapon or consumable preview model; slotShopObj is the default renderer
	/// hidden while a preview is shown and enabled again by DisablePreview.
	/// </summary>
	public Transform slotShop;
	public MeshRenderer slotShopObj;
	public GameObject slotShopPreviewObj;
	/// <summary>
	/// Each mount slot holds at most one preview child, which is found with GetChild(0) whenever it
	/// is replaced or cleared.
	/// </summary>
	public Transform slotHead;
	public Transform slotFace;
	public Transform slotBack;
	/// <summary>
	/// Two foot slots: a foot item is instantiated into the first and its instance cloned into the
	/// second.
	/// </summary>
	public Transform[] slotFoot = new Transform[2];

	/// <summary>
	/// Exactly one of these cameras is meant to be active; ChangeCameraView turns all off before
	/// turning one on.
	/// </summary>
	public GameObject mainCam;
	public GameObject playerCam;
	public GameObject weaponCam;

	/// <summary>
	/// While UpdateItemList rebuilds rows the list view is hidden and the indicator shown, and they
	/// swap back after a short wait.
	/// </summary>
	public GameObject itemListView;
	public GameObject itemListLoadIndicator;

	public PopupBuyItem popupBuyItem;

	#endregion


	#region Buy Item

	////////////////////////////////////////////////////////////////////////////////////////
	// Buy Item

	private int buyIdx;
	/// <summary>
	/// buyIdx and buyIdxTransform remember the row whose buy button was pressed; OnBuyItem writes
	/// them and Buy reads them, so Buy depends on OnBuyItem having run first.
	/// </summary>
	private Transform buyIdxTransform;

	/// <summary>
	/// The item's icon (the inventory shows the same ones).
	/// </summary>
	public static Texture LoadIcon(DefineItem item) {
		// The path is a folder chosen from itemType and partType followed by the objName, for
		// example itemType 2 with partType 103 gives icon/Defense/Back/icon_ plus the objName. An
		// unmatched pair leaves only the objName, and if nothing loads as a Texture the cast
		// yields null.
		StringBuilder sb = new StringBuilder();
		if(item.itemType == 1) {
			if(item.partType == 1) {
				sb.Append("icon/Weapon/Primary/icon_");
			} else if(item.partType == 2) {
				sb.Append("icon/Weapon/Secondary/icon_");
			} else if(item.partType == 3) {
				sb.Append("icon/Weapon/Melee/icon_");
			}
		} else if(item.itemType == 2) {
			if(item.partType == 101) {
				sb.Append("icon/Defense/Head/icon_");
			} else if(item.partType == 102) {
				sb.Append("icon/Defense/Face/icon_");
			} else if(item.partType == 103) {
				sb.Append("icon/Defense/Back/icon_");
			} else if (item.partType == 104) {
				sb.Append("icon/Defense/Foot/icon_");
			}
		} else if(item.itemType == 3) {
			sb.Append("icon/Skin/icon_");
		} else if(item.itemType == 4) {
			if(item.partType == 201) {
				sb.Append("icon/Consume/Bomb/icon_");
			} else if(item.partType == 206) {
				sb.Append("icon/Consume/Medical/icon_");
			}
		}

		sb.Append(item.objName);
		return Resources.Load(sb.ToString()) as Texture;
	}

	/// <summary>
	/// Handler for a row's buy button; it first runs the row selection so the info panel and
	/// preview follow the row, then fills and opens the purchase popup.
	/// </summary>
	public void OnBuyItem(Transform button) {
		OnSelectItem(button);
		// The row GameObject was named after its defineItem index by UpdateItemList, so its name
		// parses back to the table key.
		int idx = int.Parse(button.name);
		buyIdx = idx;
		buyIdxTransform = button;
		DefineItem item = DBTableManager.Instance.defineItem[idx];

		popupBuyItem.objTexture.mainTexture = LoadIcon(item);
		
		// Only consumables show an owned count, written as a colon followed by the inventory
		// amount of the item's slot (slotNum is 1-based). The text is appended straight to the
		// shared builder, which relies on every earlier user having left it empty.
		if(item.itemType == 4) {
			popupBuyItem.amount.gameObject.SetActive(true);
			if(item.partType == 201) {
				sb.Append(":");
				sb.Append(DataManager.Instance.gameData.userInventory.bomb[item.slotNum - 1].amount);
				popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
				sb.Length = 0;
			}
			else if(item.partType == 206) {
				sb.Append(":");
				sb.Append(DataManager.Instance.gameData.userInventory.medical[item.slotNum - 1].amount);
				popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
				sb.Length = 0;
			}
		}
		else {
			popupBuyItem.amount.gameObject.SetActive(false);
		}

		// buyType 3 has both currency bits set, so the dual layout shows both prices: gold is the
		// base price times 100 and gems the base price, so a buyPrice of 50 shows 5000 gold and 50
		// gems.
		if(item.buyType == 3) {
			int nPrice = GetPrice(buyIdx);
			int nPriceGold = nPrice * 100;
			popupBuyItem.buyPrice1.text = nPriceGold.ToString();
			popupBuyItem.buyPrice2.text = nPrice.ToString();
			
			popupBuyItem.buyTypeSingle.SetActive(false);
			popupBuyItem.buyTypeDual.SetActive(true);
		}
		else {
			int nPrice = GetPrice(idx);
			// CheckBuyType tests bit 1, so only gold-priced non-consumables get the multiplier:
			// buyType 1 with buyPrice 50 shows 5000, buyType 2 shows 50, and consumables always
			// show the GetPrice value unchanged. The sprite name is buyType_ followed by the
			// buyType value.
			if(item.itemType != 4 && CheckBuyType(item.buyType, 1)) {
				nPrice *= 100;
			}
			
			sb.Append("buyType_");
			sb.Append(item.buyType.ToString());
			popupBuyItem.buyType.spriteName = sb.ToString();
			sb.Length = 0;
			
			popupBuyItem.buyPrice.text = nPrice.ToString();
			
			popupBuyItem.buyTypeSingle.SetActive(true);
			popupBuyItem.buyTypeDual.SetActive(false);
		}

		popupBuyItem.obj.SetActive(true);
	}

	/// <summary>
	/// Confirms the popup purchase for buyIdx. Consumables pay in the currency of their own buyType
	/// and ignore the argument; other items take the currency from the string, buyType_1 for gold
	/// and buyType_2 for gems, and any other string returns before anything is charged or saved.
	/// </summary>
	public void Buy(string type) {
		DefineItem item = DBTableManager.Instance.defineItem[buyIdx];
		byte buyType = 0;
		
		// Consumable branch: charge the GetPrice value in gold or cash, add one to the stack,
		// refresh the wallet display and rewrite the popup's count label, leaving the popup open
		// so further units can be bought.
		if(item.itemType == 4) {
			int nPrice = GetPrice(buyIdx);
			// Gold-priced consumables pay the GetPrice value without the 100 multiplier that
			// non-consumables use in gold.
			if(item.buyType == 1) {
				if(DataManager.Instance.gameDataACT.gold >= nPrice) {
					DataManager.Instance.gameDataACT.gold -= nPrice;
					SetInvenItemHave (buyIdx);
					mainManager.UpdateUserWallet (MainManager.WalletType.Gold);
					
					if(item.partType == 201) {
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.bomb[item.slotNum - 1].amount);
						popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
						sb.Length = 0;
					}
					else if(item.partType == 206) {
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.medical[item.slotNum - 1].amount);
						popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
						sb.Length = 0;
					}
				} else {
					mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughGold, "Alert_Title_Gold", "Alert_Msg_Gold", "YES", "NO");
				}
			} else if(item.buyType == 2) {
				if(DataManager.Instance.gameDataACT.cash >= nPrice) {
					DataManager.Instance.gameDataACT.cash -= nPrice;
					SetInvenItemHave (buyIdx);
					mainManager.UpdateUserWallet (MainManager.WalletType.Gem);
					
					if(item.partType == 201) {
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.bomb[item.slotNum - 1].amount);
						popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
						sb.Length = 0;
					}
					else if(item.partType == 206) {
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.medical[item.slotNum - 1].amount);
						popupBuyItem.amount.gameObject.GetComponent<UILabel>().text = sb.ToString();
						sb.Length = 0;
					}
				} else {
					mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughGem, "Alert_Title_Gem", "Alert_Msg_Gem", "YES", "NO");
				}
			}
		}
		else {
			// Maps the currency string to 1 for gold or 2 for gems; any other text leaves 0.
			if(type == "buyType_1") {
				buyType = 1;
			} else if(type == "buyType_2") {
				buyType = 2;
			}
			
			// An unknown currency string exits here, so nothing is charged and SaveData is not
			// called.
			if(buyType == 0) {
				return;
			}
			
			int nPrice = GetPrice(buyIdx);
			// Gold costs 100 times the base price and gems the base price itself, matching what
			// OnBuyItem and SetPrice display; a base of 50 costs 5000 gold or 50 gems.
			int nPriceGold = nPrice * 100;

			if(buyType == 1) {
				if(DataManager.Instance.gameDataACT.gold >= nPriceGold) {
					DataManager.Instance.gameDataACT.gold -= nPriceGold;
					SetInvenItemHave (buyIdx);
					
					// After a non-consumable is bought the popup closes and the row's buy button
					// and both price groups are hidden, the same look UpdateItemList gives owned
					// items.
					popupBuyItem.obj.SetActive(false);
					buyIdxTransform.FindChild("Button_Buy").gameObject.SetActive(false);
					buyIdxTransform.FindChild("BuyType_Single").gameObject.SetActive(false);
					buyIdxTransform.FindChild("BuyType_Dual").gameObject.SetActive(false);

					mainManager.UpdateUserWallet (MainManager.WalletType.Gold);
				} else {
					mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughGold, "Alert_Title_Gold", "Alert_Msg_Gold", "YES", "NO");
				}
			} else if(buyType == 2) {
				if(DataManager.Instance.gameDataACT.cash >= nPrice) {
					DataManager.Instance.gameDataACT.cash -= nPrice;
					SetInvenItemHave (buyIdx);
					
					popupBuyItem.obj.SetActive(false);
					buyIdxTransform.FindChild("Button_Buy").gameObject.SetActive(false);
					buyIdxTransform.FindChild("BuyType_Single").gameObject.SetActive(false);
					buyIdxTransform.FindChild("BuyType_Dual").gameObject.SetActive(false);

					mainManager.UpdateUserWallet (MainManager.WalletType.Gem);
				} else {
					mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughGem, "Alert_Title_Gem", "Alert_Msg_Gem", "YES", "NO");
				}
			}
		}

		// Runs after successful purchases and after failed payments that only showed an alert;
		// only the unknown-currency return skips it.
		DataManager.Instance.SaveData();
	}

	/// <summary>
	/// Starts from the defineItem buyPrice; bombs and medical items instead use the refConsume row
	/// with the same index, picked by the inventory slot's level: level 0 gives refConsume.buyPrice
	/// and level n gives price[n-1], so a bomb at level 2 costs price[1]. The result is the
	/// unscaled base, and callers apply the gold multiplier themselves.
	/// </summary>
	private int GetPrice(int itemcode)
	{
		DefineItem item = DBTableManager.Instance.defineItem[itemcode];
		int price = 0;
		
		// 기본은 buyPrice
		price = item.buyPrice;
		
		if(item.partType == 201) {
			int tech = DataManager.Instance.gameData.userInventory.bomb[item.slotNum - 1].level;
			int buyPrice = 0;
			if(tech == 0) {
				buyPrice = DBTableManager.Instance.refConsume[itemcode].buyPrice;
			} else {
				buyPrice = DBTableManager.Instance.refConsume[itemcode].price[tech - 1];
			}
			
			price = buyPrice;
		} else if(item.partType == 206) {
			int tech = DataManager.Instance.gameData.userInventory.medical[item.slotNum - 1].level;
			int buyPrice = 0;
			if(tech == 0) {
				buyPrice = DBTableManager.Instance.refConsume[itemcode].buyPrice;
			} else {
				buyPrice = DBTableManager.Instance.refConsume[itemcode].price[tech - 1];
			}
			
			price = buyPrice;
		}
		
		return price;
	}
	
	/// <summary>
	/// Marks the inventory slot for the item as owned. slotNum is 1-based in every array, and
	/// primary weapons are split further by weaponClass 2 to 6 into the shotgun, subMachinegun,
	/// rifle, machinegun and special lists.
	/// </summary>
	private void SetInvenItemHave(int itemcode)
	{
		DefineItem item = DBTableManager.Instance.defineItem[itemcode];
		if(item.itemType == 1) {
			if(item.partType == 1) {
				if(item.weaponClass == 2) {
					DataManager.Instance.gameData.userInventory.primary.shotgun[item.slotNum-1].isHave = true;
				} else if(item.weaponClass == 3) {
					DataManager.Instance.gameData.userInventory.primary.subMachinegun[item.slotNum-1].isHave = true;
				} else if(item.weaponClass == 4) {
					DataManager.Instance.gameData.userInventory.primary.rifle[item.slotNum-1].isHave = true;
				} else if(item.weaponClass == 5) {
					DataManager.Instance.gameData.userInventory.primary.machinegun[item.slotNum-1].isHave = true;
				} else if(item.weaponClass == 6) {
					DataManager.Instance.gameData.userInventory.primary.special[item.slotNum-1].isHave = true;
				}
			} else if(item.partType == 2) {
				DataManager.Instance.gameData.userInventory.secondary[item.slotNum-1].isHave = true;
			} else if(item.partType == 3) {
				DataManager.Instance.gameData.userInventory.melee[item.slotNum-1].isHave = true;
			}
		} else if(item.itemType == 2) {
			if(item.partType == 101) {
				DataManager.Instance.gameData.userInventory.head[item.slotNum-1].isHave = true;
			} else if(item.partType == 102) {
				DataManager.Instance.gameData.userInventory.face[item.slotNum-1].isHave = true;
			} else if(item.partType == 103) {
				DataManager.Instance.gameData.userInventory.back[item.slotNum-1].isHave = true;
			} else if(item.partType == 104) {
				DataManager.Instance.gameData.userInventory.foot[item.slotNum-1].isHave = true;
			}
		} else if(item.itemType == 3) {
			// Skin
			DataManager.Instance.gameData.userInventory.skin[item.slotNum-1].isHave = true;
		} else if(item.itemType == 4) {
			// Consumables are both flagged as owned and counted, so repeated purchases stack in
			// the same slot.
			if(item.partType == 201) {
				// Bomb
				if(DataManager.Instance.gameData.userInventory.bomb[item.slotNum-1].isHave == false) {
					DataManager.Instance.gameData.userInventory.bomb[item.slotNum-1].isHave = true;
				}
				
				// Each purchase adds one to the owned count, but only while the count is below
				// 255.
				if(DataManager.Instance.gameData.userInventory.bomb[item.slotNum-1].amount < 255) { 
					DataManager.Instance.gameData.userInventory.bomb[item.slotNum-1].amount += 1;
				}
			} else if(item.partType == 206) {
				// Medical
				if(DataManager.Instance.gameData.userInventory.medical[item.slotNum-1].isHave == false) {
					DataManager.Instance.gameData.userInventory.medical[item.slotNum-1].isHave = true;
				}
				
				// Same ceiling of 255 as the bomb count.
				if(DataManager.Instance.gameData.userInventory.medical[item.slotNum-1].amount < 255) { 
					DataManager.Instance.gameData.userInventory.medical[item.slotNum-1].amount += 1;
				}
			}
		}
	}

	#endregion


	#region Item Type

	////////////////////////////////////////////////////////////////////////////////////////
	// Item Type

	public void InitSelectItemType(Transform button) {
		// Defers the initial category selection to a coroutine so the click is simulated a frame
		// later.
		StartCoroutine("InitStartPanel", button);
	}

	private IEnumerator InitStartPanel(Transform button) {
		// Waits one frame, then sends OnClick to every component on the button's GameObject, so
		// the button's click handlers run as if it had been pressed.
		yield return null;
		((button.GetComponent(typeof(UIButton)) as UIButton) as UIButton).SendMessage("OnClick");
	}

	/// <summary>
	/// Category button handler: restores the previous button's bar background and plain icon,
	/// highlights this one with the overlay background and the _H icon, then picks the camera. The
	/// category is the button name without its first seven characters, and icon_ plus that suffix
	/// must name a sprite. Weapon and Consume use the weapon camera, Defense and Skin the player
	/// camera, and any other suffix leaves the cameras as they are; the list itself is rebuilt only
	/// by OnSelectItemTypeSub.
	/// </summary>
	public void OnSelectItemType(Transform button) {
		if(curSelectItemType != null) {
			curSelectItemType.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_bar";
			curSelectItemType.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + curSelectItemType.name.Substring(7);
		}
		
		button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_overay";
		button.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + button.name.Substring(7) + "_H";
		curSelectItemType = button;
		
		if(button.name.Substring(7) == "Weapon") {
			ChangeCameraView(CameraMode.WeaponShop);
		} else if(button.name.Substring(7) == "Defense") {
			ChangeCameraView(CameraMode.Player);
		} else if(button.name.Substring(7) == "Skin") {
			ChangeCameraView(CameraMode.Player);
		} else if(button.name.Substring(7) == "Consume") {
			ChangeCameraView(CameraMode.WeaponShop);
		}
	}

	/// <summary>
	/// Sub-category handler with the same highlight swap, followed by a list rebuild. A null button
	/// keeps the previous sub-category, so the list is rebuilt for the current category with that
	/// earlier choice; curSelectItemTypeSub must already be set because UpdateItemList reads its
	/// name.
	/// </summary>
	public void OnSelectItemTypeSub(Transform button) {
		if(curSelectItemTypeSub != null) {
			curSelectItemTypeSub.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_bar";
			curSelectItemTypeSub.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + curSelectItemTypeSub.name.Substring(7);
		}
		
		if(button != null) {
			button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_overay";
			button.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + button.name.Substring(7) + "_H";
			curSelectItemTypeSub = button;
		}

		// Rebuilds the rows for the current category and sub-category pair.
		StartCoroutine("UpdateItemList");
	}

	//are we able to buy?
	private bool CheckBuyType(byte buytype, byte comparetype)
	{
		//0? cannot buy
		//comparetype? 1?gold, 2?gem
		return (buytype & (byte)comparetype) != 0;
	}

	/// <summary>
	/// Fills one half of the dual price display. Gold (comparetype 1) is shown at 100 times the
	/// price; if the buyType lacks that bit, the label gets the localized NotBuy text and both
	/// label and sprite are hidden. For example buyType 1 with price 30 shows 3000 gold and nothing
	/// for gems, buyType 3 shows 3000 and 30.
	/// </summary>
	private void SetPrice(byte buytype, byte comparetype, int nPrice, UILabel label, GameObject sprite) {
		if(comparetype == 1)
			nPrice *= 100;
		
		if(CheckBuyType(buytype, comparetype)) {
			label.gameObject.SetActive(true);
			sprite.SetActive(true);
			label.text = nPrice.ToString();
		} else {
			label.text = Localization.Get("NotBuy");
			label.gameObject.SetActive(false);
			sprite.SetActive(false);
		}
	}

	#endregion


	#region Update Item List

	////////////////////////////////////////////////////////////////////////////////////////
	// Update Item List

	private List<GameObject> itemList = new List<GameObject>();
	/// <summary>
	/// itemList holds the rows built by the last rebuild so the next one can destroy them. sb is
	/// the builder shared across the class: each use ends with Length = 0, and OnBuyItem and Buy
	/// append without clearing first, so every user must leave it empty.
	/// </summary>
	private StringBuilder sb = new StringBuilder();

	/// <summary>
	/// Coroutine that rebuilds the item grid. It hides the list behind the load indicator, destroys
	/// the previous rows, then instantiates one row per index in the matching DBTableManager shop
	/// list; the sub-category All runs every sub-list of the category in turn. Afterwards the grid
	/// is re-enabled, the scroll panel is sent back to the origin, and after 0.1 seconds the list
	/// replaces the indicator.
	/// </summary>
	private IEnumerator UpdateItemList() {
		// Both names lose their first seven characters before comparison; a sub-category with no
		// branch in the selected category yields an empty grid.
		string selectItemType = curSelectItemType.name.Substring(7);
		string selectItemTypeSub = curSelectItemTypeSub.name.Substring(7);
		
		itemListView.SetActive(false);
		itemListLoadIndicator.SetActive(true);
		
		// Unity defers Destroy to the end of the frame, so old rows still exist while new ones are
		// created; clearing the list keeps only the new rows for the next rebuild.
		for(int i=0; i<itemList.Count; i++) {
			Destroy(itemList[i]);
		}
		itemList.Clear();

		// Weapon Item
		if(selectItemType == "Weapon") {
			if(selectItemTypeSub == "Primary" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopPrimary.Count; i++) {
					int idx = DBTableManager.Instance.shopPrimary[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Weapon/Primary/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					byte classtype = defineItem.weaponClass;
					// weaponClass selects the inventory list with the same 2 to 6 mapping as
					// SetInvenItemHave and GetItemLevel.
					InvenWeapon[] weapons = null;
					if(classtype == 2) {
						weapons = DataManager.Instance.gameData.userInventory.primary.shotgun;
					} else if(classtype == 3) {
						weapons = DataManager.Instance.gameData.userInventory.primary.subMachinegun;
					} else if(classtype == 4) {
						weapons = DataManager.Instance.gameData.userInventory.primary.rifle;
					} else if(classtype == 5) {
						weapons = DataManager.Instance.gameData.userInventory.primary.machinegun;
					} else if(classtype == 6) {
						weapons = DataManager.Instance.gameData.userInventory.primary.special;
					}
					
					// Owned items hide the buy button and both price groups; unowned ones show the
					// dual layout, fill each currency half through SetPrice, and wire the buy
					// button to OnBuyItem with this row's transform as its argument.
					if(weapons[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						// NGUI EventDelegate bound by method name; parameters[0] is the Transform
						// argument the target method receives.
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}

					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					// The name is the defineItem index that OnSelectItem and OnBuyItem parse back,
					// so it has to stay a plain integer.
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					// Rows whose index is a key of refNewItem get their NewItem sprite enabled;
					// otherwise the prefab's setting is left alone.
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
			// Secondary rows use the same layout as primary ones, with ownership read straight
			// from the secondary list by slot.
			if(selectItemTypeSub == "Secondary" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopSecondary.Count; i++) {
					int idx = DBTableManager.Instance.shopSecondary[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Weapon/Secondary/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.secondary[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}

					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
			if(selectItemTypeSub == "Melee" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopMelee.Count; i++) {
					int idx = DBTableManager.Instance.shopMelee[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Weapon/Melee/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.melee[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
		}
		// Defense Item
		else if(selectItemType == "Defense") {
			if(selectItemTypeSub == "Head" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopHead.Count; i++) {
					int idx = DBTableManager.Instance.shopHead[i];
					// Head items that are keys of refEventItem are left out of the shop list; no
					// other list is filtered this way.
					if(DBTableManager.Instance.refEventItem.ContainsKey(idx)) {
						continue;
					}
					
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Defense/Head/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.head[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
			// Face, back and foot rows follow the head layout without the refEventItem filter.
			if(selectItemTypeSub == "Face" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopFace.Count; i++) {
					int idx = DBTableManager.Instance.shopFace[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Defense/Face/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.face[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
			if(selectItemTypeSub == "Back" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopBack.Count; i++) {
					int idx = DBTableManager.Instance.shopBack[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Defense/Back/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.back[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
			if(selectItemTypeSub == "Foot" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopFoot.Count; i++) {
					int idx = DBTableManager.Instance.shopFoot[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Defense/Foot/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.foot[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
		} else if(selectItemType == "Skin") {
			// Skins have no sub-lists, so only the All sub-category builds them.
			if(selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopSkin.Count; i++) {
					int idx = DBTableManager.Instance.shopSkin[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					GameObject obj = Instantiate(itemObject) as GameObject;
					
					// icon
					sb.Append("icon/Skin/icon_");
					sb.Append(defineItem.objName);
					Texture icon = Resources.Load(sb.ToString()) as Texture;
					sb.Length = 0;
					obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
					
					// name
					obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
					
					// item process
					if(DataManager.Instance.gameData.userInventory.skin[defineItem.slotNum-1].isHave) {
						GameObject buyButton = obj.transform.FindChild("Button_Buy").gameObject;
						buyButton.SetActive(false);
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
					} else {
						obj.transform.FindChild("BuyType_Single").gameObject.SetActive(false);
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(true);
						SetPrice(defineItem.buyType, 1, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice1").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType1").gameObject);
						SetPrice(defineItem.buyType, 2, defineItem.buyPrice, obj.transform.FindChild("BuyType_Dual/Label_buyPrice2").GetComponent<UILabel>(), obj.transform.FindChild("BuyType_Dual/Sprite_buyType2").gameObject);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
					}
					
					// event process
					obj.transform.parent = itemGrid;
					InitTransform(obj.transform);
					obj.name = idx.ToString();
					EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
					eventBtn.parameters[0].obj = obj.transform;
					obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
					itemList.Add(obj);
					if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
						obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
					}
				}
			}
		} else if(selectItemType == "Consume") {
			if(selectItemTypeSub == "Bomb" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopBomb.Count; i++) {
					int idx = DBTableManager.Instance.shopBomb[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					// Entries with buyType 3 are not listed as consumables, so consumable rows
					// always use the single-currency layout with the sprite buyType_ followed by
					// the buyType.
					if(defineItem.buyType != 3) {
						GameObject obj = Instantiate(itemObject) as GameObject;
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
						// icon
						sb.Append("icon/Consume/Bomb/icon_");
						sb.Append(defineItem.objName);
						Texture icon = Resources.Load(sb.ToString()) as Texture;
						sb.Length = 0;
						obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
						
						// name
						obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
						
						sb.Append("buyType_");
						sb.Append(defineItem.buyType);
						obj.transform.FindChild("BuyType_Single").FindChild("Sprite_buyType").GetComponent<UISprite>().spriteName = sb.ToString();
						sb.Length = 0;
						
						// Owned count as a colon plus the slot amount, with both amount labels
						// switched on.
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.bomb[defineItem.slotNum - 1].amount);
						obj.transform.FindChild("Label_amount").GetComponent<UILabel>().text = sb.ToString();
						obj.transform.FindChild("Label_amount").gameObject.SetActive(true);
						obj.transform.FindChild("Label_amountText").gameObject.SetActive(true);
						sb.Length = 0;
						
						// Same level-based price as GetPrice, shown without any gold multiplier.
						int tech = DataManager.Instance.gameData.userInventory.bomb[defineItem.slotNum - 1].level;
						int buyPrice = 0;
						if(tech == 0) {
							buyPrice = DBTableManager.Instance.refConsume[idx].buyPrice;
						} else {
							buyPrice = DBTableManager.Instance.refConsume[idx].price[tech - 1];
						}
						
						obj.transform.FindChild("BuyType_Single").FindChild("Label_buyPrice").GetComponent<UILabel>().text = buyPrice.ToString();
						
						// event process
						obj.transform.parent = itemGrid;
						InitTransform(obj.transform);
						obj.name = idx.ToString();
						EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
						eventBtn.parameters[0].obj = obj.transform;
						obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
						
						// Consumable rows keep the buy button wired whether or not the item is
						// already owned.
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
						
						itemList.Add(obj);
						if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
							obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
						}
					}
				}
			}
			// Medical rows mirror the bomb rows, reading the medical inventory list and the same
			// refConsume pricing.
			if(selectItemTypeSub == "Medical" || selectItemTypeSub == "All") {
				for(int i=0; i<DBTableManager.Instance.shopMedical.Count; i++) {
					int idx = DBTableManager.Instance.shopMedical[i];
					DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
					
					if(defineItem.buyType != 3) {
						GameObject obj = Instantiate(itemObject) as GameObject;
						obj.transform.FindChild("BuyType_Dual").gameObject.SetActive(false);
						
						// icon
						sb.Append("icon/Consume/Medical/icon_");
						sb.Append(defineItem.objName);
						Texture icon = Resources.Load(sb.ToString()) as Texture;
						sb.Length = 0;
						obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = icon;
						
						// name
						obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;
						
						sb.Append("buyType_");
						sb.Append(defineItem.buyType);
						obj.transform.FindChild("BuyType_Single").FindChild("Sprite_buyType").GetComponent<UISprite>().spriteName = sb.ToString();
						sb.Length = 0;
						
						sb.Append(":");
						sb.Append(DataManager.Instance.gameData.userInventory.medical[defineItem.slotNum - 1].amount);
						obj.transform.FindChild("Label_amount").GetComponent<UILabel>().text = sb.ToString();
						obj.transform.FindChild("Label_amount").gameObject.SetActive(true);
						obj.transform.FindChild("Label_amountText").gameObject.SetActive(true);
						sb.Length = 0;
						
						int tech = DataManager.Instance.gameData.userInventory.medical[defineItem.slotNum - 1].level;
						int buyPrice = 0;
						if(tech == 0) {
							buyPrice = DBTableManager.Instance.refConsume[idx].buyPrice;
						} else {
							buyPrice = DBTableManager.Instance.refConsume[idx].price[tech - 1];
						}
						
						obj.transform.FindChild("BuyType_Single").FindChild("Label_buyPrice").GetComponent<UILabel>().text = buyPrice.ToString();
						
						// event process
						obj.transform.parent = itemGrid;
						InitTransform(obj.transform);
						obj.name = idx.ToString();
						EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
						eventBtn.parameters[0].obj = obj.transform;
						obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);
						
						EventDelegate buyBtn = new EventDelegate(this, "OnBuyItem");
						buyBtn.parameters[0].obj = obj.transform;
						obj.transform.FindChild("Button_Buy").GetComponent<UIButton>().onClick.Add(buyBtn);
						
						itemList.Add(obj);
						if(DBTableManager.Instance.refNewItem.ContainsKey(idx)) {
							obj.transform.FindChild ("NewItem").GetComponent<UISprite> ().enabled = true;
						}
					}
				}
			}
		}

		// The grid's UIGrid is enabled and the SpringPanel on its parent is aimed at the origin
		// and enabled, so the scroll position returns to the start of the list.
		itemGrid.GetComponent<UIGrid>().enabled = true;
		SpringPanel springPanel = itemGrid.parent.GetComponent<SpringPanel>();
		springPanel.target = Vector3.zero;
		springPanel.enabled = true;
			
		// The list stays hidden behind the indicator for 0.1 seconds after the rows are placed.
		yield return new WaitForSeconds(0.1f);
		
		itemListView.SetActive(true);
		itemListLoadIndicator.SetActive(false);
	}

	#endregion


	#region Update Item Info

	////////////////////////////////////////////////////////////////////////////////////////
	// Update Item Info

	private const float RANGE = 100f;
	/// <summary>
	/// Slider scales: distance over 100, attackPerSec over 20 and bulletPerClip over 200 give the
	/// fraction shown, so a distance of 50 fills half of the range slider and a clip of 30 gives
	/// 0.15.
	/// </summary>
	private const float ATTACKPERSEC = 20f;
	private const float AMMO = 200f;
	
	/// <summary>
	/// Indices of the previewed item per slot; 0 means no preview in every check, so a defineItem
	/// index of 0 counts as nothing previewed.
	/// </summary>
	private int previewItemShop = 0;
	private int previewItemHead = 0;
	private int previewItemFace = 0;
	private int previewItemBack = 0;
	private int previewItemFoot = 0;
	private int previewItemSkin = 0;
	
	private CameraMode cameraMode = CameraMode.Main;
	
	/// <summary>
	/// curSelectIdx is the selected row's index, or 0 after a row is clicked a second time;
	/// ChangeItemInformation reads it to decide on the ammo display. curSelectItem is the
	/// highlighted row.
	/// </summary>
	private int curSelectIdx = 0;
	public Transform curSelectItem;

	/// <summary>
	/// Row click handler, also called by OnBuyItem. A new row is highlighted and its info shown
	/// with mounting; clicking the row already selected resets curSelectIdx to 0, calls
	/// UpdateItemInfo with mount false, which empties a defense piece's preview slot, and restores
	/// the bar background.
	/// </summary>
	public void OnSelectItem(Transform button) {
		if(curSelectItem != null) {
			curSelectItem.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn3_bar";
		}
		
		button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn3_overay";
		curSelectItem = button;
		int idx = int.Parse(curSelectItem.name.ToString());
		// For a row named 12, the first click stores 12 and mounts the preview; a second click
		// finds 12 equal, resets to 0 and unmounts.
		if(curSelectIdx != idx) {
			curSelectIdx = idx;
			UpdateItemInfo(idx);
		} else {
			curSelectIdx = 0;
			UpdateItemInfo(idx, false);
			button.FindChild ("Background").GetComponent<UISprite> ().spriteName = "Popup_btn3_bar";
		}
	}
	
	/// <summary>
	/// Fills the special-option text from the item's options. Each entry's Value supplies a desc
	/// array indexed by language, 0 when the game option is Korean and 1 otherwise. Entries are
	/// joined with a comma and space, a line break goes in before the third entry, and the last
	/// separator is cut off: options A, B, C give A, B, then a new line with C. No options clear
	/// the text.
	/// </summary>
	private void UpdateSpecialOptionDesc(DefineItem defItem) {
		if(defItem.options.Count == 0) {
			defenseSpecialOptionDesc.text = string.Empty;
		}
		else {
			
			int language = DataManager.Instance.gameOption.language == "Korean" ? 0 : 1;
			// A local builder, separate from the shared sb field.
			var sb = new System.Text.StringBuilder();
			var i = 0;
			foreach(var option in defItem.options) {
				
				// new line after two options
				if(i == 2)
					sb.AppendLine();
				
				sb.Append(option.Value.desc[language]).Append(", ");
				i++;
			}
			// Strips the trailing comma and space of the last entry; this branch runs only with at
			// least one option, so those two characters are present.
			sb.Remove(sb.Length - 2, 2);
			
			defenseSpecialOptionDesc.text = sb.ToString();
		}
	}

	/// <summary>
	/// Shows the info panel and preview for a defineItem index. With mount false the current info
	/// panel stays and defense pieces are taken out of their preview slot instead of put in;
	/// weapons, skins and consumables are previewed either way. Each type reads its stats from its
	/// own ref table by the same index.
	/// </summary>
	private void UpdateItemInfo(int idx, bool mount = true) {
		DefineItem temp = DBTableManager.Instance.defineItem[idx];
		if(temp.itemType == 1) {
			previewItemShop = idx;
			UpdateShopPreview();
			if(mount) {
				ChangeItemInformation(infoWeapon.obj);
			}
			
			RefWeapon weapon = DBTableManager.Instance.refWeapon[idx];
			
			infoWeapon.damage.text = weapon.damage.ToString();
			infoWeapon.range.value = ((float)weapon.distance/RANGE);
			infoWeapon.attackPerSec.value = ((float)weapon.attackPerSec/ATTACKPERSEC);
			// bulletPerClip is cast to int and divided by the float constant, so the division
			// still happens in floating point.
			infoWeapon.ammo.value = ((int)weapon.bulletPerClip/AMMO);
			defenseSpecialOption.gameObject.SetActive(false);
			defenseSpecialOptionDesc.gameObject.SetActive(false);
			
		} else if(temp.itemType == 2) {
			
			#region Defense
			
			// Each defense part type has its own preview field, and only the matching slot is
			// refreshed.
			if(temp.partType == 101) {
				if(mount) {
					previewItemHead = idx;
				} else {
					previewItemHead = 0;
				}
				UpdateMountPreview(UpdateMountType.Head);
			} else if(temp.partType == 102) {
				if(mount) {
					previewItemFace = idx;
				} else {
					previewItemFace = 0;
				}
				UpdateMountPreview(UpdateMountType.Face);
			} else if(temp.partType == 103) {
				if(mount) {
					previewItemBack = idx;
				} else {
					previewItemBack = 0;
				}
				UpdateMountPreview(UpdateMountType.Back);
			} else if(temp.partType == 104) {
				if(mount) {
					previewItemFoot = idx;
				} else {
					previewItemFoot = 0;
				}
				UpdateMountPreview(UpdateMountType.Foot);
			}
			
			UpdateSpecialOptionDesc(temp);
			
			if(mount) {
				ChangeItemInformation(infoDefense.obj);
			}
			
			RefDefense refDefense = DBTableManager.Instance.refDefense[idx];
			
			infoDefense.defense.text = refDefense.defense.ToString();
			defenseSpecialOption.gameObject.SetActive(true);
			defenseSpecialOptionDesc.gameObject.SetActive(true);
			
			#endregion
			
		} else if(temp.itemType == 3) {
			
			#region Skin
			
			// The skin preview is set even when mount is false, so a second click keeps the skin
			// texture on the character.
			previewItemSkin = idx;
			UpdateMountPreview(UpdateMountType.Skin);
			
			UpdateSpecialOptionDesc(temp);
			
			if(mount) {
				ChangeItemInformation(infoSkin.obj);
			}
			
			RefSkin refSkin = DBTableManager.Instance.refSkin[idx];

			infoSkin.health.text = refSkin.health.ToString();
			
			// The skin's message uses its objName as the localization key.
			infoSkin.message.key = temp.objName;
			infoSkin.message.value = Localization.Get(temp.objName);
			
			defenseSpecialOption.gameObject.SetActive(true);
			defenseSpecialOptionDesc.gameObject.SetActive(true);
			
			#endregion
			
		} else if(temp.itemType == 4) {
			
			#region Consume
			
			previewItemShop = idx;
			UpdateShopPreview();
			
			if(mount) {
				ChangeItemInformation(infoConsume.obj);
			}
			
			RefConsume refConsume = DBTableManager.Instance.refConsume[idx];
			if(temp.partType == 201) { // Bomb
				infoConsume.refKey.key = "Damage";
				infoConsume.refKey.value = Localization.Get("Damage");
			} else if(temp.partType == 206) { // Medical
				infoConsume.refKey.key = "HealHP";
				infoConsume.refKey.value = Localization.Get("HealHP");
			}
			
			// Level 0 shows refValue and level n shows lv[n-1], the same level scheme as the
			// consumable prices.
			int tech = GetItemLevel(idx);
			if(tech <= 0) {
				infoConsume.refValue.text = refConsume.refValue.ToString();
			} else {
				infoConsume.refValue.text = refConsume.lv[tech-1].ToString();
			}
			
			infoConsume.desc.key = temp.objName;
			infoConsume.desc.value = Localization.Get(temp.objName);
			
			defenseSpecialOption.gameObject.SetActive(false);
			defenseSpecialOptionDesc.gameObject.SetActive(false);
			
			#endregion
		}
	}
	
	/// <summary>
	/// Returns the upgrade level stored in the inventory slot for the item, choosing the list by
	/// partType and, for primary weapons, by weaponClass. Any part type not listed here returns 0.
	/// </summary>
	private byte GetItemLevel(int idx) {
		byte tech = 0;
		DefineItem item = DBTableManager.Instance.defineItem[idx];
		int partType = item.partType;
		int n = item.slotNum - 1;
		
		if(partType == 1) {
			byte classType = item.weaponClass;
			if(classType == 2) {
				tech = DataManager.Instance.gameData.userInventory.primary.shotgun[n].level;
			}
			else if(classType == 3) {
				tech = DataManager.Instance.gameData.userInventory.primary.subMachinegun[n].level;
			} else if(classType == 4) {
				tech = DataManager.Instance.gameData.userInventory.primary.rifle[n].level;
			} else if(classType == 5) {
				tech = DataManager.Instance.gameData.userInventory.primary.machinegun[n].level;
			} else if(classType == 6) {
				tech = DataManager.Instance.gameData.userInventory.primary.special[n].level;
			}
		} else if(partType == 2) {
			tech = DataManager.Instance.gameData.userInventory.secondary[n].level;
		} else if(partType == 3) {
			tech = DataManager.Instance.gameData.userInventory.melee[n].level;
		} else if(partType == 101) {
			tech = DataManager.Instance.gameData.userInventory.head[n].level;
		} else if(partType == 102) {
			tech = DataManager.Instance.gameData.userInventory.face[n].level;
		} else if(partType == 103) {
			tech = DataManager.Instance.gameData.userInventory.back[n].level;
		} else if(partType == 104) {
			tech = DataManager.Instance.gameData.userInventory.foot[n].level;
		} else if(partType == 201) {
			tech = DataManager.Instance.gameData.userInventory.bomb[n].level;
		} else if(partType == 206) {
			tech = DataManager.Instance.gameData.userInventory.medical[n].level;
		}
		
		return tech;
	}
	
	/// <summary>
	/// Replaces the model in slotShop with the one for previewItemShop, hides the default
	/// slotShopObj renderer and replays the slot's animation from the start. With previewItemShop
	/// at 0 nothing changes.
	/// </summary>
	private void UpdateShopPreview() {
		if(previewItemShop != 0) {
			if(slotShopPreviewObj != null) {
				Destroy(slotShopPreviewObj);
			}
			
			DefineItem item = DBTableManager.Instance.defineItem[previewItemShop];
			
			// RSC.Instance is given the objName, and its result is parented to slotShop with its
			// local transform reset.
			GameObject shop = RSC.Instance(item.objName);
			slotShopPreviewObj = shop;
			
			shop.transform.parent = slotShop;
			
			shop.transform.localPosition = Vector3.zero;
			shop.transform.localEulerAngles = Vector3.zero;
			shop.transform.localScale = Vector3.one;
			
			slotShopObj.enabled = false;

			slotShop.GetComponent<Animation>().Rewind();
			slotShop.GetComponent<Animation>().Play();
		}
	}
	
	/// <summary>
	/// UpdateMountType.All refreshes every slot. Each slot holds at most one child, which is
	/// destroyed before the new model is added.
	/// </summary>
	private void UpdateMountPreview(UpdateMountType type) {
		// Each slot is refilled from Resources under Defense/ plus the part folder plus the
		// objName, or emptied when its preview field is 0.
		if(type == UpdateMountType.All || type == UpdateMountType.Head) {
			if(previewItemHead != 0) {
				DefineItem item = DBTableManager.Instance.defineItem[previewItemHead];
				
				if(slotHead.childCount != 0) {
					Destroy(slotHead.GetChild(0).gameObject);
				}

				sb.Append("Defense/Head/");
				sb.Append(item.objName);
				GameObject obj = Instantiate(Resources.Load(sb.ToString())) as GameObject;
				sb.Length = 0;
				obj.transform.parent = slotHead;
				
				InitTransform(obj.transform);
				
			} else {
				if(slotHead.childCount != 0) {
					Destroy(slotHead.GetChild(0).gameObject);
				}
			}
		}
		
		if(type == UpdateMountType.All || type == UpdateMountType.Face) {
			if(previewItemFace != 0) {
				DefineItem item = DBTableManager.Instance.defineItem[previewItemFace];
				
				if(slotFace.childCount != 0) {
					Destroy(slotFace.GetChild(0).gameObject);
				}
				
				sb.Append("Defense/Face/");
				sb.Append(item.objName);
				GameObject obj = Instantiate(Resources.Load(sb.ToString())) as GameObject;
				sb.Length = 0;
				obj.transform.parent = slotFace;
				
				InitTransform(obj.transform);
				
			} else {
				if(slotFace.childCount != 0) {
					Destroy(slotFace.GetChild(0).gameObject);
				}
			}
		}
		
		if(type == UpdateMountType.All || type == UpdateMountType.Back) {
			if(previewItemBack != 0) {
				DefineItem item = DBTableManager.Instance.defineItem[previewItemBack];
				
				if(slotBack.childCount != 0) {
					Destroy(slotBack.GetChild(0).gameObject);
				}
				
				sb.Append("Defense/Back/");
				sb.Append(item.objName);
				GameObject obj = Instantiate(Resources.Load(sb.ToString())) as GameObject;
				sb.Length = 0;
				obj.transform.parent = slotBack;
				
				InitTransform(obj.transform);
				
			} else {
				if(slotBack.childCount != 0) {
					Destroy(slotBack.GetChild(0).gameObject);
				}
			}
		}
		
		if(type == UpdateMountType.All || type == UpdateMountType.Foot) {
			if(previewItemFoot != 0) {
				DefineItem item = DBTableManager.Instance.defineItem[previewItemFoot];
				
				if(slotFoot[0].childCount != 0) {
					Destroy(slotFoot[0].GetChild(0).gameObject);
				}
				if(slotFoot[1].childCount != 0) {
					Destroy(slotFoot[1].GetChild(0).gameObject);
				}
				
				sb.Append("Defense/Foot/");
				sb.Append(item.objName);
				GameObject obj = Instantiate(Resources.Load(sb.ToString())) as GameObject;
				sb.Length = 0;
				obj.transform.parent = slotFoot[0];
				
				InitTransform(obj.transform);

				// The second foot model is a clone of the first instance, so both feet show the
				// same piece.
				obj = Instantiate(obj) as GameObject;
				obj.transform.parent = slotFoot[1];
				
				InitTransform(obj.transform);
				
			} else {
				if(slotFoot[0].childCount != 0) {
					Destroy(slotFoot[0].GetChild(0).gameObject);
				}
				if(slotFoot[1].childCount != 0) {
					Destroy(slotFoot[1].GetChild(0).gameObject);
				}
			}
		}

		// Skins change the shared material's texture instead of adding a child object; with
		// previewItemSkin at 0 the texture is left as it is.
		if(type == UpdateMountType.All || type == UpdateMountType.Skin) {
			if(previewItemSkin != 0) {
				DefineItem item = DBTableManager.Instance.defineItem[previewItemSkin];
				
				sb.Append("Skin/");
				sb.Append(item.objName);
				Texture texture = Resources.Load(sb.ToString()) as Texture;
				sb.Length = 0;
				characterSkin.mainTexture = texture;
			}
		}
	}
	
	/// <summary>
	/// Undoes every active preview: the shop model is destroyed and the default renderer shown,
	/// mounted preview children are destroyed, and the skin material gets back the texture of the
	/// index in userMountInfo.skin. A nonzero preview field is taken to mean its slot holds a
	/// child, since GetChild(0) is called without a count check.
	/// </summary>
	public void DisablePreview() {
		if(previewItemShop != 0) {
			previewItemShop = 0;
			Destroy(slotShopPreviewObj);
			slotShopObj.enabled = true;
		}
		
		if(previewItemHead != 0) {
			previewItemHead = 0;
			Destroy(slotHead.GetChild(0).gameObject);
		}
		
		if(previewItemFace != 0) {
			previewItemFace = 0;
			Destroy(slotFace.GetChild(0).gameObject);
		}
		
		if(previewItemBack != 0) {
			previewItemBack = 0;
			Destroy(slotBack.GetChild(0).gameObject);
		}
		
		if(previewItemFoot != 0) {
			previewItemFoot = 0;
			Destroy(slotFoot[0].GetChild(0).gameObject);
			Destroy(slotFoot[1].GetChild(0).gameObject);
		}

		if(previewItemSkin != 0) {
			previewItemSkin = 0;
			DefineItem item = DBTableManager.Instance.defineItem[DataManager.Instance.gameData.userMountInfo.skin];
			sb.Append("Skin/");
			sb.Append(item.objName);
			Texture texture = Resources.Load(sb.ToString()) as Texture;
			sb.Length = 0;
			characterSkin.mainTexture = texture;
		}
	}
	
	/// <summary>
	/// Hides all four info panels and shows the one passed in; the null default leaves all hidden.
	/// For the weapon panel the ammo slider and label are hidden when the item at curSelectIdx is
	/// melee (partType 3), so curSelectIdx must already hold the selected index.
	/// </summary>
	private void ChangeItemInformation(GameObject show = null) {
		infoWeapon.obj.SetActive(false);
		infoDefense.obj.SetActive(false);
		infoSkin.obj.SetActive(false);
		infoConsume.obj.SetActive(false);
		
		if(show) {
			show.SetActive(true);
			if(show == infoWeapon.obj) {
				DefineItem item = DBTableManager.Instance.defineItem[curSelectIdx];
				if(item.partType == 3) {
					infoWeapon.ammo.gameObject.SetActive(false);
					infoWeapon.labelAmmo.gameObject.SetActive(false);
				} else {
					infoWeapon.ammo.gameObject.SetActive(true);
					infoWeapon.labelAmmo.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Turns all three cameras off and then only the one for the mode back on.
	/// </summary>
	private void ChangeCameraView(CameraMode mode) {
		mainCam.SetActive(false);
		weaponCam.SetActive(false);
		playerCam.SetActive(false);
		if(mode == CameraMode.Main) {
			mainCam.SetActive(true);
		} else if(mode == CameraMode.WeaponShop) {
			weaponCam.SetActive(true);
		} else if(mode == CameraMode.Player) {
			playerCam.SetActive(true);
		}
	}

	/// <summary>
	/// Resets a child's local position, rotation and scale after reparenting; used for grid rows
	/// and mount previews.
	/// </summary>
	private void InitTransform(Transform target) {
		target.localPosition = Vector3.zero;
		target.localEulerAngles = Vector3.zero;
		target.localScale = Vector3.one;
	}

	#endregion

	#region System

	////////////////////////////////////////////////////////////////////////////////////////
	// System

	enum CameraMode {
		/// <summary>
		/// Camera choices for ChangeCameraView: the main view, the weapon-shop camera for weapons
		/// and consumables, and the player camera for defense pieces and skins.
		/// </summary>
		Main,
		WeaponShop,
		Player
	}
	
	/// <summary>
	/// Wallet display refreshes and alert panels go through this reference after purchase attempts.
	/// </summary>
	public MainManager mainManager;

	#endregion
}
