using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The inventory screen: lists the owned items of a category, equips the selected one in its slot
/// (gameData.userMountInfo) and upgrades an item's level with scrolls as Ref_Scroll says.
/// </summary>
public class InventoryManager : MonoBehaviour {

	#region Inspector

	////////////////////////////////////////////////////////////////////////////////////////
	// Inspector

	/// <summary>
	/// Category tabs; the name after "Button_" is the category: Weapon, Defense, Skin or Consume.
	/// </summary>
	[SerializeField] private UIButton[] itemTypeButtons;

	[SerializeField] private Transform itemGrid;
	[SerializeField] private GameObject itemObject;

	// Player model, as the shop's preview
	[SerializeField] private Material characterSkin;
	[SerializeField] private Transform slotHead;
	[SerializeField] private Transform slotFace;
	[SerializeField] private Transform slotBack;
	[SerializeField] private Transform[] slotFoot;

	// Upgrade popup
	[SerializeField] private GameObject popupUpgrade;
	[SerializeField] private UITexture upgradeTexture;
	[SerializeField] private UILabel upgradeName;
	[SerializeField] private UILabel upgradeLevel;
	[SerializeField] private UILabel upgradeChance;
	[SerializeField] private UILabel upgradeChanceBlessed;
	[SerializeField] private UILabel upgradeScroll;
	[SerializeField] private UILabel upgradeBlessedScroll;
	/// <summary>
	/// Checked, UseScroll spends a blessed scroll (Ref_Scroll key 2); otherwise a normal one (key 1).
	/// </summary>
	[SerializeField] private UIToggle upgradeUseBlessed;
	[SerializeField] private UILabel upgradeResult;

	#endregion

	private MainManager mainManager;
	private string curItemType = "Weapon";
	private Transform curSelectItemType;
	private Transform curSelectItem;
	private int upgradeIdx = 0;
	private List<GameObject> itemList = new List<GameObject>();

	void Awake() {
		mainManager = GetComponentInParent<MainManager>();

		for(int i=0; i<itemTypeButtons.Length; i++) {
			EventDelegate tab = new EventDelegate(this, "OnSelectItemType");
			tab.parameters[0].obj = itemTypeButtons[i].transform;
			itemTypeButtons[i].onClick.Add(tab);
		}
	}

	void Start() {
		UpdateMountInfo(UpdateMountType.All);
	}


	#region Item List

	////////////////////////////////////////////////////////////////////////////////////////
	// Item List

	private void OnSelectItemType(Transform button) {
		if(curSelectItemType != null) {
			curSelectItemType.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_bar";
			curSelectItemType.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + curSelectItemType.name.Substring(7);
		}

		button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_overay";
		button.FindChild("Sprite_icon").GetComponent<UISprite>().spriteName = "icon_" + button.name.Substring(7) + "_H";
		curSelectItemType = button;
		curItemType = button.name.Substring(7);

		UpdateItemList();
	}

	/// <summary>
	/// Rebuilds the grid with a row per owned item of the current category, in Define_Item order.
	/// Each row is named by its item code, which OnSelectItem and ShowUpgradePopup parse back.
	/// </summary>
	private void UpdateItemList() {
		for(int i=0; i<itemList.Count; i++) {
			Destroy(itemList[i]);
		}
		itemList.Clear();
		curSelectItem = null;

		byte itemType = 1;
		if(curItemType == "Defense") {
			itemType = 2;
		} else if(curItemType == "Skin") {
			itemType = 3;
		} else if(curItemType == "Consume") {
			itemType = 4;
		}

		foreach(KeyValuePair<int, DefineItem> pair in DBTableManager.Instance.defineItem) {
			DefineItem defineItem = pair.Value;
			object inven = GetInven(defineItem);
			if(defineItem.itemType != itemType || !IsHave(inven)) {
				continue;
			}

			GameObject obj = NGUITools.AddChild(itemGrid.gameObject, itemObject);
			obj.name = pair.Key.ToString();

			// icon & name
			obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = ShopManager.LoadIcon(defineItem);
			obj.transform.FindChild("Label_objName").GetComponent<UILabel>().text = defineItem.objName;

			// skins have no level; only consumables have an amount
			obj.transform.FindChild("Label_level").gameObject.SetActive(itemType != 3);
			obj.transform.FindChild("Button_Upgrade").gameObject.SetActive(itemType != 3);
			obj.transform.FindChild("Label_amount").gameObject.SetActive(itemType == 4);
			UpdateItemRow(obj.transform);

			// event process
			EventDelegate eventBtn = new EventDelegate(this, "OnSelectItem");
			eventBtn.parameters[0].obj = obj.transform;
			obj.GetComponent<UIEventTrigger>().onClick.Add(eventBtn);

			EventDelegate upgradeBtn = new EventDelegate(this, "ShowUpgradePopup");
			upgradeBtn.parameters[0].obj = obj.transform;
			obj.transform.FindChild("Button_Upgrade").GetComponent<UIButton>().onClick.Add(upgradeBtn);

			itemList.Add(obj);
		}

		itemGrid.GetComponent<UIGrid>().enabled = true;
	}

