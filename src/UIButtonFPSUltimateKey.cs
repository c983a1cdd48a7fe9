/*
 * Calls Ultimate on the current weapon once per press, not on release.
 */
using UnityEngine;

public class UIButtonFPSUltimateKey : MonoBehaviour {

	public void OnPress(bool pressed)
	{
        if (pressed)
        {
			Singleton<GameManager>.Instance.controller.currentWeapon.Ultimate();
        }
	}
}
