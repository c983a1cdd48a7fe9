/*
 * Static handle to the last object this awoke on.
 */
using UnityEngine;

public class HUDRootHealthBar : MonoBehaviour {
	public static GameObject go;
	
	void Awake() {
		go = gameObject;
	}
}
