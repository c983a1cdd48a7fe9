/*
 * Holds consume reference data with ObscuredInt prices and levels, and the medical and bomb
 * consumables. Buying either adds one to a byte amount, which wraps from 255 to 0.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class RefConsume
{
    public ObscuredInt refValue;
    public ObscuredInt buyPrice;
    public ObscuredInt[] lv;
    public ObscuredInt[] price;
}

[System.Serializable]
public class ShopItemMedical : Consumable
{
    public override void BuyItem()
    {
        amount++;
    }
}

[System.Serializable]
public class ShopItemBomb : Consumable
{
    public override void BuyItem()
    {
        amount++;
    }
}
