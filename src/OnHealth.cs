/*
 * Keeps a player's shield and health in obscured floats, computed by the owner from equipped gear
 * in Awake, and applies spawn protection, healing, damage and death over Photon RPCs. Damage
 * drains the shield first, and only the remainder reaches health. At zero health the object sends
 * Die. Die either destroys a non-networked object or, for the owner, ends the offline mission or
 * respawns online; for the killer it records the kill or headshot. Awake runs before Start, so the
 * health UI update in Start reads the computed values.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class OnHealth : Photon.MonoBehaviour {

	public GameObject playerShield;
	public GameObject playerDeath;

	public float maxShield;
	public float maxHealth;
	/// <summary>
	/// Obscured floats mask the in-memory values, and Shield and Health expose them as plain
	/// floats.
	/// </summary>
	ObscuredFloat shield;
	ObscuredFloat health;
	public float Shield{ get { return shield; } }
	public float Health{ get { return health; } }
	
	public bool isGod;
	public bool isDeath;
		
	void Awake () {

		// Only the owning client computes stats from its equipment, and remote copies skip this.
		if(photonView.isMine)
			CalculationMountItem();
	}
	
	void Start () {
		if(photonView.isMine) {
			Singleton<GameManager>.Instance.UpdateHealthInfo();

			// Offline there is no spawn protection because the RPC is never sent.
			if(!PhotonNetwork.offlineMode)
				photonView.RPC("Invincible",PhotonTargets.All);
		}
	}

	[PunRPC]
	void Invincible(){
		StartCoroutine("SpawnGodMode");
	}

	/// <summary>
	/// While isGod is set for these three seconds, OnDamage and TakeDamage return early and the
	/// shield visual is shown.
	/// </summary>
	IEnumerator SpawnGodMode () {
		isGod = true;
		playerShield.SetActive(true);
		yield return new WaitForSeconds (3);
		playerShield.SetActive(false);
		isGod = false;
	}

	/// <summary>
	/// Each nonzero head, face, back or foot id adds defense to shield: level 0 uses the base
	/// defense and level n uses lv[n-1], cast to int so fractions are dropped. All five slots, skin
	/// included, add their defense-percent and stun-probability options. Skin adds health instead
	/// of defense.
	/// </summary>
	void CalculationMountItem(){

		UserMountInfo u = Singleton<DataManager>.Instance.gameMountInfo;
		float percent_Defense = 0;						// 방어력 증가 퍼센테이지 합산
		float percent_StunReduction = 0;				// 스턴 감소 퍼센테이지 합산

		//헤드
		if(u.head != 0) {
			DefineItem item = Singleton<DBTableManager>.Instance.defineItem[u.head];
			int mountLv = Singleton<DataManager>.Instance.gameMountLevel.head;
			float defense  = 0;
			if(mountLv == 0)  defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.head].defense;
			else              defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.head].lv[mountLv - 1];

			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY))
				percent_StunReduction += (float)item.options[(int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY].value;
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_DEFENSE)) 
				percent_Defense += (float)item.options[(int)DefineItemOptionType.EXTEND_DEFENSE].value;

			shield += defense; 
		}
		//페이스
		if(u.face != 0) {
			DefineItem item = Singleton<DBTableManager>.Instance.defineItem[u.face];
			int mountLv = Singleton<DataManager>.Instance.gameMountLevel.face;
			float defense  = 0;
			if(mountLv == 0)  defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.face].defense;
			else              defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.face].lv[mountLv - 1];

			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY))
				percent_StunReduction += (float)item.options[(int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY].value;
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_DEFENSE))
				percent_Defense += (float)item.options[(int)DefineItemOptionType.EXTEND_DEFENSE].value;

			shield += defense; 
		}

		//등
		if(u.back != 0) {
			DefineItem item = Singleton<DBTableManager>.Instance.defineItem[u.back];
			int mountLv = Singleton<DataManager>.Instance.gameMountLevel.back;
			float defense  = 0;
			if(mountLv == 0)  defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.back].defense;
			else              defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.back].lv[mountLv - 1];

			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY))
				percent_StunReduction += (float)item.options[(int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY].value;
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_DEFENSE))
				percent_Defense += (float)item.options[(int)DefineItemOptionType.EXTEND_DEFENSE].value;

			shield += defense;
		}
		//발
		if(u.foot != 0) {
			DefineItem item = Singleton<DBTableManager>.Instance.defineItem[u.foot];
			int mountLv = Singleton<DataManager>.Instance.gameMountLevel.foot;
			float defense  = 0;
			if(mountLv == 0)  defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.foot].defense;
			else              defense = (int)Singleton<DBTableManager>.Instance.refDefense[u.foot].lv[mountLv - 1];

			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY))
				percent_StunReduction += (float)item.options[(int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY].value;
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_DEFENSE))
				percent_Defense += (float)item.options[(int)DefineItemOptionType.EXTEND_DEFENSE].value;

			shield += defense;
		}

		//스킨
		if(u.skin != 0) {
			health += (int)Singleton<DBTableManager>.Instance.refSkin[u.skin].health;
			DefineItem item = Singleton<DBTableManager>.Instance.defineItem[u.skin];
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY))
				percent_StunReduction += (float)item.options[(int)DefineItemOptionType.EXTEND_STUN_EXTEND_PROBABILITY].value;			
			if(item.options.ContainsKey((int)DefineItemOptionType.EXTEND_DEFENSE))
				percent_Defense += (float)item.options[(int)DefineItemOptionType.EXTEND_DEFENSE].value;
		}

		// The percentages are fractions, so shield 100 with percent_Defense 0.2 gives maxShield
		// 120. Health is scaled by the summed stun-probability option.
		maxShield = shield + (shield * percent_Defense);
		maxHealth = health + (health * percent_StunReduction);

		shield = maxShield;
		health = maxHealth;
	}

	public void Healing(float amount){  //amount만큼 힐과 쉴드를 합쳐서 체력으로 채어준다.
		// This local holds the health from before the heal. Example: maxHealth 100, health 90,
		// amount 30 caps health at 100, and overValue = 30 - 10 = 20 goes to the shield, capped at
		// maxShield.
		float Health = health;

		health = health + amount;
		if(maxHealth < health){  //힐로 체력이 체력의 최대값을 넘을 경우
			health = maxHealth;
			float overValue = amount - (maxHealth - Health);  //체력의 최대값보다 넘은 힐의 량

			shield = shield + overValue;  //쉴드에 넘은 힐의 양만큼 추가
			if(maxShield < shield){   //넘은 힐이 쉴드를 최대치보다 많이 채울 경우
				shield = maxShield;
			}
		}
	}

	[PunRPC]
	public void OnDamage(float damage, Transform from) {
		if(isGod || isDeath)
			return;

		// A hit equal to the shield is fully absorbed. With shield 20 and damage 50, the shield
		// goes to 0 and health loses 30.
		if(damage <= shield){  //실드가 피해량보다 높을 경우
			shield -= damage;
		} else {
			float damageShield = damage - shield;
			shield = 0;
			health -= damageShield;

			if(health <= 0) {
				isDeath = true;
				health = 0;
				// This path sends Die only to the master client, with sender 0 and no object name.
				gameObject.GetPhotonView().RPC("Die", PhotonTargets.MasterClient, false,0, null);
			}
		}

		// The feedback and the damageReceived record also run on the killing hit, and they count
		// the full damage, including the part the shield absorbed.
		Singleton<GameManager>.Instance.OnInteractionHitArrow(from);
		Singleton<GameManager>.Instance.OnInteractionHitScreen();
		Singleton<GameManager>.Instance.UpdateHealthInfo();

		GameManager.PlayDataRecord playDataRecord = Singleton<GameManager>.Instance.playDataRecord;
		playDataRecord.damageReceived += damage;
	}

	[PunRPC]
	public void TakeDamage(float damage, bool head, float critical_damagepercent, int sender, string objName){
		if(isGod || isDeath)
			return;

		// Headshot damage is scaled by critical_damagepercent minus the local resistance. For
		// example, damage 40 with percent 2.0 and resistance 0.5 gives 60.
		if(head)
			damage = damage * (critical_damagepercent- Singleton<DataManager>.Instance.CaculateCriticalDamageResistancePercent());   //치명타 데미지 계산

		if(damage <= shield){  //실드가 피해량보다 높을 경우
			shield -= damage;
		} else {
			float damageShield = damage - shield;
			shield = 0;
			health -= damageShield;
			
			if(health <= 0) {
				isDeath = true;
				health = 0;
				// Die goes to all clients so each one can show the kill message, and the killer
				// can count the kill.
				gameObject.GetPhotonView().RPC("Die", PhotonTargets.All, head, sender, objName);
			}
		}

		// The hit arrow points at the Transform stored in the sender player's TagObject.
		Singleton<GameManager>.Instance.OnInteractionHitArrow((Transform)PhotonNetwork.player.Get(sender).TagObject);
		Singleton<GameManager>.Instance.OnInteractionHitScreen();
		Singleton<GameManager>.Instance.UpdateHealthInfo();

		GameManager.PlayDataRecord playDataRecord = Singleton<GameManager>.Instance.playDataRecord;
		playDataRecord.damageReceived += damage;
	}

	[PunRPC]
	void Die(bool head, int sender, string objName){
		// An instantiationId of 0 means the object was not created through
		// PhotonNetwork.Instantiate, so it is just destroyed locally.
		if(GetComponent<PhotonView>().instantiationId == 0){
			Destroy(gameObject);
		} else {
			if(photonView.isMine){     //사망하는 본인이라면
				Singleton<GameManager>.Instance.controller.currentWeapon.UnHold();      // 무기 넣기
				Singleton<GameManager>.Instance.CameraActionPlayerDeath();              // 카메라 연출
			
				if(PhotonNetwork.offlineMode){  //연습모드일때
					gameObject.SetActive(false);   //오브젝트 비활성화
					Singleton<GameManager>.Instance.missionSuccess = false;  //미션실패
					Singleton<GameManager>.Instance.state = State.Over;		//미션종료
				} else {	//멀티플레이어 모드일때
					// The object is deactivated, destroyed across the network, then respawned, and
					// the death is counted.
					gameObject.SetActive(false);
					PhotonNetwork.Destroy(gameObject);   //오브젝트 파괴
					Singleton<GameManager>.Instance.RespawnPlayer();                       // 죽고 다시 살아나기
				
					Singleton<GameManager>.Instance.SetCustomPropertiesKDA("death");
					Singleton<GameManager>.Instance.playDataRecord.multiPlayDeath++;
				}
			} else {    //내가 다른사람 죽일시
				// On other clients, only the player whose ID matches sender records the kill or
				// headshot.
				if(PhotonNetwork.player.ID == sender) {  //죽인사람이 내가 맞다면
					if(head) {
						Singleton<GameManager>.Instance.ShowEffectFX("HeadShot");
						Singleton<GameManager>.Instance.playDataRecord.multiPlayHeadShot++;
					} else {
						Singleton<GameManager>.Instance.ShowEffectFX("Kill");
					}

					Singleton<GameManager>.Instance.SetCustomPropertiesKDA("kill");
					Singleton<GameManager>.Instance.playDataRecord.multiPlayKill++;
				}
			}

			// Offline play stops here and skips the kill feed and the death effect.
			if(PhotonNetwork.offlineMode) return;   //연습모드일때 밑으로 실행X

			Singleton<GameManager>.Instance.panelMultiPlaySystem.systemMessage.SysMessageKill(PhotonNetwork.player.Get(sender), photonView.owner, objName);

			// Every client that runs this spawns the death prefab at the dead player's pose.
			Instantiate(playerDeath, gameObject.transform.position, gameObject.transform.rotation);
		}
	}
}
