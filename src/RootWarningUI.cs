/*
 * Stores the transform of the most recently awakened instance in a static field for other code to
 * read.
 */
using UnityEngine;

public class RootWarningUI : MonoBehaviour {

	public static Transform tr;
	
	void Awake()
	{
		tr = transform;
	}
}
