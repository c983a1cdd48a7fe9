/*
 * Holds the slider that HealthBar drives.
 */
using UnityEngine;

public class HUDHealthBar : MonoBehaviour {
	public UISlider healthProgress;
}
