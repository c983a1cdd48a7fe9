/*
 * In Awake, adds a HUD copy of prefab under HUDRootHealthBar.go that follows target.
 * UpdateHealthBar then sets its slider, so the root's Awake must run first.
 */
using UnityEngine;

public class HealthBar : Photon.MonoBehaviour {
	public GameObject prefab;
	public Transform target;

	private HUDHealthBar mHealthBar;

	void Awake() {
		if(HUDRootHealthBar.go == null) {
			Debug.LogError("HUDRootPlayerName 을 찾을 수 없습니다.");
			return;
		}
		
		GameObject hudText = NGUITools.AddChild(HUDRootHealthBar.go, prefab);
		mHealthBar = hudText.GetComponentInChildren<HUDHealthBar>();		
		hudText.AddComponent<UIFollowTarget>().target = target;
	}

	public void UpdateHealthBar(float value) {
		mHealthBar.healthProgress.value = value;
	}
}
