/*
 * Runs a scripted first-play tutorial as one step index, curIdx. Show(idx) records the step, shows
 * that step's localized message and highlight through helperMessage and helperObject, then calls
 * OperationControl to unlock the HUD controls tied to the step. Done() moves the tutorial forward:
 * it acts on the current step by hiding helpers, changing game or save data, or pressing UI
 * buttons found by name, and usually calls Show for the next step. Steps 5, 8, 17 and 18 wait on a
 * game condition, so Update calls Done for them every frame until the condition holds. Step 49
 * saves the data and destroys the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Global handle to the live tutorial; it is set in Awake and cleared to null before the object
	/// is destroyed (Clear, Done step 49).
	/// </summary>
	public static TutorialManager Instance;

	public HelperMessage helperMessage;
	public HelperObject helperObject;

	public GameObject spawnZone;
	public Transform dropItemPos;
	public GameObject dropItem;

	MainManager mainManager;
	public GameObject mainNoTouchCollider;

	/// <summary>
	/// Current step; it is -1 until Start calls Show(0), so Update does nothing on the first frame.
	/// </summary>
	int curIdx = -1;

	/// <summary>
	/// Monsters that the combat steps watch; Done fills it with FindObjectOfType(s) and indexes it
	/// by position, so step 5 needs at least one entry, step 8 two and step 17 eight.
	/// </summary>
	public List<Monster> monsters = new List<Monster>();

	public int TUTORIAL_REWARD_GOLD = 5000;
	public int TUTORIAL_REWARD_CASH = 250;

	/// <summary>
	/// Barriers that Done switches off one by one: index 0 after the first kill (step 6) and index
	/// 1 after all eight spawned monsters die (step 17).
	/// </summary>
	public GameObject[] colliderWall = new GameObject[2];

	/// <summary>
	/// DontDestroyOnLoad keeps this object and its curIdx alive through scene loads, so steps from
	/// 20 on still run on the same instance after step 19 leaves the room.
	/// </summary>
	void Awake()
	{
		Instance = this;

		DontDestroyOnLoad(gameObject);

		// Tutorial - Give Free Mount
		Singleton<DataManager>.Instance.gameData.userMountInfo.consume[0] = 42010001;

		// Tutorial - Give Free Item
		Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = 255;
	}

	/// <summary>
	/// Show(0) runs one frame later, after the first frame's Start calls have finished, and the HUD
	/// it locks through OperationControl comes from GameManager.
	/// </summary>
	IEnumerator Start()
	{
		spawnZone.SetActive(false);
		mainNoTouchCollider.SetActive(false);

		yield return null;

		Show(0);
	}

	/// <summary>
	/// Polls the steps that wait on a condition; Done rechecks the condition on each call and does
	/// nothing until it is met, for example until monsters[0] is in the Death state during step 5.
	/// </summary>
	void Update()
	{
		if(curIdx == 5)
		{
			Done();
		}
		else if(curIdx == 8)
		{
			Done();
		}
		else if(curIdx == 17)
		{
			Done();
		}
		else if(curIdx == 18)
		{
			Done();
		}
	}

	void Clear()
	{
		Instance = null;
		Destroy(gameObject);
	}

	/// <summary>
	/// Delayed variant; curIdx keeps its old value until the delay ends, so a Done call in that
	/// window still acts on the previous step.
	/// </summary>
	void Show(int idx, float delay)
	{
		StartCoroutine(ShowCoroutine(idx, delay));
	}
	
	IEnumerator ShowCoroutine(int idx, float delay)
	{
		yield return new WaitForSeconds(delay);
		Show(idx);
	}

	/// <summary>
	/// Every step here only shows UI; any change to game state happens in Done or OperationControl,
	/// which is called at the end for every idx, including the empty cases 12 to 15.
	/// </summary>
	public void Show(int idx)
	{
		curIdx = idx;
		switch(idx)
		{
		case 0:
			helperMessage.Show("Tuto_Desc_1", 2.0f);
			break;
		case 1:
			helperMessage.Show("Tuto_Desc_2", 0.0f);
			helperObject.Show(1, 0.0f);
			break;
		case 2:
			helperMessage.Show("Tuto_Desc_3", 0.0f);
			helperObject.Show(2, 0.0f);
			break;
		case 3:
			helperMessage.Show("Tuto_Desc_4", 3.0f);
			break;
		case 4:
			helperMessage.Show("Tuto_Desc_5", 2.0f);
			break;
		case 5:
			helperMessage.Show("Tuto_Desc_6", 0.0f);
			break;
		case 6:
			helperMessage.Show("Tuto_Desc_7", 1.5f);
			break;
		case 7:
			helperMessage.Show("Tuto_Desc_8", 0.0f);
			helperObject.Show(4, 0.0f);
			break;
		case 8:
			helperMessage.Show("Tuto_Desc_9", 1.5f);
			break;
		case 9:
			helperMessage.Show("Tuto_Desc_10", 0.0f);
			helperObject.Show(5, 0.0f);
			break;
		case 10:
			helperMessage.Show("Tuto_Desc_11", 0.0f);
			helperObject.Show(6, 0.0f);
			break;
		// Step 11 forwards to step 16 before its own work, so curIdx ends as 16 and
		// OperationControl runs twice, first inside Show(16) and again below, both with curIdx 16.
		case 11:
			Show(16);
			spawnZone.SetActive(true);
			monsters.Clear();
			break;
		case 12:
			break;
		case 13:
			break;
		case 14:
			break;
		case 15:
			break;
		case 16:
			helperMessage.Show("Tuto_Desc_17", 3.0f);
			break;
		case 17:
			helperMessage.Show("Tuto_Desc_18", 0.0f);
			helperObject.Show(10, 0.0f);
			break;
		case 18:
			helperMessage.Show("Tuto_Desc_19", 1.5f);
			break;
		case 19:
			helperMessage.Show("Tuto_Desc_20", 3.0f);
			break;
		// MainManager is looked up on first use and cached, because steps 22 and later (the wallet
		// update in Done step 22) use mainManager and rely on this lookup having run.
		case 20:
			if(mainManager == null)
			{
				mainManager = FindObjectOfType<MainManager>();
			}
			mainManager.userProfileManager.panelCreateUserName.panel.SetActive(true);

			mainNoTouchCollider.SetActive(false);
			break;
		case 21:
			helperMessage.Show("Tuto_Desc_21", 2.0f);
			break;
		// Re-enables the touch blocker that step 20 disabled while the name panel was open.
		case 22:
			helperMessage.Show("Tuto_Desc_22", 2.0f);
			mainNoTouchCollider.SetActive(true);
			break;
		case 23:
			helperMessage.Show("Tuto_Desc_23", 2.0f);
			break;
		case 24:
			helperMessage.Show("Tuto_Desc_24", 2.0f);
			break;
		case 25:
			helperMessage.Show("Tuto_Desc_25", 0.0f);
			helperObject.Show(11, 0.0f);
			break;
		case 26:
			helperMessage.Show("Tuto_Desc_26", 0.0f);
			helperObject.Show(12, 0.0f);
			break;
		case 27:
			helperMessage.Show("Tuto_Desc_27", 2.0f);
			break;
		case 28:
			helperMessage.Show("Tuto_Desc_28", 2.0f);
			break;
		case 29:
			helperMessage.Show("Tuto_Desc_29", 0.0f);
			helperObject.Show(13, 0.0f);
			break;
		case 30:
			helperMessage.Show("Tuto_Desc_30", 2.0f);
			break;
		case 31:
			helperMessage.Show("Tuto_Desc_31", 2.0f);
			break;
		case 32:
			helperMessage.Show("Tuto_Desc_32", 0.0f);
			helperObject.Show(14, 0.0f);
			break;
		case 33:
			helperMessage.Show("Tuto_Desc_33", 0.0f);
			helperObject.Show(15, 0.0f);
			break;
		case 34:
			helperMessage.Show("Tuto_Desc_34", 0.0f);
			helperObject.Show(16, 0.0f);
			break;
		case 35:
			helperMessage.Show("Tuto_Desc_35", 2.0f);
			break;
		case 36:
			helperMessage.Show("Tuto_Desc_36", 2.0f);
			break;
		case 37:
			helperMessage.Show("Tuto_Desc_37", 0.0f);
			helperObject.Show(17, 0.0f);
			break;
		case 38:
			helperMessage.Show("Tuto_Desc_38", 0.0f);
			helperObject.Show(18, 0.0f);
			break;
		case 39:
			helperMessage.Show("Tuto_Desc_39", 0.0f);
			helperObject.Show(19, 0.0f);
			break;
		case 40:
			helperMessage.Show("Tuto_Desc_40", 2.0f);
			helperObject.Show(20, 0.0f);
			break;
		case 41:
			helperMessage.Show("Tuto_Desc_41", 0.0f);
			helperObject.Show(21, 0.0f);
			break;
		case 42:
			helperMessage.Show("Tuto_Desc_42", 0.0f);
			helperObject.Show(22, 0.0f);
			break;
		case 43:
			helperMessage.Show("Tuto_Desc_43", 2.0f);
			helperObject.Show(23, 0.0f);
			break;
		case 44:
			helperMessage.Show("Tuto_Desc_44", 2.0f);
			break;
		case 45:
			helperMessage.Show("Tuto_Desc_45", 0.0f);
			helperObject.Show(24, 0.0f);
			break;
		case 46:
			helperMessage.Show("Tuto_Desc_46", 0.0f);
			helperObject.Show(25, 0.0f);
			break;
		case 47:
			helperMessage.Show("Tuto_Desc_47", 0.0f);
			helperObject.Show(26, 0.0f);
			break;
		case 48:
			helperMessage.Show("Tuto_Desc_48", 2.0f);
			break;
		case 49:
			helperMessage.Show("Tuto_Desc_49", 2.0f);
			break;
		}
		
		// Runs after the switch so that it sees the curIdx set at the top of this method, or the
		// one set by a nested Show call.
		OperationControl();
	}

	/// <summary>
	/// Advances from curIdx. Most cases hide the helpers before calling Show for the next step,
	/// because Show does not clear the previous highlight. Steps 3, 10 and 47 call no Show, so
	/// curIdx stays where it is.
	/// </summary>
	public void Done()
	{
		Debug.Log("gold=" + Singleton<DataManager>.Instance.gameDataACT.gold);
		switch(curIdx)
		{
		case 0:
			Show(1);
			break;
		case 1:
			helperMessage.Hide();
			helperObject.Hide();
			Show(2);
			break;
		case 2:
			helperMessage.Hide();
			helperObject.Hide();
			Show(3);
			break;
		case 3:
			break;
		// Show(5) sets curIdx first, but monsters is filled in the same call, and Update checks
		// monsters[0] only on a later frame, so the order is safe.
		case 4:
			helperMessage.Hide();
			Show(5);
			Singleton<GameManager>.Instance.controller.SetHandType(FPSController.HandType.Melee);
			monsters.Add(FindObjectOfType<Monster>());
			break;
		// Checked every frame by Update; it advances only once the single tracked monster has
		// died, and then hides the "Blood" object found by name.
		case 5:
			if(monsters[0].monsterState == Monster.MonsterState.Death)
			{
				helperMessage.Hide();
				helperObject.Hide();
				GameObject.Find("Blood").SetActive(false);
				Show(6);
			}
			break;
		// Removes the dead monster, opens the first wall and empties the list, so step 7 can fill
		// the list again from scratch.
		case 6:
			Destroy(monsters[0].gameObject);
			colliderWall[0].SetActive(false);
			monsters.Clear();
			break;
		// Equips the secondary weapon and tracks every Monster now in the scene; step 8 reads
		// entries 0 and 1.
		case 7:
			helperMessage.Hide();
			helperObject.Hide();
			Show(8);
			Singleton<GameManager>.Instance.controller.SetHandType(FPSController.HandType.Secondary);
			Monster[] targets = FindObjectsOfType<Monster>();
			for(int i = 0; i < targets.Length; i++)
			{
				monsters.Add(targets[i]);
			}
			Singleton<GameManager>.Instance.UpdateBulletInfo();
			break;
		// Advances once both tracked monsters are in the Death state; any further monsters in the
		// list are not checked.
		case 8:
			if(monsters[0].monsterState == Monster.MonsterState.Death && monsters[1].monsterState == Monster.MonsterState.Death)
			{
				Show(9);
			}
			break;
		// Show(10) is delayed by 2 seconds, so curIdx stays 9 for that time.
		case 9:
			helperMessage.Hide();
			helperObject.Hide();
			Show(10, 2.0f);
			Singleton<GameManager>.Instance.controller.FPSTouch.WindowReloadBtnPressed = true;
			break;
		case 10:
			helperMessage.Hide();
			helperObject.Hide();
			break;
		case 11:
			Show(12);
			break;
		case 12:
			helperMessage.Hide();
			helperObject.Hide();
			Show(13);
			break;
		case 13:
			helperMessage.Hide();
			helperObject.Hide();
			Show(14);
			break;
		case 14:
			helperMessage.Hide();
			helperObject.Hide();
			Show(15);
			break;
		// Same as Show case 11: the spawn zone is enabled and the list is emptied before the wave
		// is collected in step 16.
		case 15:
			helperMessage.Hide();
			helperObject.Hide();
			Show(16);
			spawnZone.SetActive(true);
			monsters.Clear();
			break;
		// Collects whatever monsters exist when Done is called at step 16, and step 17 then
		// expects at least eight of them.
		case 16:
			Monster[] targets1 = FindObjectsOfType<Monster>();
			for(int i = 0; i < targets1.Length; i++)
			{
				monsters.Add(targets1[i]);
			}

			Show(17);
			break;
		// Requires monsters[0] to monsters[7] all dead. On success it spawns the "Upgrade Scroll"
		// prefab from RSC at dropItemPos and opens the second wall.
		case 17:
			if(monsters[0].monsterState == Monster.MonsterState.Death && monsters[1].monsterState == Monster.MonsterState.Death && monsters[2].monsterState == Monster.MonsterState.Death && monsters[3].monsterState == Monster.MonsterState.Death && monsters[4].monsterState == Monster.MonsterState.Death && monsters[5].monsterState == Monster.MonsterState.Death && monsters[6].monsterState == Monster.MonsterState.Death && monsters[7].monsterState == Monster.MonsterState.Death)
			{
				helperMessage.Hide();
				helperObject.Hide();
				Show(18);
				
				// Tutorial - Make Drop Item => Upgrade Scroll
				GameObject preRes = RSC.Get("Upgrade Scroll");
				dropItem = Instantiate(preRes, dropItemPos.position, Quaternion.identity) as GameObject;

				colliderWall[1].SetActive(false);
			}
			break;
		// Unity's overloaded null check is also true once the spawned object has been destroyed,
		// so this advances on the first frame after dropItem is gone.
		case 18:
			if(dropItem == null)
			{
				Show(19);
			}
			break;
		// Writes the post-tutorial values for the scroll count, the mount slot and the bomb stock
		// that Awake granted, then leaves the Photon room.
		case 19:
			Singleton<DataManager>.Instance.gameDataACT.upgradeScroll = 1; // useItem
			Singleton<DataManager>.Instance.gameData.userMountInfo.consume[0] = 0; // useMount
			Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = 0; // useBomb

			PhotonNetwork.LeaveRoom();
			break;
		// Writes the same three values as step 19 again whenever any of them differs after leaving
		// the room.
		case 20:
			Show(21);

			if(Singleton<DataManager>.Instance.gameDataACT.upgradeScroll != 1 || Singleton<DataManager>.Instance.gameData.userMountInfo.consume[0] != 0 || Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount != 0)
			{
				Singleton<DataManager>.Instance.gameDataACT.upgradeScroll = 1;
				Singleton<DataManager>.Instance.gameData.userMountInfo.consume[0] = 0;
				Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = 0;
			}
			break;
		case 21:
			Show(22);
			break;
		// Adds TUTORIAL_REWARD_GOLD and TUTORIAL_REWARD_CASH (5000 and 250 by default) and
		// refreshes the gold and gem wallet displays; this needs mainManager cached by Show step
		// 20.
		case 22:
			Show(23);

			// Tutorial Reward
			Singleton<DataManager>.Instance.gameDataACT.gold += TUTORIAL_REWARD_GOLD;
			Singleton<DataManager>.Instance.gameDataACT.cash += TUTORIAL_REWARD_CASH;
			mainManager.UpdateUserWallet(MainManager.WalletType.Gold);
			mainManager.UpdateUserWallet(MainManager.WalletType.Gem);
			break;
		case 23:
			Show(24);
			break;
		case 24:
			Show(25);
			break;
		// From here on, UI buttons are pressed by sending "OnClick" to objects found by name, so
		// those objects must be active in the hierarchy when the step runs.
		case 25:
			helperMessage.Hide();
			helperObject.Hide();
			Show(26);
			
			GameObject ShopButton = GameObject.Find("Button_Shop");
			ShopButton.GetComponent<UIButton>().SendMessage("OnClick");
			break;
		// Picks the shop entry whose GameObject is named "10010301" and passes its transform to
		// ShopManager.OnBuyItem.
		case 26:
			helperMessage.Hide();
			helperObject.Hide();
			Show(27);
			
			Transform shopWeaponItem = GameObject.Find("10010301").transform;
			FindObjectOfType<ShopManager>().OnBuyItem(shopWeaponItem);
			break;
		case 27:
			Show(28);
			break;
		case 28:
			Show(29);
			break;
		case 29:
			helperMessage.Hide();
			helperObject.Hide();
			Show(30);
			
			FindObjectOfType<ShopManager>().Buy("buyType_2");
			break;
		case 30:
			Show(31);
			break;
		case 31:
			Show(32);
			break;
		case 32:
			helperMessage.Hide();
			helperObject.Hide();
			Show(33);
			
			GameObject ShopButtonConsume = GameObject.Find("Button_Consume");
			ShopButtonConsume.GetComponent<UIButton>().SendMessage("OnClick");
			break;
		case 33:
			helperMessage.Hide();
			helperObject.Hide();
			Show(34);
			
			Transform shopConsumeItem = GameObject.Find("42010001").transform;
			FindObjectOfType<ShopManager>().OnBuyItem(shopConsumeItem);
			break;
		case 34:
			helperMessage.Hide();
			helperObject.Hide();
			Show(35);
			
			FindObjectOfType<ShopManager>().Buy(string.Empty);
			break;
		case 35:
			Show(36);
			break;
		case 36:
			Show(37);
			break;
		case 37:
			helperMessage.Hide();
			helperObject.Hide();
			Show(38);
			
			GameObject.Find("Panel_Shop").transform.FindChild("Anchor - Top").FindChild("Button_Back").GetComponent<UIButton>().SendMessage("OnClick");
			break;
		case 38:
			helperMessage.Hide();
			helperObject.Hide();
			Show(39);
			
			GameObject.Find("Button_Inventory").GetComponent<UIButton>().SendMessage("OnClick");
			break;
		case 39:
			helperMessage.Hide();
			helperObject.Hide();
			Show(40);
			
			Transform myWeaponItem = GameObject.Find("10010301").transform;
			FindObjectOfType<InventoryManager>().OnSelectItem(myWeaponItem);
			break;
		case 40:
			helperMessage.Hide();
			helperObject.Hide();
			Show(41);
			break;
		case 41:
			helperMessage.Hide();
			helperObject.Hide();
			Show(42);
			
			GameObject InventoryButtonConsume = GameObject.Find("Button_Consume");
			InventoryButtonConsume.GetComponent<UIButton>().SendMessage("OnClick");
			break;
		case 42:
			helperMessage.Hide();
			helperObject.Hide();
			Show(43);
			
			Transform myConsumeItem = GameObject.Find("42010001").transform;
			FindObjectOfType<InventoryManager>().OnSelectItem(myConsumeItem);
			break;
		case 43:
			helperMessage.Hide();
			helperObject.Hide();
			Show(44);
			break;
		case 44:
			Show(45);
			break;
		case 45:
			helperMessage.Hide();
			helperObject.Hide();
			Show(46);
			
			GameObject.Find("Button_Weapon").GetComponent<UIButton>().SendMessage("OnClick");
			break;
		case 46:
			helperMessage.Hide();
			helperObject.Hide();
			Show(47);
			
			Transform myWeaponItem1 = GameObject.Find("10010301").transform;
			FindObjectOfType<InventoryManager>().ShowUpgradePopup(myWeaponItem1);
			break;
		// Uses the upgrade scroll but does not advance; curIdx stays 47 after this call.
		case 47:
			helperMessage.Hide();
			helperObject.Hide();
			FindObjectOfType<InventoryManager>().UseScroll();
			break;
		case 48:
			Show(49);

			Debug.Log("TutorialManager.cs 48 Done.");
			break;
		// Ends the tutorial: it turns off startMode, persists the data and tears down the manager
		// in the same way as Clear.
		case 49:
			Debug.Log("TutorialManager.cs 49 Done.");
			Singleton<DataManager>.Instance.startMode = false;
			Singleton<DataManager>.Instance.SaveData();
			Instance = null;
			Destroy(gameObject);
			break;
		}
	}

	/// <summary>
	/// Applies the HUD and input state for curIdx; steps with no branch leave the previous state in
	/// place, so the unlocks build up from step 0 onward.
	/// </summary>
	void OperationControl()
	{
		// Step 0 hides every HUD control and sets both touch pads to None; the later branches turn
		// the controls back on one at a time.
		if(curIdx == 0)
		{
			Singleton<GameManager>.Instance.panelUserInfo.btnPause.name = "Disable";
			Singleton<GameManager>.Instance.panelUserControl.swapGun.button.name = "Disable";

			Singleton<GameManager>.Instance.panelUserInfo.btnPause.SetActive(false);
			Singleton<GameManager>.Instance.panelUserInfo.labelGetGold.gameObject.SetActive(false);

			Singleton<GameManager>.Instance.panelUserControl.btnJoyStick.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.btnFire.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.btnReload.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.btnJump.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.swapMelee.button.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.swapGun.button.gameObject.SetActive(false);
			Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].button.gameObject.SetActive(false);

			Singleton<GameManager>.Instance.controller.FPSControl.LeftGUIPadStyle = FPSMotor.GUIPad.None;
			Singleton<GameManager>.Instance.controller.FPSControl.RightGUIPadStyle = FPSMotor.GUIPad.None;
		}
		else if(curIdx == 1)
		{
			Singleton<GameManager>.Instance.controller.FPSControl.RightGUIPadStyle = FPSMotor.GUIPad.Slide;
		}
		else if(curIdx == 2)
		{
			Singleton<GameManager>.Instance.panelUserControl.btnJoyStick.gameObject.SetActive(true);
			Singleton<GameManager>.Instance.controller.FPSControl.LeftGUIPadStyle = FPSMotor.GUIPad.AnalogPad;
		}
		else if(curIdx == 7)
		{
			Singleton<GameManager>.Instance.panelUserControl.swapMelee.button.gameObject.SetActive(true);
			Singleton<GameManager>.Instance.panelUserControl.swapGun.button.gameObject.SetActive(true);
			Singleton<GameManager>.Instance.UpdateSwapGunInfo(Singleton<DataManager>.Instance.gameData.userMountInfo.secondary);
			Singleton<GameManager>.Instance.UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameData.userMountInfo.melee);
			// Fills the gun slot with fixed figures: 20 of 20 bullets gives slider value 1.0, the
			// magazine label reads "20" and the reserve label reads "100".
			float bulletMax = 20;
			float bullet = 20;
			int currentBulletInInventory = 100;
			Singleton<GameManager>.Instance.panelUserControl.swapGun.bulletSlider.value = bullet / bulletMax;
			Singleton<GameManager>.Instance.panelUserControl.swapGun.bulletInMagazine.text = bullet.ToString();
			Singleton<GameManager>.Instance.panelUserControl.swapGun.bulletLeft.text = currentBulletInInventory.ToString();
		}
		else if(curIdx == 9)
		{
			Singleton<GameManager>.Instance.panelUserControl.btnReload.gameObject.SetActive(true);
		}
		else if(curIdx == 10)
		{
			Singleton<GameManager>.Instance.panelUserControl.btnJump.gameObject.SetActive(true);
		}
		else if(curIdx == 12)
		{
			Singleton<GameManager>.Instance.panelUserInfo.btnPause.SetActive(true);
		}
		else if(curIdx == 13)
		{
			Singleton<GameManager>.Instance.UIInteraction("Button_Pause");
		}
		else if(curIdx == 14)
		{
			Singleton<GameManager>.Instance.UIInteraction("Button_Option");
		}
		else if(curIdx == 15)
		{
			Singleton<GameManager>.Instance.UIInteraction("Button_Back");
			Singleton<GameManager>.Instance.UIInteraction("Button_Resume");
		}
		else if(curIdx == 17)
		{
			// Sets weapon power to 0 for this wave and shows the first consume slot with a 255 use
			// limit, which matches the 255 bombs granted in Awake.
			Singleton<GameManager>.Instance.controller.currentWeapon.weaponPower = 0;
			Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].limitCount = 255; // useItem
			Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].limit.enabled = false;
			Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].button.gameObject.SetActive(true);
		}
		else if(curIdx == 19)
		{
			// Disables the consume slot button once the wave is over.
			Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].button.GetComponent<UIButton>().isEnabled = false;
		}
	}
}
