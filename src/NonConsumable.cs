/*
 * Holds defense reference data and the weapon, defense and skin shop items, each of which is
 * either owned or not. Each purchase only sets isHave. Buying an item that is already owned
 * returns early and changes nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class RefDefense
{
    public ObscuredInt defense;
    public int[] addOption;
    public ObscuredInt[] lv;
}

[System.Serializable]
public class ShopItemWeapon : NonConsumable
{
    public byte haveScroll;
    public byte techLevel;

    public override void BuyItem()
    {
        if (isHave) return;

        isHave = true;
    }
}

[System.Serializable]
public class ShopItemDefense : NonConsumable
{
    public byte skinLength;
    public byte skinType;
    public int[] addOption;

    public override void BuyItem()
    {
        if (isHave) return;

        isHave = true;
    }
}

[System.Serializable]
public class ShopItemSkin : NonConsumable
{
    public override void BuyItem()
    {
        if (isHave) return;

        isHave = true;
    }
}
