using UnityEngine;
using System.Collections;

/// <summary>
/// A thrown grenade. After its fuse it blows up: the thrower's client sends TakeDamage to every
/// monster and enemy player within its radius, as a gun hit does; then it is gone.
/// </summary>
public class ObjectExplode : MonoBehaviour
{
	const float Fuse = 2.0f;
	const float Radius = 5.0f;

	public void TurnOn(PhotonPlayer owner, int damage)
	{
		StartCoroutine(Explode(owner, damage));
	}

	IEnumerator Explode(PhotonPlayer owner, int damage)
	{
		yield return new WaitForSeconds(Fuse);

		if (owner.isLocal)
		{
			foreach (Monster monster in FindObjectsOfType<Monster>())
			{
				Hit(monster.gameObject, owner, damage);
			}
			foreach (OnHealth health in FindObjectsOfType<OnHealth>())
			{
				// The thrower is spared.
				if (health.transform != (Transform)owner.TagObject)
				{
					Hit(health.gameObject, owner, damage);
				}
			}
		}

		Destroy(gameObject);
	}

	void Hit(GameObject target, PhotonPlayer owner, float damage)
	{
		if (Vector3.Distance(target.transform.position, transform.position) > Radius)
		{
			return;
		}

		// Teammates are skipped unless the target has no team, as for a gun.
		PhotonView pv = target.GetPhotonView();
		PunTeams.Team team = pv.owner.GetTeam();
		if (team != owner.GetTeam() || team == PunTeams.Team.none)
		{
			pv.RPC("TakeDamage", pv.owner, damage, false, 0f, owner.ID, name.Replace("(Clone)", string.Empty));
			GameManager.Instance.playDataRecord.damageGiven += damage;
		}
	}
}
