// Stand-in for NGUI (UI library, not available here): grids, scroll views, followers, text lists,
// viewports and NGUITools hold their values; positions are set at once, nothing is animated.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its active children out in cells on Start, on Reposition, or the frame after it is enabled.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	public bool repositionNow { set { if (value) enabled = true; } }

	void Start() { Reposition(); enabled = false; }
	void Update() { Reposition(); enabled = false; }

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (hideInactive && !t.gameObject.activeSelf) continue;
			int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * a, -cellHeight * b, t.localPosition.z)
				: new Vector3(cellWidth * b, -cellHeight * a, t.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Moves its object to target at once when enabled, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	void Update() { transform.localPosition = target; enabled = false; }
}

/// <summary>Keeps the child it is centred on; Recenter picks the first active child.</summary>
public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;
	public GameObject centeredObject { get { return mCenteredObject; } }

	public void Recenter()
	{
		mCenteredObject = null;
		foreach (Transform t in transform)
			if (t.gameObject.activeInHierarchy) { mCenteredObject = t.gameObject; break; }
	}
	public void CenterOn(Transform target) { mCenteredObject = target != null ? target.gameObject : null; }
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
}

/// <summary>Keeps its lines (at most paragraphHistory) and shows them on its label, one per line.</summary>
public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;
	public readonly List<string> paragraphs = new List<string>();

	public void Add(string text)
	{
		paragraphs.Add(text);
		while (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
		Show();
	}
	public void Clear() { paragraphs.Clear(); Show(); }
	void Show() { if (textLabel != null) textLabel.text = string.Join("\n", paragraphs); }
}

public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;
}

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
}

public class UIDragCamera : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>Instantiates the prefab under parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static T FindInParents<T>(GameObject go) where T : Component { return go != null ? go.GetComponentInParent<T>() : null; }
	public static T FindInParents<T>(Transform t) where T : Component { return t != null ? t.GetComponentInParent<T>() : null; }
}
