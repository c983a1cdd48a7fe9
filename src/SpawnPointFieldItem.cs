/*
 * Stores its own transform, whose children FieldItemSpawner checks.
 */
using UnityEngine;

public class SpawnPointFieldItem : MonoBehaviour {
	public Transform trans;

	void Awake() {
		trans = transform;
	}
}
