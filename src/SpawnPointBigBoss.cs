/*
 * Static field holds the transform of the last instance awoken.
 */
using UnityEngine;

public class SpawnPointBigBoss : MonoBehaviour {
	public static Transform trans;
	
	void Awake () {
		trans = transform;
	}
}
