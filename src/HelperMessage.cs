/*
 * Shows a localized tutorial message. With a nonzero duration, it hides the message after that
 * many seconds and reports Done to the TutorialManager.
 */
using UnityEngine;
using System.Collections;

public class HelperMessage : MonoBehaviour
{
    public UILocalize message;
    public GameObject obj;

    public void Show(string msg, float duration)
    {
        this.message.key = msg;
        this.obj.SetActive(true);
        if( duration != 0)
            StartCoroutine("Duration", duration);       
    }

    public void Hide()
    {
        // Stopping the timer here means a manual hide never reports Done.
        StopCoroutine("Duration");
        this.obj.SetActive(false);
    }

    IEnumerator Duration(float t)
    {
        yield return new WaitForSeconds(t);
        this.obj.SetActive(false);

        TutorialManager.Instance.Done();
    }
}
