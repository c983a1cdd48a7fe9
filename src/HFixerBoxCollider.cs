/*
 * On Awake, sets the BoxCollider's Y size to SimpleHeightFixer's screen-adjusted height and keeps
 * X and Z.
 */
using UnityEngine;

public class HFixerBoxCollider : SimpleHeightFixer {

	// Use this for initialization
	void Awake () {
        BoxCollider box = transform.GetComponent<BoxCollider>();
        Vector3 old = box.size;

        box.size = new Vector3(old.x, GetHeight(), old.z); 
	}
}
