/*
 * Picks one material from skins uniformly at Awake.
 */
using UnityEngine;

public class RandomSkin : MonoBehaviour {
	public SkinnedMeshRenderer target;
	public Material[] skins;
	
	void Awake () {
		int randIndex = Random.Range(0, skins.Length);
		target.material = skins[randIndex];
	}
}
