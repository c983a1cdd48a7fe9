/*
 * Passes this button's press state to the controller's touch input as the jump flag.
 */
using UnityEngine;

public class UIButtonFPSJump : MonoBehaviour
{

	public void OnPress (bool pressed)
	{
		Singleton<GameManager>.Instance.controller.FPSTouch.WindowJumpBtnPressed = pressed;
	}
}
