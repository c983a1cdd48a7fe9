/*
 * Base for short-lived messages: AutoRemove destroys the object after duration seconds, and Remove
 * stops that timer and destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class SystemMessage : MonoBehaviour {
    public float duration = 3f;

    public virtual IEnumerator AutoRemove()
    {
        yield return new WaitForSeconds(duration);

        Destroy(this.gameObject);
    }

    public virtual void Remove()
    {
        StopCoroutine("AutoRemove");
        Destroy(this.gameObject);
    }
}
