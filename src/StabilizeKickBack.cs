/*
 * Each frame eases the local rotation back toward identity, at returnSpeed times deltaTime.
 */
using UnityEngine;

public class StabilizeKickBack : MonoBehaviour {

	public float returnSpeed = 2.0f;

    void Update () {
		transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.identity, Time.deltaTime * returnSpeed);    
	}
}
