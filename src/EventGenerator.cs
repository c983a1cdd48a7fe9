/*
 * Runs one scene event, either spawning enemies, a big boss or a field item, when a Timer-mode
 * generator starts or a Player enters an Enter-mode trigger. Only these two modes call EventStart,
 * and isStart makes the event start at most once. Enemy and field item events deactivate the
 * generator when they finish.
 */
using UnityEngine;
using System.Collections;

public class EventGenerator : MonoBehaviour {

	public enum ActionType {
		EnemySpawn,
		BigBossSpawn,
		FieldItem,
		None,
	}

	public enum ActionMode {
		Enter,
		Once,
		Loop,
		Timer,
		Counter,
		None,
	}

	[System.Serializable]
	public class ActionOption {
		public GameObject[] targets;
	}

	public ActionType actionType = ActionType.None;
	public ActionMode actionMode = ActionMode.None;
	public ActionOption actionOption;
	private bool isStart = false;

	void Awake () {
		if(actionType == ActionType.None) {
			Debug.LogWarning("EvnetGenerator 의 actionType 이 설정되지 않았습니다.");
		}

		if(actionMode == ActionMode.None) {
			Debug.LogWarning("EvnetGenerator 의 actionMode 이 설정되지 않았습니다.");
		}
	}

	void Start () {
		if(actionMode == ActionMode.Timer) {
			EventStart();
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && actionMode == ActionMode.Enter) {
			EventStart();
		}
	}
	
	void Update () {
	}

	void EventStart() {
		// isStart is set even when actionType is None, so a generator with no type never starts an
		// event later.
		if(isStart) return;

		if(actionType == ActionType.EnemySpawn) {
			StartCoroutine("CallEnemySpawn");
		}
		else if(actionType == ActionType.BigBossSpawn) {
			StartCoroutine("CallBigBossSpawn");
		}
		else if(actionType == ActionType.FieldItem) {
			StartCoroutine("CallFieldItem");
		}

		isStart = true;
	}

	IEnumerator CallEnemySpawn() {
		// Each child transform is one spawn point, and spawns are spaced by random 0–1 second
		// waits.
		int childLength = transform.childCount;

		for(int i = 0; i < childLength; i++) {
			Singleton<GameManager>.Instance.MonsterSpawn(transform.GetChild(i), false);
			yield return new WaitForSeconds(Random.Range(0.0f, 1.0f));
		}

		// Deactivating after the last child stops this generator from firing again.
		gameObject.SetActive(false);
	}

	IEnumerator CallBigBossSpawn() {
		Singleton<GameManager>.Instance.MonsterSpawn(transform, true);
		yield return null;
	}

	IEnumerator CallFieldItem() {
		// Only the first entry in actionOption.targets is spawned.
		Singleton<GameManager>.Instance.FieldItemSpawn(actionOption.targets[0], transform);
		yield return null;

		// 필드아이템 소환 후 트리거 삭제
		gameObject.SetActive(false);
	}
}
