/*
 * Spawns pickups at this object's position when Drop is called, rolling each entry of dropItems
 * against its row in the drop-rate table, then sets each pickup's value by its object name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DropItemList : MonoBehaviour
{
    public Monster target;
    public List<byte> dropItems = new List<byte>();

    private int minValue;
    private int maxValue;

    private void Awake ()
    {
        minValue = 1;
        maxValue = 100;
    }

    public void Drop ()
    {
        StartCoroutine(DropCoroutine());
    }

    private IEnumerator DropCoroutine ()
    {
        for(int i = 0, iMax = dropItems.Count; i < iMax; ++i)
        {
            int rarity = GetRandomValue();
            int chance = GetRandomValue();

            // Each byte in dropItems is the key into defineDropRate, and a duplicate entry gets
            // its own separate rolls.
            DefineDropRate define = Singleton<DBTableManager>.Instance.defineDropRate[dropItems[i]];
            // Both rolls run from 1 to 100 and must be at or under the row's numbers, so rarity 50
            // and chance 20 drop with probability 0.5 × 0.2 = 10%.
            if(rarity >= 1 && rarity <= define.rarity
               && chance >= 1 && chance <= define.chance)
            {
                string objName    = define.objName;
                GameObject obj    = RSC.Get(objName);
                GameObject dropItem = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;

                SetItemValue(objName, dropItem);                
            }
        }

        // The only yield comes after the loop, so every drop happens in the coroutine's first
        // frame.
        yield return null;
    }

    private void SetItemValue (string name, GameObject item)
    {
        if(name == "Money")
        {
            // Money carries the gold of the target monster, so target must be set before Drop;
            // names not matched below keep the prefab's own value.
            item.GetComponent<DropItem>().SetValue((int)target.monsterData.gold);
        }
        else if(name == "Gem")
        {
            item.GetComponent<DropItem>().SetValue(1);
        }        
        else if(name == "Bullet")
        {
            // The integer Random.Range excludes its upper bound, so a bullet pickup holds from 3
            // up to one less than the current weapon's bulletPerClip.
            int value = Random.Range(3, (int)Singleton<GameManager>.Instance.controller.currentWeapon.bulletPerClip);
            item.GetComponent<DropItem>().SetValue(value);
        }
        else if(name == "Heart")
        {
            item.GetComponent<DropItem>().SetValue(200);
        }
        else if(name == "Upgrade Scroll")
        {            
            item.GetComponent<DropItem>().SetValue(1);
        }
    }
      
    private int GetRandomValue ()
    {
        // Adding 1 makes the exclusive upper bound include maxValue, giving values 1 to 100.
        return Random.Range(minValue, maxValue + 1);
    }

}