	private void UpdateItemRows() {
		for(int i=0; i<itemList.Count; i++) {
			UpdateItemRow(itemList[i].transform);
		}
	}

	/// <summary>
	/// Fills what changes on a row: the level, a consumable's amount and the equipped mark.
	/// </summary>
	private void UpdateItemRow(Transform row) {
		int idx = int.Parse(row.name);
		DefineItem defineItem = DBTableManager.Instance.defineItem[idx];
		object inven = GetInven(defineItem);

		row.FindChild("Label_level").GetComponent<UILabel>().text = "+" + GetLevel(inven);
		if(defineItem.itemType == 4) {
			row.FindChild("Label_amount").GetComponent<UILabel>().text = ":" + ((InvenConsume)inven).amount;
		}
		row.FindChild("Mounted").gameObject.SetActive(GetMount(GetMountType(defineItem)) == idx);
	}

	/// <summary>
	/// Equips the row's item in its slot and saves; consumables go to consume[0] (bomb) or
	/// consume[1] (medical).
	/// </summary>
	public void OnSelectItem(Transform button) {
		if(curSelectItem != null) {
			curSelectItem.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn3_bar";
		}
		button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn3_overay";
		curSelectItem = button;

		int idx = int.Parse(button.name);
		UpdateMountType type = GetMountType(DBTableManager.Instance.defineItem[idx]);
		SetMount(type, idx);
		DataManager.Instance.gameMountInfo = DataManager.Instance.gameData.userMountInfo;
		DataManager.Instance.SaveData();

		UpdateMountModel(type);
		UpdateItemRows();
	}

	#endregion


	#region Mount

	////////////////////////////////////////////////////////////////////////////////////////
	// Mount

	/// <summary>
	/// Puts the equipped items on the player model and rebuilds the list, so items bought in the
	/// shop and the equipped marks show.
	/// </summary>
	public void UpdateMountInfo(UpdateMountType type) {
		UpdateMountModel(type);
		UpdateItemList();
	}

	/// <summary>
	/// Puts the equipped defense items and skin on the player model; All refreshes every slot.
	/// </summary>
	private void UpdateMountModel(UpdateMountType type) {
		UserMountInfo mount = DataManager.Instance.gameData.userMountInfo;

		if(type == UpdateMountType.All || type == UpdateMountType.Head) {
			MountModel(slotHead, "Defense/Head/", mount.head);
		}
		if(type == UpdateMountType.All || type == UpdateMountType.Face) {
			MountModel(slotFace, "Defense/Face/", mount.face);
		}
		if(type == UpdateMountType.All || type == UpdateMountType.Back) {
			MountModel(slotBack, "Defense/Back/", mount.back);
		}
		if(type == UpdateMountType.All || type == UpdateMountType.Foot) {
			for(int i=0; i<slotFoot.Length; i++) {
				MountModel(slotFoot[i], "Defense/Foot/", mount.foot);
			}
		}
		if(type == UpdateMountType.All || type == UpdateMountType.Skin) {
			if(mount.skin != 0) {
				characterSkin.mainTexture = Resources.Load("Skin/" + DBTableManager.Instance.defineItem[mount.skin].objName) as Texture;
			}
		}
	}

