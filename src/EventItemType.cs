using UnityEngine;

public enum EventItemType {
	/// <summary>
	/// Belt is 0, so a default EventItemType is Belt.
	/// </summary>
	Belt = 0,							// 제논벨트
	Type5_Support = 1,					// Dire Avenger 지원 무기
	Type3_Support = 2,						// Leadbot-I 지원 무기
}
