/*
 * Declares the serializable data shapes for reference tables, inventory and user records, with no
 * behavior of their own. Most numeric fields use the anti-cheat library's Obscured types, which
 * keep values encoded in memory and convert implicitly to and from the plain types. The user
 * records include a mounted-item layout that FPSController reads when choosing which weapons to
 * swap in.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

#region Ref Table Class

[System.Serializable]
public class RefItemOption
{
	public ObscuredInt idx;
	public ObscuredInt optionType;
	public ObscuredFloat value;
	public ObscuredString[] desc;
}

/// <summary>
/// Default loadout per map: one item id and one level byte for each of ten slots.
/// </summary>
[System.Serializable]
public class RefMapDefaultItem
{
	public ObscuredInt mapIndex;
	public ObscuredInt primary;
	public ObscuredInt secondary;
	public ObscuredInt melee;
	public ObscuredInt grenade;
	public ObscuredInt painkiller;
	public ObscuredInt head;
	public ObscuredInt face;
	public ObscuredInt back;
	public ObscuredInt foot;
	public ObscuredInt skin;
	public ObscuredByte primary_level;
	public ObscuredByte secondary_level;
	public ObscuredByte melee_level;
	public ObscuredByte grenade_level;
	public ObscuredByte painkiller_level;
	public ObscuredByte head_level;
	public ObscuredByte face_level;
	public ObscuredByte back_level;
	public ObscuredByte foot_level;
	public ObscuredByte skin_level;
}

/// <summary>
/// Unlike most tables here, uses plain types: an object name and an HP value per difficulty.
/// </summary>
[System.Serializable]
public class RefMissionType
{
	public string objName;
	public int easyHP;
	public int normalHP;
	public int hardHP;
}

/// <summary>
/// Rank is a plain byte; the experience and reward fields are obscured.
/// </summary>
[System.Serializable]
public class RefRankTable
{
	public byte rank;
	public ObscuredInt needExp;
	public ObscuredInt rewardGold;
	public ObscuredInt rewardGem;
}

/// <summary>
/// Ten up and ten down byte values.
/// </summary>
[System.Serializable]
public class RefScroll
{
    public ObscuredByte up1;
    public ObscuredByte up2;
    public ObscuredByte up3;
    public ObscuredByte up4;
    public ObscuredByte up5;
    public ObscuredByte up6;
    public ObscuredByte up7;
    public ObscuredByte up8;
    public ObscuredByte up9;
    public ObscuredByte up10;
    public ObscuredByte dw1;
    public ObscuredByte dw2;
    public ObscuredByte dw3;
    public ObscuredByte dw4;
    public ObscuredByte dw5;
    public ObscuredByte dw6;
    public ObscuredByte dw7;
    public ObscuredByte dw8;
    public ObscuredByte dw9;
    public ObscuredByte dw10;
}

[System.Serializable]
public class RefSkin
{
	public ObscuredInt health;
	public int[] addOption;
}

/// <summary>
/// Damage, range, rate and ammo fields are obscured while the kick, hip and time floats stay plain.
/// </summary>
[System.Serializable]
public class RefWeapon
{
	public ObscuredInt damage;
	public ObscuredFloat distance;
	public ObscuredFloat attackPerSec;

	public ObscuredInt bulletPerClip;
	public ObscuredInt bulletLeft;

	public float kickUpside;
	public float kickSideways;
	public float baseHIP;
	public float maxHIP;
	public float increaseTime;
	public float decreaseTime;

	public ObscuredInt[] lv;
}
#endregion

#region Inventory Class

/// <summary>
/// Fresh entries start unowned at level 0 and amount 0.
/// </summary>
[System.Serializable]
public class InvenConsume
{
	public bool isHave = false;
	public byte level = 0;
	public byte amount = 0;
}

[System.Serializable]
public class InvenDefense
{
	public bool isHave = false;
	public byte level = 0;
	public byte skinType = 0;
}

[System.Serializable]
public class InvenEvent
{
	public bool isHave = false;
    public long buyDate = 0;
}

[System.Serializable]
public class InvenSkin
{
	public bool isHave = false;
}

[System.Serializable]
public class InvenWeapon
{
	public bool isHave = false;
	public byte level = 0;
	public byte skinType = 0;
}
#endregion

#region UserData
/// <summary>
/// UserGameDataACT holds the same counters as UserGameData in obscured form, widening rank from
/// byte to int and leaving out userName.
/// </summary>
[System.Serializable]
public class UserGameData {public byte rank; public int exp; public string userName; public int gold, cash, upgradeScroll, blessedUpgradeScroll;}
[System.Serializable]
public class UserGameDataACT {public ObscuredInt rank, exp, gold, cash, upgradeScroll, blessedUpgradeScroll;}

[System.Serializable]
public class UserHistory
{
	public int killTotal;
	public int killMelee;
	public int killPrimary;
	public int killSecondary;
	public int headShotCnt;
	public int deathCnt;
	public int revivalCnt;
	public int collectedGold;
	public int collectedCash;
	public int consumptionGold;
	public int consumptionCash;
	public int consumptionBullet;
	public int gamePlayCnt;
	public long gamePlayTime;
}

/// <summary>
/// Each array is created with fixed length and all entries null: 32 per weapon or consumable kind,
/// 64 per defense or skin kind, 10 event items; entries must be created before their fields are
/// read.
/// </summary>
[System.Serializable]
public class UserInventory
{
	public InvenPrimary primary = new InvenPrimary();
	public InvenWeapon[] secondary = new InvenWeapon[32];
	public InvenWeapon[] melee = new InvenWeapon[32];
	public InvenDefense[] head = new InvenDefense[64];
	public InvenDefense[] face = new InvenDefense[64];
	public InvenDefense[] back = new InvenDefense[64];
	public InvenDefense[] foot = new InvenDefense[64];
	public InvenSkin[] skin = new InvenSkin[64];
	public InvenConsume[] bomb = new InvenConsume[32];
	public InvenConsume[] medical = new InvenConsume[32];
    public InvenEvent[] eventItem = new InvenEvent[10];

}

/// <summary>
/// Primary weapons are split into five categories of 32 entries each.
/// </summary>
[System.Serializable]
public class InvenPrimary
{
	public InvenWeapon[] shotgun = new InvenWeapon[32];
	public InvenWeapon[] subMachinegun = new InvenWeapon[32];
	public InvenWeapon[] rifle = new InvenWeapon[32];
	public InvenWeapon[] machinegun = new InvenWeapon[32];
	public InvenWeapon[] special = new InvenWeapon[32];
}

/// <summary>
/// Item ids per mounted slot; FPSController treats a primary, secondary or melee id of 0 as nothing
/// to send.
/// </summary>
[System.Serializable]
public class UserMountInfo
{
	public int primary;
	public int secondary;
	public int melee;
	public int head;
	public int face;
	public int back;
	public int foot;
	public int skin;
	public int[] consume = new int[2];
}

/// <summary>
/// Level bytes for the same slots as UserMountInfo except skin, with two consume entries.
/// </summary>
public class UserMountLevel
{
	public byte primary;
	public byte secondary;
	public byte melee;
	public byte head;
	public byte face;
	public byte back;
	public byte foot;
	public byte[] consume = new byte[2];
}

/// <summary>
/// One byte per episode, for five episodes.
/// </summary>
[System.Serializable]
public class UserStageInfo
{
	public byte openStageEpisode1;
	public byte openStageEpisode2;
	public byte openStageEpisode3;
	public byte openStageEpisode4;
	public byte openStageEpisode5;
}

[System.Serializable]
public class UserWeaponScroll
{

}
#endregion
