/*
 * On Awake, sets the UISprite's height to the adjusted height, truncated to an integer.
 */
using UnityEngine;

public class HFixerUISprite : SimpleHeightFixer {

	// Use this for initialization
	void Awake () {
        UISprite sprite = transform.GetComponent<UISprite>();
        sprite.height = (int)GetHeight();
	}
}
