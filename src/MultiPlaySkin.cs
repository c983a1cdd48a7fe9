/*
 * Once the object has started, it gives its MeshRenderer the playerSkin material from the
 * FPSController on its root object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiPlaySkin : MonoBehaviour
{
    MeshRenderer meshRenderer;

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    IEnumerator Start()
    {
        meshRenderer.material = transform.root.GetComponent<FPSController>().playerSkin;
        yield return null;
    }
}
