/*
 * Hitscan gun for a Photon multiplayer game. Shoot runs on the firing client: it casts a
 * spread-adjusted ray from screen centre, spends a round, sends damage by RPC to the hit object's
 * owner, then broadcasts EffectFX. On every client, EffectFX runs ShootFX for recoil and a rotated
 * muzzle flash, then spawns a hit effect chosen by the collider tag. Awake caches the PhotonView
 * and fills the magazine before any of this runs.
 */
using System.Collections;
using System;
using UnityEngine;

public class Gun : Weapon {
    public GameObject sparkleBlood;
    public GameObject sparkleBullet;
    public GameObject sparkleShield;

    protected float muzzleRotate = 0;
	protected PhotonView photonView;
	
	void Awake() {
		photonView = gameObject.GetPhotonView();
		// Layer 1 lets the shoot animation blend over lower-layer animations instead of competing
		// with them.
		anim["Shoot"].layer = 1;
		muzzle.enabled = false;
		Initialize();
	}

	protected void Initialize()
	{
		bulletInMagazine = bulletPerClip;
	}
	
    public override void Hold() {
        base.Hold();

        // Only the owning client updates the on-screen controls; remote copies stop after
        // base.Hold.
        if (!photonView.isMine)
            return;
        GameManager.Instance.UpdateUserControl(FireType.Normal, UltimateType.None);
	}
	
	public override void UnHold() {
		// The string form matches how ShootFX starts Muzzle, since StopCoroutine by name only
		// stops coroutines started by name.
		StopCoroutine("Muzzle");
		base.UnHold();
	}
	
    public override void Shoot() {
		// Spread example: maxInaccuracyHIP 10 and scale.x 2 give distDiv 20; with triggerTime 0.5
		// the aim point moves up to 10 pixels each way, and with triggerTime 0 it stays at screen
		// centre.
		float distDiv = (maxInaccuracyHIP * controller.FPSControl.scale.x);
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(controller.FPSControl.HalfScreen.x + UnityEngine.Random.Range(-distDiv, distDiv) * controller.triggerTime, controller.FPSControl.HalfScreen.y + UnityEngine.Random.Range(-distDiv, distDiv) * controller.triggerTime, 1f));
        RaycastHit hit;
        // When nothing is hit, hit.transform stays null and the miss branch below runs.
        Physics.Raycast(ray, out hit, distance, (int)hitLayerMask);

		// A round is spent whether or not the ray hits.
		bulletInMagazine--;
		
        GameManager.Instance.UpdateBulletInfo();
        GameManager.Instance.playDataRecord.useBullet++; // 사용 총알

		// Damage varies by at most 1%: weaponPower 100 gives 99 to 100.
		float damage = UnityEngine.Random.Range(weaponPower * 0.99f, weaponPower);
		
        if (hit.transform != null) {
            if (hit.collider.tag == "Body") {
                PunTeams.Team tm = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject).owner.GetTeam();
                PunTeams.Team myTm = PhotonNetwork.player.GetTeam();
                // Damage is sent when the target is on another team or has no team.
                if ((tm != myTm) || (tm == PunTeams.Team.none)) {
                    float cal_damage = DataManager.Instance.CalculateDamage(damage);
                    PhotonView pv = PhotonNetwork.GetPhotonView(hit.transform.root.gameObject);
                    // Sent only to the target's owner, so that client applies the damage.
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
                    // Headshots pass true with the critical percent, and the local record counts
                    // the damage multiplied by it.
                    pv.RPC("TakeDamage", pv.owner, cal_damage, true, critical_damage, PhotonNetwork.player.ID, objName);
                    GameManager.Instance.playDataRecord.damageGiven += cal_damage * critical_damage;
                }
            }
            photonView.RPC("EffectFX", PhotonTargets.All, hit.collider.tag, hit.point, hit.normal);
        } else {
            // An empty tag matches no branch in EffectFX, so clients play only the firing effects.
            photonView.RPC("EffectFX", PhotonTargets.All, string.Empty, Vector3.zero, Vector3.zero);
        }
	}
	
	protected void ShootFX() {
		base.Shoot();
		controller.KickBack();
		// Each shot turns the flash a further 23 degrees around its forward axis (23, 46, 69...),
		// so consecutive flashes differ.
		muzzleRotate += 23f;
		muzzle.gameObject.transform.localRotation = Quaternion.AngleAxis(muzzleRotate, Vector3.forward);
		
		// Coroutines cannot start on an inactive object, so the flash is skipped then.
		if (gameObject.activeSelf && muzzle) {
			StartCoroutine("Muzzle");
		}
	}
	
	[PunRPC]
	protected void EffectFX(string tag, Vector3 hitPoint, Vector3 hitNormal) {
		ShootFX();
		
        // Turns the effect's forward axis to point along the surface normal.
        Quaternion rot = Quaternion.FromToRotation(Vector3.forward, hitNormal);
		
        if (tag == "Body" || tag == "Head") {
			if (DataManager.Instance.gameOption.showBlood) {
				GameObject instSparkle = RSC.Instance(sparkleBlood.name);
				instSparkle.transform.position = hitPoint;
				instSparkle.transform.rotation = rot;
			}
		}
		else if (tag == "Untagged")	{
			GameObject instSparkle = RSC.Instance(sparkleBullet.name);
			instSparkle.transform.position = hitPoint;
			instSparkle.transform.rotation = rot;
		}
		else if (tag == "Shield") {
			GameObject instSparkle = RSC.Instance(sparkleShield.name);
			instSparkle.transform.position = hitPoint;
			instSparkle.transform.rotation = rot;
		}
	}
	
	IEnumerator Muzzle() {
		muzzle.enabled = true;
		// The flash stays visible for only about one frame.
		yield return new WaitForSeconds(0.01f);
		muzzle.enabled = false;
	}

	public override void Reload() {
		base.Reload();
	}
}
