/*
 * Base sprite animation: enabling the object starts PlayAnimation by name, which subclasses
 * override; the base version only waits one frame.
 */
using UnityEngine;
using System.Collections;

public class UISpriteAnim : MonoBehaviour {
    public UISprite sprite;
    public string spriteName;
    public int lastIndex;
    public float delayTime; // 반복 딜레이

    void OnEnable()
    {
        StartCoroutine("PlayAnimation");
    }

    protected virtual IEnumerator PlayAnimation()
    {
        yield return null;
    }
}
