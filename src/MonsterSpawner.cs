/*
 * Spawns monsters on its own timer at random SpawnPointEnemy markers until spawnLength spawns are
 * reached. Initialize loads the selected DefineStage row and collects the points, and it must run
 * before the timer first expires, because Update indexes that array. Each spawn picks base or boss
 * with a roll against baseChance, then picks one of three table slots. It fills the stats from
 * DefineMonster and scales them by the stage; bosses also get a warning panel and an effect.
 */
using UnityEngine;

public class MonsterSpawner : MonoBehaviour {
	public byte spawnLength;
	public byte baseChance;
	public byte bossChance;
	public bool bigBoss;
	public float health;

	private float rateTime = 0.0f;
	public float duration = 3.0f;

	private SpawnPointEnemy[] spawnPointEnemy;
	private int spawnPointLength = 0;
	/// <summary>
	/// Counts the spawns since Initialize and stops the spawner once it reaches spawnLength.
	/// </summary>
	private int spawnCount = 0;

	int minValue = 1;
	int maxValue = 100;

	/// <summary>
	/// This resets spawnCount but not rateTime, so the next spawn still waits for the time left on
	/// the countdown.
	/// </summary>
	public void Initialize() {
		int stageIdx = Singleton<DataManager>.Instance.selectStage.stageIdx;
		DefineStage defineData = Singleton<DBTableManager>.Instance.defineStage[stageIdx];
		spawnLength = defineData.spawnLength;
		baseChance = defineData.baseChance;
		bossChance = defineData.bossChance;
		bigBoss = defineData.bigBoss;
		health = defineData.health;

		spawnPointEnemy = FindObjectsOfType<SpawnPointEnemy>();
		spawnPointLength = spawnPointEnemy.Length;
		spawnCount = 0;
	}
	
	void Awake () {
		// The first spawn comes one full duration after Awake, not at once.
		rateTime = duration;
	}
	
	void Update () {
		rateTime -= Time.deltaTime;

		if(rateTime <= 0.0f) {
			// The count is checked at expiry. With spawnLength 5 and duration 3, spawns land near
			// 3, 6, 9, 12 and 15 seconds, and the component disables itself at about 18; with
			// spawnLength 0 it disables itself without spawning.
			if(spawnCount >= spawnLength) {
				enabled = false;
				return;
			}

			// Points are picked uniformly and can repeat, with index 0 to spawnPointLength - 1.
			int index = Random.Range(0, spawnPointLength);
			Spawn(spawnPointEnemy[index].trans);
			spawnCount++;
			rateTime = duration;
		}
	}

	void Spawn(Transform trans) {
		int randValue = GetRandomValue();

		// A roll up to baseChance gives a base monster, so baseChance 60 means 60% base and 40%
		// boss.
		if(1 <= randValue && randValue <= baseChance) {
			//	약탈자 or 사람몬스터
			randValue = GetRandomValue();

			// Base slots 0, 1 and 2 get 40%, 40% and 20%; the boss slots below get 34%, 33% and
			// 33%.
			if(1 <= randValue && randValue <= 40) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].baseMonster[0];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;

				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);
			}
			else if(41 <= randValue && randValue <= 80) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].baseMonster[1];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;
				
				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);
			}
			else if(81 <= randValue && randValue <= 100) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].baseMonster[2];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;
				
				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);
			}
		}
		else {
			randValue = GetRandomValue();
			if(1 <= randValue && randValue <= 34) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].bossMonster[0];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;

				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);

				// 경고창
				GameObject panel = GameObject.Instantiate(Singleton<GameManager>.Instance.panelWarning.prefab[0]) as GameObject;
				panel.transform.parent = RootWarningUI.tr;
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localScale = Vector3.one;

				// 자막 텍스트
				Singleton<GameManager>.Instance.ShowEffectFX("Warning");
			}
			else if(35 <= randValue && randValue <= 67) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].bossMonster[1];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;
				
				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);
				
				// 경고창
				GameObject panel = GameObject.Instantiate(Singleton<GameManager>.Instance.panelWarning.prefab[1]) as GameObject;
				panel.transform.parent = RootWarningUI.tr;
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localScale = Vector3.one;
				
				// 자막 텍스트
				Singleton<GameManager>.Instance.ShowEffectFX("Warning");
			}
			else if(68 <= randValue && randValue <= 100) {
				int index = Singleton<DBTableManager>.Instance.monsterRate[0].bossMonster[2];
				DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
				string name = defineData.objName;
				
				GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
				Monster monster = between.GetComponent<Monster>();
				monster.SetTargets(Singleton<GameManager>.Instance.targets);
				monster.alreadyFind = true;
				MonsterDataInit(monster, defineData);
				MonsterUpgrade(monster);
				
				// 경고창
				GameObject panel = GameObject.Instantiate(Singleton<GameManager>.Instance.panelWarning.prefab[2]) as GameObject;
				panel.transform.parent = RootWarningUI.tr;
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localScale = Vector3.one;
				
				// 자막 텍스트
				Singleton<GameManager>.Instance.ShowEffectFX("Warning");
			}
		}
	}

	void MonsterDataInit(Monster target, DefineMonster defineData) {
		target.monsterData.exp = defineData.exp;
		target.monsterData.health = (float)defineData.health;
		target.monsterData.damage = (float)defineData.damage;
		target.monsterData.gold = (int)defineData.gold;
	}

	/// <summary>
	/// Must follow MonsterDataInit, because it multiplies those values in place. Exp is truncated,
	/// so 7 exp at a 1.5 multiplier gives 10.5, stored as 10.
	/// </summary>
	void MonsterUpgrade(Monster monster) {
		monster.monsterData.health = (float)monster.monsterData.health * health;
		monster.monsterData.damage = (float)monster.monsterData.damage * Singleton<DBTableManager>.Instance.defineStage[Singleton<DataManager>.Instance.selectStage.stageIdx].damage;

		int gold = (int)monster.monsterData.gold;
		gold = (int)((float)gold * Singleton<DBTableManager>.Instance.defineStage[Singleton<DataManager>.Instance.selectStage.stageIdx].gold);
		monster.monsterData.gold = gold;

		int exp = (int)monster.monsterData.exp;
		exp = (int)((float)exp * Singleton<DBTableManager>.Instance.defineStage[Singleton<DataManager>.Instance.selectStage.stageIdx].exp);
		monster.monsterData.exp = exp;
	}

	int GetRandomValue() {
		// The + 1 makes 100 reachable, because integer Random.Range excludes its upper bound.
		return Random.Range(minValue, maxValue + 1);
	}
}
