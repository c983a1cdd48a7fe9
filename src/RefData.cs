/*
 * Declares plain data records for drop rates, items, monsters, achievements, stat bonuses,
 * difficulty multipliers, in-app products, maps, shop products and stages. None of them holds any
 * logic. Item carries only an itemcode, which the shop item classes inherit. Shop prices use
 * ObscuredInt, while the in-app list keeps its price fields as strings.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Item
{
    public int itemcode;
}

[System.Serializable]
public class Achievement
{
    public Achievement()
    {

    }
}

[System.Serializable]
public class DailyMission
{
    public DailyMission()
    {
    }
}

public class Missions
{
    public Missions()
    {
    }
}

[System.Serializable]
public class DefineDropRate
{
    public byte itemType;
    public byte rarity;
    /// <summary>
    /// Because chance is a byte, it ranges from 0 to 255.
    /// </summary>
    public byte chance;
    public string objName;
}

[System.Serializable]
public class DefineItem
{
    public byte itemType;
    public byte partType;
    public byte weaponClass;
    public byte slotNum;
    public byte buyType;
    public ObscuredInt buyPrice;
    public string objName;
    /// <summary>
    /// Unity's serializer skips Dictionary fields, so options has to be filled by code.
    /// </summary>
    public Dictionary<int, RefItemOption> options;
}

[System.Serializable]
public class DefineMonster
{
    public byte episode;
    public byte monsterType;
    public string objName;
    public int exp;
    public int health;
    public int damage;
    /// <summary>
    /// gold is a byte, capping it at 255, while exp, health and damage are ints.
    /// </summary>
    public byte gold;
}

[System.Serializable]
public class DefineAchievement
{
    public byte achieveType;
    public byte missionType;
    public byte slotNum;
}

[System.Serializable]
public class DefineAddStats
{
    public byte statsType;
    public byte addType;
    public byte amount;
    public string desc;
}

[System.Serializable]
public class DefineDifficult
{
    public float attack;
    public float health;
    public float gold;
    public float exp;
}

[System.Serializable]
public class DefineInAppList
{
    public byte storeType;
    public byte slotNum;
    public string productIdentifiers;
    public string productName;
    public int amount;
    public int bonus;
    public string currencyCode;
    public string price;
    /// <summary>
    /// priceAmountMicros is a string, so it must be parsed before any arithmetic.
    /// </summary>
    public string priceAmountMicros;
    public string objName;
}

[System.Serializable]
public class DefineMapInfo
{
    public int mapidx;
    public string name;
    public int gamemode;
    public int targetKill;
    public bool allgamemode;
    public byte knife;
    public string mappreview_name;
    public string noItem_desc;
    public int BGMIdx;
}

[System.Serializable]
public class DefineProductList
{
    public byte itemType;
    public byte slotNum;
    public string productIdentifiers;
    public ObscuredInt amount;
    public byte buyType;
    public ObscuredInt buyPrice;
    public string objName;
}

[System.Serializable]
public class DefineStage
{
    public byte gameType;
    public byte episode;
    public byte stageNum;
    public byte missionType;
    public byte generation;
    public byte spawnLength;
    public byte baseChance;
    public byte bossChance;
    public bool bigBoss;
    public float damage;
    public float health;
    public float gold;
    public float exp;
    public int reward1;
    public int reward2;
    public int reward3;
    /// <summary>
    /// reqStage is a byte like stageNum, so required stage numbers fit in 0 to 255.
    /// </summary>
    public byte reqStage;
    public string sceneName;
    public string desc;
    public int inrank;
}
