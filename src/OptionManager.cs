using UnityEngine;

/// <summary>
/// Shows DataManager.gameOption on the option panel and keeps what the panel's buttons change in
/// gameOption, saved. It sits beside MainManager in the menu and beside GameManager in a stage.
/// </summary>
public class OptionManager : MonoBehaviour {

	#region Inspector

	// Control
	[SerializeField] private UISlider sliderSensitivity;
	[SerializeField] private UIButtonLeftControl buttonAutoFire;
	[SerializeField] private UIToggle toggleLeftControl;
	[SerializeField] private UIToggle toggleInvertCam;

	// Sound
	[SerializeField] private UISlider sliderSFX;
	[SerializeField] private UISlider sliderBGM;

	// Game
	[SerializeField] private UILabel labelLanguage;
	[SerializeField] private UIToggle toggleShowBlood;
	[SerializeField] private UIToggle toggleShowDamage;
	[SerializeField] private AutoUseGrenadeButton buttonAutoGrenade;
	[SerializeField] private AutoUserHealButton buttonAutoHeal;

	#endregion

	/// <summary>
	/// Set once the widgets hold the saved values; before that they are not read back.
	/// </summary>
	private bool shown = false;
	/// <summary>
	/// UIButtonLeftControl writes gameOption.autoFire itself, so the last saved value tells a change.
	/// </summary>
	private bool savedAutoFire;

	public void InitializeOption(OptionSetting type) {
		GameOption option = DataManager.Instance.gameOption;

		if(type == OptionSetting.Control || type == OptionSetting.All) {
			sliderSensitivity.value = option.sensitivity;
			// The button's label shows the current state: ON with the normal sprite.
			buttonAutoFire.buttonSprite.spriteName = option.autoFire ? buttonAutoFire.spriteNameNormal : buttonAutoFire.spriteNamePress;
			buttonAutoFire.label.text = option.autoFire ? "ON" : "OFF";
			savedAutoFire = option.autoFire;
			toggleLeftControl.value = option.leftControl;
			toggleInvertCam.value = option.invertCam;
		}
		if(type == OptionSetting.Sound || type == OptionSetting.All) {
			sliderSFX.value = option.volumeSFX;
			sliderBGM.value = option.volumeBGM;
		}
		if(type == OptionSetting.Game || type == OptionSetting.All) {
			labelLanguage.text = option.language;
			toggleShowBlood.value = option.showBlood;
			toggleShowDamage.value = option.showDamage;

			// The auto-use buttons keep their state in PlayerPrefs (1, the default, is on).
			bool grenade = PlayerPrefs.GetInt("AutoGrenadeUse", 1) != 0;
			buttonAutoGrenade.onButton.SetActive(grenade);
			buttonAutoGrenade.offButton.SetActive(!grenade);
			bool heal = PlayerPrefs.GetInt("AutoHealUse", 1) != 0;
			buttonAutoHeal.onButton.SetActive(heal);
			buttonAutoHeal.offButton.SetActive(!heal);
		}

		shown = true;
	}

	/// <summary>
	/// Called by UIButtonLanguageValue with one of Localization.knownLanguages.
	/// </summary>
	public void SetOptionLanguage(string language) {
		Localization.language = language;
		DataManager.Instance.gameOption.language = language;
		labelLanguage.text = language;
		DataManager.Instance.SaveData();
	}

	/// <summary>
	/// The slider and toggle buttons only move their widgets, so a widget that differs from
	/// gameOption is a change: it is stored, applied to a running stage and saved.
	/// </summary>
	void Update() {
		if(!shown) {
			return;
		}

		GameOption option = DataManager.Instance.gameOption;
		bool control = false;
		bool changed = false;

		if(sliderSensitivity.value != option.sensitivity) {
			option.sensitivity = sliderSensitivity.value;
			control = true;
		}
		if(option.autoFire != savedAutoFire) {
			savedAutoFire = option.autoFire;
			control = true;
		}
		if(toggleLeftControl.value != option.leftControl) {
			option.leftControl = toggleLeftControl.value;
			control = true;
		}
		if(toggleInvertCam.value != option.invertCam) {
			option.invertCam = toggleInvertCam.value;
			control = true;
		}
		if(sliderSFX.value != option.volumeSFX) {
			option.volumeSFX = sliderSFX.value;
			changed = true;
		}
		if(sliderBGM.value != option.volumeBGM) {
			option.volumeBGM = sliderBGM.value;
			Singleton<BGMManager>.Instance.SetVolume(option.volumeBGM);
			changed = true;
		}
		if(toggleShowBlood.value != option.showBlood) {
			option.showBlood = toggleShowBlood.value;
			changed = true;
		}
		if(toggleShowDamage.value != option.showDamage) {
			option.showDamage = toggleShowDamage.value;
			changed = true;
		}

		if(control) {
			// In a stage the player's controls take the new values at once.
			GameManager gameManager = GetComponent<GameManager>();
			if(gameManager != null && gameManager.controller != null) {
				gameManager.ApplyOptionControlSensitivity();
				gameManager.ApplyOptionControlAutoFire();
				gameManager.ApplyOptionControlLeftControl();
				gameManager.ApplyOptionControlInvertCam();
			}
		}
		if(control || changed) {
			DataManager.Instance.SaveData();
		}
	}
}
