/*
 * Networked destructible target: the health set at Start becomes the maximum, and each OnDamage
 * RPC lowers it and shows the remaining fraction. At zero it is clamped, marked broken and removed
 * from GameManager's targets before a network destroy; while broken it ignores further damage.
 */
using UnityEngine;
using System.Collections;

public class DefenseObject : MonoBehaviour {
	public HealthBar healthBar;

	public float health = 0.0f;
	private float maxHealth = 0.0f;
	[HideInInspector]
	public bool isBroken = false;

	void Start() {
		Debug.Log("DefenseObject - Start");
		maxHealth = health;
		healthBar.UpdateHealthBar(1.0f);
	}

	[PunRPC]
	public void OnDamage(float damage, Transform from) {
		if(isBroken) return;

		health -= damage;

		if(health <= 0.0f) {
			isBroken = true;
			health = 0.0f;

			StartCoroutine("DestroyObject");
		}

		// For example, with a maximum of 100, 30 damage leaves 70 and shows 0.7.
		float result = health / maxHealth;
		healthBar.UpdateHealthBar(result);
	}

	IEnumerator DestroyObject() {
		Singleton<GameManager>.Instance.targets.Remove(transform);
		PhotonNetwork.Destroy(gameObject);
		yield return null;
	}
}
