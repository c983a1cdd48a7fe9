/*
 * Sniper button: while it is held, every frame calls Ultimate on the current weapon. On release it
 * sets the fire flag once, if the weapon can fire and no reload is in progress. Disabling the
 * button clears the held state, so Ultimate stops.
 */
using UnityEngine;

public class UIButtonFPSSniper : MonoBehaviour
{
    private bool press = false;

    void OnDisable()
    {
        this.press = false;
    }

    public void OnPress(bool pressed)
    {
        this.press = pressed;

        if (pressed)
        {
            // Pressed
        }
        else
        {
            // Released (방아쇠 기능)
			// 탄환이 있고, reload 중이지 않을 때
			if (Singleton<GameManager>.Instance.controller.currentWeapon.canFire && !Singleton<GameManager>.Instance.controller.reload)
            {
				Singleton<GameManager>.Instance.controller.FPSTouch.WindowFireBtnPressed = true;
            }
        }
    }

    void Update()
    {
        if (this.press)
        {
			Singleton<GameManager>.Instance.controller.currentWeapon.Ultimate();
        }
    }
}
