/*
 * Serializable set of public flags for on-screen fire, reload and jump presses and for bomb and
 * medical releases.
 */
using UnityEngine;

[System.Serializable]
public class FPSTouch {

	public bool WindowFireBtnPressed	= false;
	public bool WindowReloadBtnPressed 	= false;
	public bool WindowJumpBtnPressed    = false;
	public bool WindowBombBtnRelease    = false;
	public bool WindowMedicalBtnRelease = false;

	public void Command(){
	}
}
