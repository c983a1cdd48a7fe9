/*
 * Draws yellow editor lines joining each path transform to the next, so N points give N-1
 * segments.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestDrawGizmo : MonoBehaviour {
	public List<Transform> path = new List<Transform>();
	
	void OnDrawGizmos () {
		Gizmos.color = Color.yellow;
		for (int ii = 0; ii < path.Count; ii++) {
			if (ii + 1 < path.Count) {
				Gizmos.DrawLine(path[ii].position, path[ii + 1].position);
			}
		}
	}
}