	/// <summary>
	/// A slot holds at most one model; 0 leaves it empty.
	/// </summary>
	private void MountModel(Transform slot, string path, int idx) {
		for(int i=0; i<slot.childCount; i++) {
			Destroy(slot.GetChild(i).gameObject);
		}
		if(idx == 0) {
			return;
		}

		GameObject obj = Instantiate(Resources.Load(path + DBTableManager.Instance.defineItem[idx].objName)) as GameObject;
		obj.transform.parent = slot;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	private UpdateMountType GetMountType(DefineItem item) {
		if(item.itemType == 1) {
			if(item.partType == 1) return UpdateMountType.Primary;
			if(item.partType == 2) return UpdateMountType.Secondary;
			return UpdateMountType.Melee;
		} else if(item.itemType == 2) {
			if(item.partType == 101) return UpdateMountType.Head;
			if(item.partType == 102) return UpdateMountType.Face;
			if(item.partType == 103) return UpdateMountType.Back;
			return UpdateMountType.Foot;
		} else if(item.itemType == 3) {
			return UpdateMountType.Skin;
		}
		return item.partType == 201 ? UpdateMountType.ConsumeBomb : UpdateMountType.ConsumeMedical;
	}

	private int GetMount(UpdateMountType type) {
		UserMountInfo mount = DataManager.Instance.gameData.userMountInfo;
		switch(type) {
		case UpdateMountType.Primary: return mount.primary;
		case UpdateMountType.Secondary: return mount.secondary;
		case UpdateMountType.Melee: return mount.melee;
		case UpdateMountType.Head: return mount.head;
		case UpdateMountType.Face: return mount.face;
		case UpdateMountType.Back: return mount.back;
		case UpdateMountType.Foot: return mount.foot;
		case UpdateMountType.Skin: return mount.skin;
		case UpdateMountType.ConsumeBomb: return mount.consume[0];
		case UpdateMountType.ConsumeMedical: return mount.consume[1];
		}
		return 0;
	}

	private void SetMount(UpdateMountType type, int idx) {
		UserMountInfo mount = DataManager.Instance.gameData.userMountInfo;
		switch(type) {
		case UpdateMountType.Primary: mount.primary = idx; break;
		case UpdateMountType.Secondary: mount.secondary = idx; break;
		case UpdateMountType.Melee: mount.melee = idx; break;
		case UpdateMountType.Head: mount.head = idx; break;
		case UpdateMountType.Face: mount.face = idx; break;
		case UpdateMountType.Back: mount.back = idx; break;
		case UpdateMountType.Foot: mount.foot = idx; break;
		case UpdateMountType.Skin: mount.skin = idx; break;
		case UpdateMountType.ConsumeBomb: mount.consume[0] = idx; break;
		case UpdateMountType.ConsumeMedical: mount.consume[1] = idx; break;
		}
	}

	#endregion


	#region Upgrade

	////////////////////////////////////////////////////////////////////////////////////////
	// Upgrade

	public void ShowUpgradePopup(Transform button) {
		upgradeIdx = int.Parse(button.name);
		upgradeResult.text = string.Empty;
		UpdateUpgradePopup();
		popupUpgrade.SetActive(true);
	}

	public void HideUpgradePopup() {
		popupUpgrade.SetActive(false);
	}

	/// <summary>
	/// Spends one scroll on the popup's item: a roll below up{step} raises the level by one, a roll
	/// below up{step} + dw{step} lowers it by one, anything else keeps it; step is level + 1. An
	/// item at its top level (the length of its lv table, at most 10) spends nothing.
	/// </summary>
	public void UseScroll() {
		bool blessed = upgradeUseBlessed.value;
		UserGameDataACT wallet = DataManager.Instance.gameDataACT;

		if(!blessed && wallet.upgradeScroll <= 0) {
			mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughUpScroll, "Alert_Title_UpScroll", "Alert_Msg_UpScroll", "YES", "NO");
			return;
		}
		if(blessed && wallet.blessedUpgradeScroll <= 0) {
			mainManager.ShowPanelAlert(MainManager.AlertType.NotEnoughBlessedUpScroll, "Alert_Title_BUpScroll", "Alert_Msg_BUpScroll", "YES", "NO");
			return;
		}

		DefineItem item = DBTableManager.Instance.defineItem[upgradeIdx];
		object inven = GetInven(item);
		int level = GetLevel(inven);
		if(level >= GetMaxLevel(upgradeIdx)) {
			return;
		}

		if(blessed) {
			wallet.blessedUpgradeScroll -= 1;
		} else {
			wallet.upgradeScroll -= 1;
		}

		RefScroll scroll = DBTableManager.Instance.refScroll[blessed ? 2 : 1];
		int up = GetChance(scroll, "up", level);
		int dw = GetChance(scroll, "dw", level);
		int roll = Random.Range(0, 100);
		if(roll < up) {
			SetLevel(inven, (byte)(level + 1));
			upgradeResult.text = Localization.Get("Upgrade_Success");
		} else if(roll < up + dw && level > 0) {
			SetLevel(inven, (byte)(level - 1));
			upgradeResult.text = Localization.Get("Upgrade_Down");
		} else {
			upgradeResult.text = Localization.Get("Upgrade_Fail");
		}

		DataManager.Instance.SaveData();
		UpdateUpgradePopup();
		UpdateItemRows();
		mainManager.UpdateUserWallet(blessed ? MainManager.WalletType.BUpScroll : MainManager.WalletType.UpScroll);

		// The tutorial waits at step 47 for the scroll to be used.
		if(TutorialManager.Instance != null) {
			TutorialManager.Instance.Show(48);
		}
	}

