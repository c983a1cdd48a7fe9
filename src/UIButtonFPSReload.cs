/*
 * Passes this button's press state to the controller's touch input as the reload flag.
 */
using UnityEngine;

public class UIButtonFPSReload : MonoBehaviour {

	public void OnPress (bool pressed)

	{	
		Singleton<GameManager>.Instance.controller.FPSTouch.WindowReloadBtnPressed = pressed;
	}

}
