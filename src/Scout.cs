/*
 * Sniper gun that fires one raycast shot per zoom. Ultimate enters zoom when a round is loaded and
 * canZoom allows it. SniperMode switches field of view, sensitivity, scope overlay and canFire
 * together. Shoot spends a round, sends damage to an enemy it hits and plays effects on all
 * clients. It then leaves zoom and blocks re-zooming until a coroutine, Reload or UnHold restores
 * canZoom.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class Scout : Gun {
	
	public enum AimMode {
		Normal = 0,
		Zoom = 1,
	}
	
	public AimMode aimMode;
	
	private Camera playCamera;
	
	public bool canZoom = true;
	
	#region MonoBehaviour Methods
	
	void Awake() {
		photonView = gameObject.GetPhotonView();
		
		// Puts the Shoot clip on layer 1 so it plays over base-layer animations.
		anim["Shoot"].layer = 1;
		
		muzzle.enabled = false;
		
		Initialize();
	}
	
	#endregion
		
	#region Weapon Methods
	
	public override void Hold() {
		base.Hold();
		if(!photonView.isMine)
			return;

		GameManager.Instance.UpdateUserControl(FireType.Sniper, UltimateType.None);
	}
	
	public override void UnHold( ) {
		// Stops a Muzzle coroutine that was started by name, before the weapon is released.
		StopCoroutine("Muzzle");
		
		if(photonView.isMine) {
			if(aimMode == AimMode.Zoom)
				SniperMode(false);
			
			if(!canZoom)
				canZoom = true;
		}
		
		base.UnHold();
	}
	
	public override void Ultimate() {
		// With an empty magazine it sets the fire-button flag instead of zooming.
		if(bulletInMagazine <= 0)
		{
			controller.FPSTouch.WindowFireBtnPressed = true;	
			return;
		}
			
		if(canZoom)
			SniperMode(true);
	}
	
	void SniperMode(bool zoom) {
		if(zoom)
		{
			aimMode = AimMode.Zoom;
			
			GameManager.Instance.onPopup = true;
			
			if(GameManager.Instance.panelUserCrossHair.panel.activeSelf==false)
				GameManager.Instance.panelUserCrossHair.panel.SetActive(true);
			
			if(!playCamera)
				playCamera = controller.PlayerCam.GetComponent<Camera>();
			
			GameManager.Instance.panelUserCrossHair.scope.SetActive(true);
		
			controller.Sensitivity = controller.SensitivitySniper;
			// Zooming narrows the field of view to 10 degrees; unzooming restores 70.
			playCamera.fieldOfView = 10;
			
			controller.kickGO2.gameObject.SetActive(false);
			
			// Firing is enabled only while zoomed; the unzoom branch clears it.
			canFire = true;
		}
		else
		{
			aimMode = AimMode.Normal;
			
			GameManager.Instance.onPopup = false;
		
			GameManager.Instance.panelUserCrossHair.scope.SetActive(false);
			
			controller.Sensitivity = controller.SensitivityNormal;
			playCamera.fieldOfView = 70;
			controller.kickGO2.gameObject.SetActive(true);
			
			GameManager.Instance.controller.FPSTouch.WindowFireBtnPressed = false;
			canFire = false;
		}
	}
	
	IEnumerator SniperModeCoroutine() {
		// Waits one fire interval plus 0.1 s, so fireRate 1.0 gives 1.1 s; zoom returns only if a
		// round remains.
		yield return new WaitForSeconds(fireRate + 0.1f);
		
		if(0 < bulletInMagazine)
			canZoom = true;
	}
	
	public override void Shoot() {
		// Spread scales with screen scale and triggerTime. For example, maxInaccuracyHIP 2,
		// scale.x 1.5 and triggerTime 0.5 give offsets within ±1.5 pixels of screen centre.
		float scatter = (maxInaccuracyHIP * controller.FPSControl.scale.x);
		
		Vector3 pointToHit = new Vector3 (controller.FPSControl.HalfScreen.x + UnityEngine.Random.Range(-scatter, scatter) * controller.triggerTime,
		controller.FPSControl.HalfScreen.y + UnityEngine.Random.Range(-scatter, scatter) * controller.triggerTime,
		1f);
		
		Ray rayPoint = Camera.main.ScreenPointToRay(pointToHit);
		
		RaycastHit objToHit;
		
		Physics.Raycast(rayPoint, out objToHit, distance, hitLayerMask);
		
		bulletInMagazine--;
		GameManager.Instance.UpdateBulletInfo();
		GameManager.Instance.playDataRecord.useBullet++;
		
		// Damage is drawn from 99% to 100% of weaponPower; for 200 that is 198 to 200 before
		// DataManager adjusts it.
		float damage = UnityEngine.Random.Range(weaponPower * 0.99f, weaponPower);
		
		if(objToHit.transform!=null) {
			if(objToHit.collider.tag=="Body"){
				// Damage applies to a player on another team, or to anyone when this player has no
				// team.
				if(objToHit.transform.root.gameObject.GetPhotonView().owner.GetTeam() != PhotonNetwork.player.GetTeam() || PhotonNetwork.player.GetTeam() == PunTeams.Team.none) {
					// 캐릭터에게 데미지
					float happyDamage = DataManager.Instance.CalculateDamage(damage);
					objToHit.transform.root.gameObject.GetPhotonView().RPC("TakeDamage", objToHit.transform.root.gameObject.GetPhotonView().owner, happyDamage, false, 0f, PhotonNetwork.player.ID, objName);
					
					GameManager.PlayDataRecord _record = GameManager.Instance.playDataRecord;
					_record.damageGiven += happyDamage;
				}
			}
			else if(objToHit.collider.tag=="Head") {
				// 헤드 .. 크리
				if(objToHit.transform.root.gameObject.GetPhotonView().owner.GetTeam() != PhotonNetwork.player.GetTeam() || PhotonNetwork.player.GetTeam() == PunTeams.Team.none) {
					// 캐릭터에게 데미지
					float happyDamage = DataManager.Instance.CalculateDamage(damage);
					float criticalDamage = DataManager.Instance.CalculateCriticalDamagePercent();
					objToHit.transform.root.gameObject.GetPhotonView().RPC("TakeDamage", objToHit.transform.root.gameObject.GetPhotonView().owner, happyDamage, true, criticalDamage, PhotonNetwork.player.ID, objName);
					
					GameManager.PlayDataRecord _record = GameManager.Instance.playDataRecord;
					_record.damageGiven += happyDamage*criticalDamage;
				}
			}
			
			photonView.RPC("EffectFX", PhotonTargets.All, objToHit.collider.tag, objToHit.point, objToHit.normal);
		}
		else {
			photonView.RPC("EffectFX", PhotonTargets.All, string.Empty, Vector3.zero, Vector3.zero);
		}
		
		// Every shot leaves zoom and blocks re-zooming until the coroutine or a reload re-enables
		// it.
		SniperMode(false);
		canZoom = false;
		
		StartCoroutine("SniperModeCoroutine");
	}
	
	public override void Reload() {
		base.Reload();
		canZoom = true;
	}
	
	#endregion
}
