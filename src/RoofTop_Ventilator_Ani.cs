/*
 * Spins the object around its local z axis at one of three rates, in degrees per second, picked
 * once at start.
 */
using UnityEngine;

public class RoofTop_Ventilator_Ani : MonoBehaviour {
	
	public Vector3 axis;
	public float rate;
	private static float[] RandSpeed = new float[] { 50f, 80f, 100f };

	void Start () {
		axis = new Vector3(0, 0, 1);
		rate = RandSpeed[UnityEngine.Random.Range(0, 3)];
	}

	void Update () {
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
