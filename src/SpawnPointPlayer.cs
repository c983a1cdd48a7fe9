/*
 * Static field holds the transform of the last instance awoken.
 */
using UnityEngine;

public class SpawnPointPlayer : MonoBehaviour {
	public static Transform trans;

	void Awake () {
		trans = transform;
	}
}
