/*
 * Mirrors the auto heal setting kept in PlayerPrefs under AutoHealUse by showing either the on or
 * the off button object, and toggles the stored value on SwitchOnOff.
 */
using UnityEngine;

public class AutoUserHealButton : MonoBehaviour {
	public GameObject onButton;
	public GameObject offButton;
	
	void Start () {
		int nResult = PlayerPrefs.GetInt("AutoHealUse", 1);
		
		if(nResult == 0) {
			onButton.SetActive(false);
			offButton.SetActive(true);
		} else {
			onButton.SetActive(true);
			offButton.SetActive(false);
		}
	}
	
	public void SwitchOnOff () {
		// Reads the current value again rather than tracking it in a field, so the toggle follows
		// whatever was last saved, defaulting to on.
		int nResult = PlayerPrefs.GetInt("AutoHealUse", 1);
		
		if(nResult == 0) {
			onButton.SetActive(true);
			offButton.SetActive(false);
			
			PlayerPrefs.SetInt("AutoHealUse",1);
		} else {
			onButton.SetActive(false);
			offButton.SetActive(true);
			
			PlayerPrefs.SetInt("AutoHealUse",0);
		}
	}
}
