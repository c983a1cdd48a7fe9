// Stand-in for NGUI (UI library, not available here): buttons, toggles, inputs, sliders, popup lists,
// event triggers and tweens hold their values and run their EventDelegate lists; nothing is drawn or animated.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] protected bool mIsEnabled = true;
	[SerializeField] protected string mNormalSprite;

	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }
	/// <summary>The sprite shown in the normal state; set on this object's sprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(ref current, this, onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected bool mIsActive;

	public bool value { get { return mIsActive; } set { Set(value); } }
	public void Set(bool state) { Set(state, true); }
	/// <summary>
	/// Toggles have no group in this stub, unlike NGUI, where switching one on switches off the
	/// others of its group.
	/// </summary>
	public void Set(bool state, bool notify)
	{
		if (mIsActive == state) return;
		mIsActive = state;
		if (notify) EventDelegate.Execute(ref current, this, onChange);
	}
	void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	/// <summary>Shows the value.</summary>
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			// No character limit, validation or saved value applies in this stub, unlike NGUI's
			// input, which cuts and checks the text before storing it.
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			EventDelegate.Execute(ref current, this, onChange);
		}
	}
	public void Submit() { EventDelegate.Execute(ref current, this, onSubmit); }
	void OnSubmit() { Submit(); }
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(ref current, this, onChange);
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	/// <summary>Data for each item, by index; not serialized.</summary>
	[System.NonSerialized] public List<object> itemData = new List<object>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			EventDelegate.Execute(ref current, this, onChange);
		}
	}
	/// <summary>The data added with the selected item.</summary>
	public object data
	{
		get { int i = items.IndexOf(mSelectedItem); return i >= 0 && i < itemData.Count ? itemData[i] : null; }
	}
	public void Clear() { items.Clear(); itemData.Clear(); }
	public void AddItem(string text) { AddItem(text, null); }
	public void AddItem(string text, object data)
	{
		items.Add(text);
		while (itemData.Count < items.Count - 1) itemData.Add(null);
		itemData.Add(data);
	}
	void Start() { if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0]; }
}

/// <summary>Runs its lists when NGUI's messages reach this object.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();

	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }
	void OnClick() { Run(onClick); }
	void OnDoubleClick() { Run(onDoubleClick); }
	void Run(List<EventDelegate> list) { EventDelegate.Execute(ref current, this, list); }
}

/// <summary>A tween: playing jumps straight to its end value.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public int tweenGroup;
	[SerializeField] protected float mFactor;

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); Sample(mFactor); } }
	public void ResetToBeginning() { tweenFactor = 0f; }
	public void Play(bool forward) { tweenFactor = forward ? 1f : 0f; enabled = false; }
	public void Sample(float factor) { OnUpdate(factor); }
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

/// <summary>Plays the tweens of its target (this object unless set) that belong to its group.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
		}
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		foreach (UITweener t in tweens) if (t.tweenGroup == tweenGroup) t.Play(forward);
		// The target is switched off at once here, since the tweens reach their end at once, where
		// NGUI waits for them to finish.
		if ((int)disableWhenFinished == (forward ? 1 : -1)) go.SetActive(false);
	}
}
