/*
 * Every duration seconds, puts one random field item on the first field item spawn point that has
 * no children. Initialize must collect the points before the first tick.
 */
using UnityEngine;

public class FieldItemSpawner : MonoBehaviour {

	private float rateTime = 0.0f;
	public float duration = 30.0f;

	private SpawnPointFieldItem[] spawnPointFieldItem;
	private int spawnPointLength = 0;

	public void Initialize() {
		spawnPointFieldItem = FindObjectsOfType<SpawnPointFieldItem>();
		spawnPointLength = spawnPointFieldItem.Length;
	}

	void Awake () {
		rateTime = duration;
	}
	
	// Update is called once per frame
	void Update () {
		rateTime -= Time.deltaTime;

		if(rateTime <= 0.0f) {
			rateTime = duration;

			// Only one item is placed per tick. If every point is occupied, nothing spawns until
			// the next period.
			for(int i = 0; i < spawnPointLength; i++) {

				if(spawnPointFieldItem[i].trans.childCount == 0) {
					Spawn(spawnPointFieldItem[i].trans);
					break;
				}
			}
		}
	}

	void Spawn(Transform trans) {
		// Integer Random.Range excludes 2, so each box type has a 50% chance.
		int rand = Random.Range(0, 2);
		string itemName = string.Empty;

		if(rand == 1) {
			itemName = "FieldItem_Healthbox";
		}
		else {
			itemName = "FieldItem_Bulletbox";
		}

		// Treasure Hunt 에서는 회복박스 생성 제한
		if(Singleton<GameManager>.Instance.defineStage.missionType == 2) {
			itemName = "FieldItem_Bulletbox";
		}

		GameObject item = RSC.Instance(itemName);
		// Parenting the item to the point is what marks that point as occupied for Update's
		// childCount check.
		item.transform.parent = trans;
		item.transform.localPosition = Vector3.zero;
	}
}
