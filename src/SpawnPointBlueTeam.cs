/*
 * Holds a list of spawn transforms set in the scene.
 */
using UnityEngine;

public class SpawnPointBlueTeam : MonoBehaviour {
	public Transform[] trans;
}
