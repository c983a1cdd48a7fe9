using UnityEngine;

public class StartRandomScale : MonoBehaviour {
	public float minValue;
	public float maxValue;
	
	// Use this for initialization
	void Awake () {
		// The float overload includes both bounds; only X and Y are scaled, and Z stays 1.
		float tValue = Random.Range(minValue, maxValue);
		
		transform.localScale = new Vector3(tValue, tValue, 1.0f);
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
