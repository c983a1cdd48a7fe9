using UnityEngine;

#region enum : ItemOptionType
// AddDamage							공격력
// AddDefence						방어력
// AddCriticalDamage					크리티컬 뎀지
// ResistanceCriticalDamage			크리티컬 뎀지 저항
// AddHealth							에너지 회복
public enum ItemOptionType {
	/// <summary>
	/// Values start at 1, so a default of 0 matches no member.
	/// </summary>
	AddDamage = 1,
	AddDefence = 2,
	AddHealth = 3,
	AddCriticalDamage = 4,
	ResistanceCriticalDamage = 5,
	AddGold = 6,
	AddExp = 7
}
#endregion
