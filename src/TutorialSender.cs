/*
 * Shows tutorial step showIdx once when a Player-tagged collider enters the trigger, then
 * deactivates; an unset index of -1 destroys the object in Awake.
 */
using UnityEngine;

public class TutorialSender : MonoBehaviour {
	public int showIdx = -1;
	bool isStart;
	
	void TurnOn() {
		if (isStart) {
			return;
		}
		TutorialManager.Instance.Show(showIdx);
		isStart = true;
	}
	
	void Awake() {
		if (showIdx == -1) {
			Debug.Log("Need Setting");
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			TurnOn();
			gameObject.SetActive(false);
		}
	}
}
