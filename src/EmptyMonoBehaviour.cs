/*
 * Show and Hide activate or deactivate this GameObject; Start and Update are empty.
 */
using UnityEngine;

public class EmptyMonoBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
