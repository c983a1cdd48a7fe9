/*
 * Holds a list of spawn transforms set in the scene.
 */
using UnityEngine;

public class SpawnPointBasic : MonoBehaviour {
	public Transform[] trans;
}
