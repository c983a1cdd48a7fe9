/*
 * Passes this button's press state to the controller's touch input as the fire flag.
 */
using UnityEngine;

public class UIButtonFPSFire : MonoBehaviour 
{

	public void OnPress (bool pressed)
	{
		Singleton<GameManager>.Instance.controller.FPSTouch.WindowFireBtnPressed = pressed;		

	}

}
