/*
 * Destroys its own GameObject three seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {

    IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
