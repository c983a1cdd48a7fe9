/*
 * Holds a list of spawn transforms set in the scene.
 */
using UnityEngine;

public class SpawnPointRedTeam : MonoBehaviour {
	public Transform[] trans;
}
