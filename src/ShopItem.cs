/*
 * ShopItem supplies a no-op virtual BuyItem for subclasses to override. NonConsumable adds owned
 * and mounted flags, and Consumable adds a byte count.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopItem : Item
{
    public virtual void BuyItem()
    {

    }
}

public class NonConsumable : ShopItem
{
    public bool isHave;
    public bool isMount;
}

public class Consumable : ShopItem
{
    public byte amount;
}
