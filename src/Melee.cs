/*
 * Melee weapon sharing the gun's damage and effect flow, without ammunition or spread. Attack
 * broadcasts AttackFX so every client plays the swing, then waits delaySync seconds locally before
 * raycasting from the exact screen centre. A hit on an enemy sends TakeDamage to its owner, and
 * EffectFX is broadcast to place a blood, smash or shield effect oriented to the surface.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Melee : Weapon {
	public float delaySync = 0;
    public GameObject sparkleBlood;
    public List<GameObject> sparkleSmash;
    public GameObject sparkleShield;

	protected PhotonView photonView;

	void Awake() {
		photonView = gameObject.GetPhotonView();
		// Layer 1 lets the attack animation blend over lower-layer animations.
		anim["Attack"].layer = 1;
	}

    public override void Hold() {
        base.Hold();

        // Only the owning client updates the on-screen controls.
        if (!photonView.isMine)
            return;
		
		GameManager.Instance.UpdateUserControl(FireType.Normal, UltimateType.None);
	}

	public override void UnHold() {
		base.UnHold();
	}

    public override void Attack() {
			// Every client, this one included, plays the swing; the hit test below runs only here.
			photonView.RPC("AttackFX", PhotonTargets.All);
		StartCoroutine("AttackCoroutine");
	}
	
	protected IEnumerator AttackCoroutine() {
		// Delays the hit test so it lands later in the swing.
		yield return new WaitForSeconds(delaySync);
		
        // No spread: the ray always starts at the centre of the screen.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(controller.FPSControl.HalfScreen.x, controller.FPSControl.HalfScreen.y, 1f));
        RaycastHit hit;
        Physics.Raycast(ray, out hit, distance, (int)hitLayerMask);

		// Same 1% range as guns: weaponPower 50 gives 49.5 to 50.
		float damage = UnityEngine.Random.Range(weaponPower * 0.99f, weaponPower);
		
        if (hit.transform != null) {
            if (hit.collider.tag == "Body") {
                PunTeams.Team tm = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject).owner.GetTeam();
                PunTeams.Team myTm = PhotonNetwork.player.GetTeam();
                // Hits anyone on another team or with no team.
                if ((tm != myTm) || (tm == PunTeams.Team.none)) {
                    float cal_damage = DataManager.Instance.CalculateDamage(damage);
                    PhotonView pv = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject);
                    pv.RPC("TakeDamage", pv.owner, cal_damage, false, 0f, PhotonNetwork.player.ID, objName);
                    GameManager.Instance.playDataRecord.damageGiven += cal_damage;
                }
            } else if (hit.collider.tag == "Head") {
                PunTeams.Team tm = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject).owner.GetTeam();
                PunTeams.Team myTm = PhotonNetwork.player.GetTeam();
                if ((tm != myTm) || (tm == PunTeams.Team.none)) {
                    float cal_damage = DataManager.Instance.CalculateDamage(damage);
                    float critical_damage = DataManager.Instance.CalculateCriticalDamagePercent();
                    PhotonView pv = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject);
                    // Headshots pass true with the critical percent; the local record counts the
                    // damage multiplied by it.
                    pv.RPC("TakeDamage", pv.owner, cal_damage, true, critical_damage, PhotonNetwork.player.ID, objName);
                    GameManager.Instance.playDataRecord.damageGiven += cal_damage * critical_damage;
                }
            }
            photonView.RPC("EffectFX", PhotonTargets.All, hit.collider.tag, hit.point, hit.normal);
		} else {
            // An empty tag skips every effect branch in EffectFX.
            photonView.RPC("EffectFX", PhotonTargets.All, string.Empty, Vector3.zero, Vector3.zero);
		}
	}

	[PunRPC]
	protected void AttackFX() {
		base.Attack();
		
	}
	
	[PunRPC]
	protected void EffectFX(string tag, Vector3 hitPoint, Vector3 hitNormal) {
        Quaternion rot = Quaternion.FromToRotation(Vector3.forward, hitNormal);
        // For a straight up or down normal FromToRotation leaves the yaw arbitrary, so 180 plus
        // the controller's yaw turns the effect back toward the attacker; other surfaces keep
        // their yaw and lose any roll.
        if (hitNormal == Vector3.up || hitNormal == Vector3.down)
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, 180f + controller.transform.eulerAngles.y, rot.eulerAngles.z);
        else
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, 0.0f);
		
        if (tag == "Body" || tag == "Head") {
			if (DataManager.Instance.gameOption.showBlood) {
				GameObject instSparkle = RSC.Instance(sparkleBlood.name);
				instSparkle.transform.position = hitPoint;
				instSparkle.transform.rotation = rot;
			}
		}
		else if (tag == "Untagged")	{
			// With several smash effects the one at current_anim is used, which needs current_anim
			// below the list count; a single effect is always index 0, and an empty list spawns
			// nothing.
			if (sparkleSmash.Count > 1) {
				GameObject instSparkle = RSC.Instance(sparkleSmash[current_anim].name);
				instSparkle.transform.position = hitPoint;
				instSparkle.transform.rotation = rot;
			} else if (sparkleSmash.Count > 0) {
				GameObject instSparkle = RSC.Instance(sparkleSmash[0].name);
				instSparkle.transform.position = hitPoint;
				instSparkle.transform.rotation = rot;
			}
		}
		else if (tag == "Shield") {
			GameObject instSparkle = RSC.Instance(sparkleShield.name);
			instSparkle.transform.position = hitPoint;
			instSparkle.transform.rotation = rot;
		}
	}
}
