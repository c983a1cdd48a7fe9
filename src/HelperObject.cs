/*
 * Shows one of several helper objects under a shared root and remembers its index, so Hide or the
 * timer can turn off the same one. A timed show also reports Done to the TutorialManager, and a
 * zero duration stays shown until Hide.
 */
using UnityEngine;

public class HelperObject : MonoBehaviour {
    public GameObject root;
    public GameObject[] obj;
    private int showIdx;

    public void Show(int idx, float duration)
    {
        showIdx = idx;
        root.SetActive(true);
        obj[showIdx].SetActive(true);
        if (duration != 0)
        { 
            StartCoroutine ( "Duration", duration ); 
        }
    }
    public void Hide()
    {
        StopCoroutine("Duration");
        obj[showIdx].SetActive(false);
        root.SetActive(false);
    }
    System.Collections.IEnumerator Duration(float t)
    {
        yield return new WaitForSeconds(t);

        obj[showIdx].SetActive(false);
        root.SetActive(false);
        TutorialManager.Instance.Done();
    }
}
