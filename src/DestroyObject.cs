/*
 * Destroys the assigned target GameObject whenever DestroyTarget is called.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour {

    public GameObject target;
	
	public void DestroyTarget()
    {
        Destroy(target);       
    }
}
