/*
 * Static prefab registry keyed by object name. Load fills a shared cache from a Resources folder,
 * and later loads replace entries with the same name. LoadPhotonNetWork fills Photon's prefab
 * cache instead. Get and Instance throw KeyNotFoundException on an unknown key, and Instance logs
 * an error first.
 */
using UnityEngine;
using System.Collections.Generic;

public class RSC : MonoBehaviour {
	static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

	public static void Load(string subfolder)
	{
		GameObject[] gos = Resources.LoadAll<GameObject>(subfolder);
		for(int i=0; i<gos.Length; ++i){
			cache[gos[i].name] = gos[i];
		}
	}

    public static void LoadPhotonNetWork(string subfolder)
    {
        GameObject[] gos = Resources.LoadAll<GameObject>( subfolder );
        for ( int i = 0 ; i < gos.Length ; ++i )
        {
            PhotonNetwork.PrefabCache[ gos[i].name ] = gos[i];
        }
    }

	public static GameObject Get(string key)
	{
		return cache[key];
	}

	public static GameObject Instance(string key)
	{
        if (!cache.ContainsKey(key))
        {
            Debug.LogError("RSC.Instance key is null. key: " + key);
        }
		GameObject go = (GameObject)Instantiate(cache[key]);
		return go;
	}
}
