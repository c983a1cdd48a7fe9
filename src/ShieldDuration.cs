using UnityEngine;

public class ShieldDuration : MonoBehaviour {
	public Material effect;

	float time = 0.0f;

	// Update is called once per frame
	void Update () {
		// Brightness falls from 3 to 0 over three seconds and then stays at 0.
		time += Time.deltaTime;

		float value = 3.0f - time;

		if(value <= 0.0f) {
			value = 0.0f;
		}

		// This changes the shared material asset, so every renderer using it changes too.
		effect.SetFloat("_Brightness", value);
	}
}
