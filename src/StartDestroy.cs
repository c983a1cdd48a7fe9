/*
 * Destroys the object once its particle system, children included, is no longer alive, checking
 * every half second.
 */
using System.Collections;
using UnityEngine;
 
public class StartDestroy : MonoBehaviour {
	public ParticleSystem particle;	
	
	void OnEnable() {
		StartCoroutine(CheckIfAlive());
	}
	
	IEnumerator CheckIfAlive () {
		while (true) {
			yield return new WaitForSeconds(0.5f);
			if(!particle.IsAlive(true)) {
				Destroy(gameObject);
			}
		}
	}
}
