/*
 * Shows one of two button objects for the auto grenade setting stored in PlayerPrefs under
 * AutoGrenadeUse, and flips that stored value each time SwitchOnOff is called.
 */
using UnityEngine;

public class AutoUseGrenadeButton : MonoBehaviour {
	public GameObject onButton;
	public GameObject offButton;

	void Start () {
		// A missing key reads as 1, so the setting starts on; any non-zero value counts as on.
		int nResult = PlayerPrefs.GetInt("AutoGrenadeUse", 1);
		
		if(nResult == 0) {
			onButton.SetActive(false);
			offButton.SetActive(true);
		} else {
			onButton.SetActive(true);
			offButton.SetActive(false);
		}
	}
	
	public void SwitchOnOff () {
		int nResult = PlayerPrefs.GetInt("AutoGrenadeUse", 1);
		
		if(nResult == 0) {
			onButton.SetActive(true);
			offButton.SetActive(false);
			
			PlayerPrefs.SetInt("AutoGrenadeUse",1);
		} else {
			onButton.SetActive(false);
			offButton.SetActive(true);
			
			PlayerPrefs.SetInt("AutoGrenadeUse",0);
		}
	}
}
