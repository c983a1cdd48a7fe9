/*
 * Spawns a networked monster on request at a given transform, choosing its definition from the
 * first monsterRate row with two 1–100 rolls. It then fills the monster's stats from DefineMonster
 * and scales them by the selected DefineStage row. Initialize copies that stage row into the
 * public fields and must run before Spawn, because Spawn reads baseChance and MonsterUpgrade reads
 * health. Boss spawns also open a warning panel and an effect, while the big boss path shows only
 * an effect.
 */
using UnityEngine;

public class MonsterGenerator : MonoBehaviour {
	public byte spawnLength;
	public byte baseChance;
	public byte bossChance;
	public bool bigBoss;
	public float health;

	int minValue = 1;
	int maxValue = 100;

	/// <summary>
	/// Reads the stage chosen in DataManager. Call it again after that choice changes, because
	/// later spawns use the copied values.
	/// </summary>
	public void Initialize() {
		int stageIdx = Singleton<DataManager>.Instance.selectStage.stageIdx;
		DefineStage defineData = Singleton<DBTableManager>.Instance.defineStage[stageIdx];
		spawnLength = defineData.spawnLength;
		baseChance = defineData.baseChance;
		bossChance = defineData.bossChance;
		bigBoss = defineData.bigBoss;
		health = defineData.health;
	}

	/// <summary>
	/// This always uses baseMonster[0]. With actionMode true, the monster only gets that flag;
	/// otherwise it gets the targets and the table stats, but no stage scaling and no alreadyFind.
	/// </summary>
	public void SpawnTutorial(Transform trans, bool actionMode) {
		int index = Singleton<DBTableManager>.Instance.monsterRate[0].baseMonster[0];
		DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
		string name = defineData.objName;

		GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
		Monster monster = between.GetComponent<Monster>();

		if(actionMode) {
			monster.actionMode = actionMode;
		}
		else {
			monster.SetTargets(Singleton<GameManager>.Instance.targets);
			MonsterDataInit(monster, defineData);
		}
	}
	
	/// <summary>
	/// With bigBoss true, this always spawns bigBossMonster[0]. Every branch runs MonsterDataInit
	/// before MonsterUpgrade, because the upgrade multiplies the values that the init just wrote.
	/// </summary>
	public void Spawn(Transform trans, bool bigBoss) {
		if(bigBoss) {
			int index = Singleton<DBTableManager>.Instance.monsterRate[0].bigBossMonster[0];
			DefineMonster defineData = Singleton<DBTableManager>.Instance.defineMonster[index];
			string name = defineData.objName;
			
			GameObject between = PhotonNetwork.Instantiate(name, trans.position, trans.rotation, 0);
			Monster monster = between.GetComponent<Monster>();
			monster.SetTargets(Singleton<GameManager>.Instance.targets);
			monster.alreadyFind = true;
			MonsterDataInit(monster, defineData);
			MonsterUpgrade(monster);

			// 자막 텍스트
			Singleton<GameManager>.Instance.ShowEffectFX("JambaHowl");
		}
		else {
			// The first roll picks the family: a value up to baseChance gives a base monster, and
			// anything higher gives a boss. With baseChance 70, rolls 1–70 (70%) are base and
			// rolls 71–100 are boss. A baseChance of 0 makes every spawn a boss.
			int randValue = GetRandomValue();

			if(1 <= randValue && randValue <= baseChance) {
				//	약탈자 or 사람몬스터
				randValue = GetRandomValue();

				// The second roll splits base monsters 40/40/20 over slots 0, 1 and 2. The ranges
				// cover 1–100 without gaps, so exactly one branch runs.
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
				// Boss slots 0, 1 and 2 get 34%, 33% and 33%, and each opens the warning panel
				// prefab with the same index.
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
					// The panel is reset to local zero position and unit scale after parenting, so
					// it sits at its parent's origin.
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
	}
	
	void MonsterDataInit(Monster target, DefineMonster defineData) {
		target.monsterData.exp = defineData.exp;
		target.monsterData.health = (float)defineData.health;
		target.monsterData.damage = (float)defineData.damage;
		target.monsterData.gold = (int)defineData.gold;
	}
	
	/// <summary>
	/// Scales the monster's stats in place: health by the health field from Initialize, and damage,
	/// gold and exp by the stage row. Gold and exp are truncated, so 15 gold at a 1.5 multiplier
	/// gives 22.5, stored as 22. Calling it twice compounds the scaling.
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
		// Integer Random.Range excludes its upper bound, and the + 1 makes 100 reachable.
		return Random.Range(minValue, maxValue + 1);
	}
}
