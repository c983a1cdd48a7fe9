/*
 * Stores its own transform for MonsterSpawner's random pick.
 */
using UnityEngine;

public class SpawnPointEnemy : MonoBehaviour {
	public Transform trans;
	
	void Awake () {
		trans = transform;
	}
}
