/*
 * Awake records the starting local position, and each frame slerps back toward it at returnSpeed
 * times deltaTime.
 */
using UnityEngine;

public class StabilizeKickBackPos : MonoBehaviour {

	Vector3 orignPos;
	public float returnSpeed = 2.0f;

	void Awake () {
		orignPos = transform.localPosition;
	}

    void Update () {
		transform.localPosition = Vector3.Slerp(transform.localPosition, orignPos, Time.deltaTime * returnSpeed);    
    }
}
