/*
 * Static handle to the last object this awoke on.
 */
using UnityEngine;

public class HUDRootShowDamage : MonoBehaviour {
	public static GameObject go;

	void Awake() {
		go = gameObject;
	}
}