	private void UpdateUpgradePopup() {
		DefineItem item = DBTableManager.Instance.defineItem[upgradeIdx];
		int level = GetLevel(GetInven(item));

		upgradeTexture.mainTexture = ShopManager.LoadIcon(item);
		upgradeName.text = item.objName;
		upgradeLevel.text = "+" + level;
		if(level < GetMaxLevel(upgradeIdx)) {
			upgradeChance.text = GetChance(DBTableManager.Instance.refScroll[1], "up", level) + "%";
			upgradeChanceBlessed.text = GetChance(DBTableManager.Instance.refScroll[2], "up", level) + "%";
		} else {
			upgradeChance.text = "MAX";
			upgradeChanceBlessed.text = "MAX";
		}
		upgradeScroll.text = DataManager.Instance.gameDataACT.upgradeScroll.ToString();
		upgradeBlessedScroll.text = DataManager.Instance.gameDataACT.blessedUpgradeScroll.ToString();
	}

	/// <summary>
	/// Ref_Scroll's chances are read by field name: prefix "up" or "dw" and the step, level + 1.
	/// </summary>
	private int GetChance(RefScroll scroll, string prefix, int level) {
		return (byte)(ObscuredByte)typeof(RefScroll).GetField(prefix + (level + 1)).GetValue(scroll);
	}

	private int GetMaxLevel(int idx) {
		int max = 0;
		if(DBTableManager.Instance.refWeapon.ContainsKey(idx)) {
			max = DBTableManager.Instance.refWeapon[idx].lv.Length;
		} else if(DBTableManager.Instance.refDefense.ContainsKey(idx)) {
			max = DBTableManager.Instance.refDefense[idx].lv.Length;
		} else if(DBTableManager.Instance.refConsume.ContainsKey(idx)) {
			max = DBTableManager.Instance.refConsume[idx].lv.Length;
		}
		return Mathf.Min(max, 10);
	}

	#endregion


	#region Inventory

	////////////////////////////////////////////////////////////////////////////////////////
	// Inventory

	/// <summary>
	/// The item's inventory entry (InvenWeapon, InvenDefense, InvenSkin or InvenConsume), found as
	/// the shop does; slotNum is 1-based.
	/// </summary>
	private object GetInven(DefineItem item) {
		UserInventory inven = DataManager.Instance.gameData.userInventory;
		System.Array slots = null;
		if(item.itemType == 1) {
			if(item.partType == 1) {
				if(item.weaponClass == 2) {
					slots = inven.primary.shotgun;
				} else if(item.weaponClass == 3) {
					slots = inven.primary.subMachinegun;
				} else if(item.weaponClass == 4) {
					slots = inven.primary.rifle;
				} else if(item.weaponClass == 5) {
					slots = inven.primary.machinegun;
				} else if(item.weaponClass == 6) {
					slots = inven.primary.special;
				}
			} else if(item.partType == 2) {
				slots = inven.secondary;
			} else if(item.partType == 3) {
				slots = inven.melee;
			}
		} else if(item.itemType == 2) {
			if(item.partType == 101) {
				slots = inven.head;
			} else if(item.partType == 102) {
				slots = inven.face;
			} else if(item.partType == 103) {
				slots = inven.back;
			} else if(item.partType == 104) {
				slots = inven.foot;
			}
		} else if(item.itemType == 3) {
			slots = inven.skin;
		} else if(item.itemType == 4) {
			if(item.partType == 201) {
				slots = inven.bomb;
			} else if(item.partType == 206) {
				slots = inven.medical;
			}
		}
		return slots == null ? null : slots.GetValue(item.slotNum - 1);
	}

	private bool IsHave(object inven) {
		if(inven is InvenWeapon) return ((InvenWeapon)inven).isHave;
		if(inven is InvenDefense) return ((InvenDefense)inven).isHave;
		if(inven is InvenSkin) return ((InvenSkin)inven).isHave;
		if(inven is InvenConsume) return ((InvenConsume)inven).isHave;
		return false;
	}

	private byte GetLevel(object inven) {
		if(inven is InvenWeapon) return ((InvenWeapon)inven).level;
		if(inven is InvenDefense) return ((InvenDefense)inven).level;
		if(inven is InvenConsume) return ((InvenConsume)inven).level;
		return 0;
	}

	private void SetLevel(object inven, byte level) {
		if(inven is InvenWeapon) ((InvenWeapon)inven).level = level;
		if(inven is InvenDefense) ((InvenDefense)inven).level = level;
		if(inven is InvenConsume) ((InvenConsume)inven).level = level;
	}

	#endregion
}
