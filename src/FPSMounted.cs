/*
 * Serializable equipment layout: attachment transforms for hand, head, face, back and two feet,
 * plus hidden references to the mounted primary, secondary, melee and two consumable objects.
 */
using UnityEngine;

[System.Serializable]
public class FPSMounted {

	public UnityEngine.Transform slotHand;
	public UnityEngine.Transform slotHead;
	public UnityEngine.Transform slotFace;
	public UnityEngine.Transform slotBack;
	public UnityEngine.Transform[] slotFoot = new UnityEngine.Transform[2];

	[HideInInspector]
	public GameObject primary;
	[HideInInspector]
	public GameObject secondary;
	[HideInInspector]
	public GameObject melee;
	[HideInInspector]
	public GameObject[] consume = new GameObject[2];
}
