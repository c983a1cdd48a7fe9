/*
 * When a Player-tagged collider enters the trigger, spawns a tutorial monster at each point,
 * passing actionMode, then deactivates; isStart prevents a second spawn.
 */
using UnityEngine;

public class TutorialSpawn : MonoBehaviour {
	public Transform[] point;
	public bool actionMode = false;
	bool isStart;
	
	void TurnOn() {
		if (isStart) {
			return;
		}

		int pointCount = point.Length;
		for (int ii = 0; ii < pointCount; ii++) {
			Singleton<GameManager>.Instance.monsterGenerator.SpawnTutorial(point[ii], actionMode);
		}
		isStart = true;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			TurnOn();
			gameObject.SetActive(false);
		}
	}
}
