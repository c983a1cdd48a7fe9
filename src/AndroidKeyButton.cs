/*
 * Adds the UIButton on this object to the Android key manager's list while enabled and removes it
 * when disabled, so the back key can press it.
 */
using UnityEngine;

public class AndroidKeyButton : MonoBehaviour {
    private UIButton target;

	// Use this for initialization
    void Awake()
    {
        target = this.GetComponent<UIButton>();
    }

    void OnEnable()
    {
        Singleton<AndroidKeyManager>.Instance.buttons.Add(target);
    }

    void OnDisable()
    {
        Singleton<AndroidKeyManager>.Instance.buttons.Remove(target);
    }
}
