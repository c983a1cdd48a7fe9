/*
 * Shotgun-style weapon built directly on Weapon. One Shoot spends a single bullet but casts count
 * rays, each with its own spread, and splits the rolled damage evenly between them. The owner
 * calls Shoot locally, and it fans out through RPCs. ShootFX plays the shot, recoil and muzzle
 * flash on every client, and EffectFX spawns a hit effect per pellet everywhere. Awake must run
 * before Hold or Shoot, because both use the cached photonView.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SG2 : Weapon
{
    /// <summary>
    /// Cached in Awake and used for ownership checks and RPCs.
    /// </summary>
    PhotonView photonView;
    public GameObject sparkleBlood;
    public GameObject sparkleBullet;
    public GameObject sparkleShield;

    /// <summary>
    /// Pellets per shot, and also the divisor of the rolled damage.
    /// </summary>
    public int count = 8;

    private float muzzleRotate;

    void Awake()
    {
        photonView = gameObject.GetPhotonView();
        // Putting Shoot on layer 1 lets it play over layer-0 clips such as Hold instead of
        // replacing them.
        anim["Shoot"].layer = 1;
        muzzle.enabled = false;

        Initialize();
    }

    void Initialize()
    {
        // The magazine starts full.
        bulletInMagazine = bulletPerClip;
    }

    public override void Hold()
    {
        base.Hold();
        if (!photonView.isMine)
        {
            return;
        }
        Singleton<GameManager>.Instance.UpdateUserControl(FireType.Normal, UltimateType.None);
    }

    public override void UnHold()
    {
        StopCoroutine("Muzzle");
        base.UnHold();
    }

    public override void Shoot()
    {
        // Broadcast to every client, including this one, so all of them play the shot feedback.
        photonView.RPC("ShootFX", PhotonTargets.All);

        float accuracy = maxInaccuracyHIP * controller.FPSControl.scale.x;
      
        bulletInMagazine--;
        Singleton<GameManager>.Instance.UpdateBulletInfo();
        Singleton<GameManager>.Instance.playDataRecord.useBullet++;

        RaycastHit hit;

        float damage = Random.Range(weaponPower * 0.99f, weaponPower);
        // For example, a roll of 80 with 8 pellets gives 10 per pellet before CalculateDamage.
        float eachDamage = damage / count;
        
        for (int i = 0; i < count; i++)
        {
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(controller.FPSControl.HalfScreen.x + Random.Range(-accuracy, accuracy) * controller.triggerTime, controller.FPSControl.HalfScreen.y + Random.Range(-accuracy, accuracy) * controller.triggerTime, 1.0f));

            // Each pellet draws its own random offset, so pellets scatter within ±accuracy on each
            // axis around the centre.
            bool isHit = Physics.Raycast(ray, out hit, distance, hitLayerMask);

            // Missed pellets send no effect RPC at all.
            if (isHit)
            {    
                if (hit.transform != null)
                {    
                    if (hit.collider.tag == "Body")
                    {
                   	    PunTeams.Team tm = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam();
                        PunTeams.Team myTm = PhotonNetwork.player.GetTeam();

                        // Only players on other teams take damage, or any player when the target
                        // has no team.
                        if (tm != myTm || tm == PunTeams.Team.none)
                        {
                            float cal_damage = Singleton<DataManager>.Instance.CalculateDamage(eachDamage);

                            PhotonView pv = hit.transform.root.gameObject.GetPhotonView();
                            pv.RPC("TakeDamage", pv.owner, cal_damage, false, 0f, PhotonNetwork.player.ID, objName);

                            Singleton<GameManager>.Instance.playDataRecord.damageGiven += cal_damage;
                        }
                    }
                    else if (hit.collider.tag == "Head")
                    {
                   	    PunTeams.Team tm = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam();
                        PunTeams.Team myTm = PhotonNetwork.player.GetTeam();

                        if (tm != myTm || tm == PunTeams.Team.none)
                        {
                            float cal_damage = Singleton<DataManager>.Instance.CalculateDamage(eachDamage);
                            float critical_damage = Singleton<DataManager>.Instance.CalculateCriticalDamagePercent();

                            PhotonView pv = hit.transform.root.gameObject.GetPhotonView();
                            pv.RPC("TakeDamage", pv.owner, cal_damage, true, critical_damage, PhotonNetwork.player.ID, objName);

                            Singleton<GameManager>.Instance.playDataRecord.damageGiven += cal_damage * critical_damage;
                        }
                    }

                    photonView.RPC("EffectFX", PhotonTargets.All, hit.collider.tag, hit.point, hit.normal);
                }
                else
                {
                    photonView.RPC("EffectFX", PhotonTargets.All, string.Empty, Vector3.zero, Vector3.zero);
                }
            }
        }
    }

    [PunRPC]
    void ShootFX()
    {
        // Runs on every client, so each one plays the shoot clip and sound.
        base.Shoot();

        controller.KickBack();
        // Each shot turns the muzzle another 23 degrees about its forward axis, so consecutive
        // flashes differ.
        muzzleRotate += 23.0f;
        muzzle.gameObject.transform.localRotation = Quaternion.AngleAxis(muzzleRotate, Vector3.forward);

        // Coroutines cannot start on an inactive object, so the flash is skipped while the weapon
        // is hidden.
        if (gameObject.activeSelf && muzzle)
        {
            StartCoroutine("Muzzle");
        }
    }

    [PunRPC]
    void EffectFX(string tag, Vector3 hitPoint, Vector3 hitNormal)
    {
        // Turns the effect's forward axis to face along the surface normal.
        Quaternion rot = Quaternion.FromToRotation(Vector3.forward, hitNormal);

        // Any other tag, including the empty one sent for misses, spawns nothing.
        if (tag == "Body" || tag == "Head")
        {
            if(Singleton<DataManager>.Instance.gameOption.showBlood)
            {
                GameObject go = RSC.Instance(sparkleBlood.name);
                go.transform.position = hitPoint;
                go.transform.rotation = rot;
            }
        }
        else if (tag == "Untagged")
        {
            GameObject go = RSC.Instance(sparkleBullet.name);
            go.transform.position = hitPoint;
            go.transform.rotation = rot;
        }
        else if (tag == "Shield")
        {
            GameObject go = RSC.Instance(sparkleShield.name);
            go.transform.position = hitPoint;
            go.transform.rotation = rot;
        }
    }

    IEnumerator Muzzle()
    {
        muzzle.enabled = true;
        // The flash stays visible for about one frame.
        yield return new WaitForSeconds(0.01f);
        muzzle.enabled = false;
    }

    public override void Reload()
    {
        base.Reload();
    }
}
