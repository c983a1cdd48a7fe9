using UnityEngine;

#region enum : UpdateMountType
public enum UpdateMountType {
	/// <summary>
	/// All is 0, so a default UpdateMountType means All.
	/// </summary>
	All = 0,
	Primary = 1,					// 주
	Secondary = 2,					// 보조
	Melee = 3,					// 근거리
	Head = 4,					// 헤드
	Face = 5,					// 마스크(눈멩/피어싱)
	Back = 6,					// 백팩/날개
	Foot = 7,
	Skin = 8,						// 스킨효과
	ConsumeBomb = 9,
	ConsumeMedical = 10
}
#endregion
