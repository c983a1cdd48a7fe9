/*
 * Spins its object around the camera's up axis while the mouse drags on it, then lets the spin
 * coast to a stop. Update smooths the drag speed into avgSpeed, hands that speed over on release,
 * and eases it toward zero.
 */
using UnityEngine;

/// <summary>
/// Touch drag.
/// </summary>
public class TouchDrag : MonoBehaviour
{
	private bool dragging = false;
	public float rotationSpeed = 10f;
	public float lerpSpeed = 1f;
		
	private Vector3 speed;
	private Vector3 avgSpeed;
	
	public void Initialize() {
    	transform.eulerAngles = Vector3.zero;
	}
	
	void OnMouseDown()
	{
		dragging = true;
	}
	
	void Update()
	{
		if (Input.GetMouseButton(0) && dragging)
		{
			speed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"),0);
			avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime);
		
		}else{
		
			if (dragging){
				speed = avgSpeed;
				dragging = false;
			}
			float t = Time.deltaTime *lerpSpeed;
			speed = Vector3.Lerp(speed, Vector3.zero, t);
		}

		transform.Rotate(Camera.main.transform.up * speed.x * rotationSpeed);
	}
}
