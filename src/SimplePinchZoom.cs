using UnityEngine;

/// <summary>
/// A two-finger pinch zooms the NGUI viewport, and one-finger dragging is off while it does.
/// </summary>
public class SimplePinchZoom : MonoBehaviour {
	public UIViewport viewPort;
	public UIDraggableCamera draggableCamera;
	public float zoomSpeed = 0.005f;
	
	void Update() 
	{
		if (Input.touchCount >= 2) 
		{
			// Dragging stays off while two fingers are down and comes back on the first frame with
			// fewer.
			GetComponent<UIDragCamera>().enabled = false;
			
			// Get the first touch's delta position vector
			Touch touchZero = Input.GetTouch(0);
			// Get the second touch's delta position vector
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// Spreading the fingers gives a negative diff and shrinks fullSize. A 100 px wider gap
			// at 0.005 lowers it by 0.5, then it is clamped to 0.2..1.0.
			viewPort.fullSize += deltaMagnitudeDiff * zoomSpeed;
			viewPort.fullSize = Mathf.Clamp(viewPort.fullSize, 0.2f, 1.0f);
			draggableCamera.scale = new Vector2(viewPort.fullSize, viewPort.fullSize);
		}
		else
		{
			if (GetComponent<UIDragCamera>().enabled == false)
			{
				GetComponent<UIDragCamera>().enabled = true;
				Debug.Log("true");
			}
		}
		
	}
}
