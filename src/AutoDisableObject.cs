/*
 * Deactivates its GameObject waitTime seconds after StartCheck is called; nothing starts the timer
 * on its own.
 */
using UnityEngine;
using System.Collections;

public class AutoDisableObject : MonoBehaviour {

	// Use this for initialization
	public float waitTime = 3f;
	void Start () {
	
	}
	public void StartCheck()
	{
		StartCoroutine(_StartCheck());
	}

	IEnumerator _StartCheck()
	{
		yield return new WaitForSeconds(waitTime);
		this.gameObject.SetActive(false);
	}
}
