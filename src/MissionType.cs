using UnityEngine;

#region enum : MissionType

// MissionType.Attack				Destroy 패턴의 임무, 해당 몬스터들을 소탕하거나, 해당 오브젝트를 파괴 하여라
// MissionType.Defense				Protect 패턴의 임무, 해당 몬스터들이 원하는 수량 만큼 죽을때 까지 버티거나, 해당 오브젝트를 지켜내라
// MissionType.Rescue				Quest 패턴의 임무, 해당 오브젝트에 다가서면 임무가 완료하는 스테이지
public enum MissionType {
	Attack = 1,
	Defense = 2,
	Rescue = 3,
	/// <summary>
	/// Empty is 255, apart from 1 to 3. A default 0 matches none.
	/// </summary>
	Empty = 255
}
#endregion
