/*
 * Stores its own transform in trans at Awake.
 */
using UnityEngine;

public class SpawnPointDefenseObject : MonoBehaviour {

	public Transform trans;

	void Awake () {
		trans = transform;
	}
}
