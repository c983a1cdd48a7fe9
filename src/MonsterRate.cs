using System.Collections.Generic;

/// <summary>
/// Monster ids of one episode by kind, filled by DBTableManager from Define_Monster.
/// </summary>
[System.Serializable]
public class MonsterRate
{
	public List<int> baseMonster = new List<int>();
	public List<int> bossMonster = new List<int>();
	public List<int> bigBossMonster = new List<int>();
}
