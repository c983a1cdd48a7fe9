using UnityEngine;
using System;

/// <summary>
/// Touch input of the FPS controls. The screen is split in half: the move pad on one side and the
/// look pad on the other (HandStyle picks the sides). Command reads the touches once a frame into
/// Window1InputPad (move, -1..1 per axis) and Window2InputSlide (look, pixels dragged this frame).
/// With no touches both stay zero.
/// </summary>
[Serializable]
public class FPSMotor
{
	public enum HandType
	{
		RightHanded,
		LeftHanded
	}

	public enum GUIPad
	{
		None,
		AnalogPad,
		Slide
	}

	/// <summary>
	/// RightHanded puts the move pad on the left half, LeftHanded on the right half.
	/// </summary>
	public HandType HandStyle = HandType.RightHanded;
	/// <summary>
	/// How the move pad reads its touch (its side for right-handed play gives the name); None
	/// ignores it.
	/// </summary>
	public GUIPad LeftGUIPadStyle = GUIPad.AnalogPad;
	/// <summary>
	/// How the look pad reads its touch; None ignores it.
	/// </summary>
	public GUIPad RightGUIPadStyle = GUIPad.Slide;
	/// <summary>
	/// 1 looks up when dragging up; -1 inverts the vertical look.
	/// </summary>
	public float yDirection = 1.0f;

	/// <summary>
	/// GUI scale from the 720-high layout to the screen; scrW/scrH are the screen in GUI units.
	/// </summary>
	[NonSerialized] public Vector3 scale = Vector3.one;
	[NonSerialized] public float scrW;
	[NonSerialized] public float scrH;
	/// <summary>
	/// Screen centre in pixels, where the weapons aim.
	/// </summary>
	[NonSerialized] public Vector2 HalfScreen;
	[NonSerialized] public float DPI = DefaultDPI;
	[NonSerialized] public Vector2 Window1InputPad;
	[NonSerialized] public Vector2 Window2InputSlide;

	const float LayoutHeight = 720.0f;
	/// <summary>
	/// Travel from the touch-down point that gives full tilt, in GUI units.
	/// </summary>
	const float PadRadius = 100.0f;
	/// <summary>
	/// Used when the device does not report its DPI.
	/// </summary>
	const float DefaultDPI = 160.0f;

	int padFinger = -1;
	int slideFinger = -1;
	Vector2 padOrigin;
	Vector2 slideOrigin;

	/// <summary>
	/// Measures the screen and lets go of any held touches; call again after HandStyle changes.
	/// </summary>
	public void InitControl()
	{
		float s = Screen.height / LayoutHeight;
		scale = new Vector3(s, s, 1.0f);
		scrW = Screen.width / s;
		scrH = Screen.height / s;
		HalfScreen = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		DPI = Screen.dpi > 0 ? Screen.dpi : DefaultDPI;

		padFinger = -1;
		slideFinger = -1;
		Window1InputPad = Vector2.zero;
		Window2InputSlide = Vector2.zero;
	}

	/// <summary>
	/// Reads this frame's touches. A touch belongs to the pad on whose half it went down and
	/// stays with it until it ends.
	/// </summary>
	public void Command()
	{
		Window1InputPad = Vector2.zero;
		Window2InputSlide = Vector2.zero;
		bool padHeld = false;
		bool slideHeld = false;

		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began)
			{
				bool padSide = (touch.position.x < HalfScreen.x) == (HandStyle == HandType.RightHanded);
				if (padSide && padFinger < 0)
				{
					padFinger = touch.fingerId;
					padOrigin = touch.position;
				}
				else if (!padSide && slideFinger < 0)
				{
					slideFinger = touch.fingerId;
					slideOrigin = touch.position;
				}
			}

			bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			if (touch.fingerId == padFinger)
			{
				padHeld = !ended;
				if (!ended)
				{
					Window1InputPad = Read(LeftGUIPadStyle, touch, padOrigin);
				}
			}
			else if (touch.fingerId == slideFinger)
			{
				slideHeld = !ended;
				if (!ended)
				{
					Window2InputSlide = Read(RightGUIPadStyle, touch, slideOrigin);
					Window2InputSlide.y *= yDirection;
				}
			}
		}

		if (!padHeld)
		{
			padFinger = -1;
		}
		if (!slideHeld)
		{
			slideFinger = -1;
		}
	}

	/// <summary>
	/// AnalogPad: offset from the touch-down point over the pad radius, each axis within -1..1.
	/// Slide: the pixels moved this frame.
	/// </summary>
	Vector2 Read(GUIPad style, Touch touch, Vector2 origin)
	{
		if (style == GUIPad.AnalogPad)
		{
			Vector2 tilt = (touch.position - origin) / (PadRadius * scale.x);
			return new Vector2(Mathf.Clamp(tilt.x, -1.0f, 1.0f), Mathf.Clamp(tilt.y, -1.0f, 1.0f));
		}
		if (style == GUIPad.Slide)
		{
			return touch.deltaPosition;
		}
		return Vector2.zero;
	}
}
