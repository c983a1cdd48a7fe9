/*
 * Turns to match the target's flat forward direction and scales with distance. For example, scale
 * 1 at distance 20 with objectScale 0.1 gives 2.
 */
using UnityEngine;

public class TargetBillboard : MonoBehaviour {
	public Transform target;
	public float objectScale = 0.1f;
	
	Vector3 initialScale;
	
	void Start () {
		initialScale = transform.localScale;
	}
	
	void Update () {
		if(target == null) return;

		Vector3 pos = target.forward;
		pos.y = 0.0f;

		transform.rotation = Quaternion.LookRotation(pos);

		float dis = Vector3.Distance(transform.position, target.position);
		transform.localScale = initialScale * dis * objectScale;
	}
}
