/*
 * Offsets the object from its start position by the controller's look input, clamped, and eases
 * toward that target each frame.
 */
using UnityEngine;

public class DelayEffect : MonoBehaviour
{
	public FPSController fpsController;
	public float amount = 0.02f;
	public float maxAmount = 0.03f;
	public float smooth = 3f;

	Vector3 def;

	void Start ()
	{
		def = transform.localPosition;
	}
	
	void Update ()
	{
		float xPos = fpsController.InputX * amount;
		float yPos = fpsController.InputY * amount;

		if(xPos > maxAmount) xPos = maxAmount;
		if(xPos < -maxAmount) xPos = -maxAmount;
		if(yPos > maxAmount) yPos =  maxAmount;
		if(yPos < -maxAmount) yPos = -maxAmount;

		Vector3 final = new Vector3(def.x + xPos, def.y + yPos, def.z);
		// With smooth 3 at 60 fps the object covers about 5% of the remaining gap per frame.
		transform.localPosition = Vector3.Lerp(transform.localPosition, final, Time.deltaTime * smooth);
	}
}
