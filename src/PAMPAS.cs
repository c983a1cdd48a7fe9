/*
 * Gun with a switchable fire mode. Ultimate toggles between full auto and a three-round burst, and
 * it rewrites the fire-rate and inaccuracy values to match. Shoot starts a coroutine that fires
 * one or three raycast rounds. Each round spends a bullet and sends damage by RPC to the owner of
 * a hit enemy body or head. It also broadcasts a hit effect to all clients.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PAMPAS : Gun
{
    public enum WeaponMode
    {
        Auto, Burst
    };
    /// <summary>
    /// Starts at Auto unless the inspector sets otherwise; the Auto values below are applied only
    /// when switching back from Burst.
    /// </summary>
    public WeaponMode weaponMode;

    public override void Hold()
    {
        base.Hold();
        if (!photonView.isMine)
        {
            return;
        }

        // Only the owning player's control panel is switched to show the burst-mode button.
        Singleton<GameManager>.Instance.UpdateUserControl(FireType.Normal, UltimateType.BurstMode);
    }

    public override void Ultimate()
    {
        // Burst trades rate for precision: 0.55 s between triggers instead of 0.08 s in Auto, and
        // no base hip spread.
        if (weaponMode == WeaponMode.Auto)
        {
            weaponMode = WeaponMode.Burst;
            fireRate = 0.55f;
            baseInaccuracyHIP = 0f;
            inaccuracyIncreaseOverTime = 1.425f;
            inaccuracyDecreaseOverTime = 0.05f;
            // The button sprite shows its enabled look while Burst is active and the disabled look
            // in Auto.
            Singleton<GameManager>.Instance.panelUserControl.btnBurstSprite.spriteName = "UI_Btn_PAMPAS";
        }
        else if (weaponMode == WeaponMode.Burst)
        {
            weaponMode = WeaponMode.Auto;
            fireRate = 0.08f;
            baseInaccuracyHIP = 1.2f;
            inaccuracyIncreaseOverTime = 0.475f;
            inaccuracyDecreaseOverTime = 0.1f;
            Singleton<GameManager>.Instance.panelUserControl.btnBurstSprite.spriteName = "UI_Btn_PAMPAS_Disable";
        }
    }

    public override void Shoot()
    {
        if (weaponMode == WeaponMode.Auto)
        {
            StartCoroutine("ShootWeapon", 1);
        }
        else if (weaponMode == WeaponMode.Burst)
        {
            StartCoroutine("ShootWeapon", 3);
        }
    }

    IEnumerator ShootWeapon(int cnt)
    {
        // If the magazine empties partway through a burst, the remaining passes skip without
        // waiting, so no more rounds fire than are loaded.
        for (int i = 0; i < cnt; i++)
        {

            if ((int)bulletInMagazine > 0)
            {
                // Spread in screen pixels around the centre. For example, maxInaccuracyHIP 5 with
                // scale.x 2 allows offsets up to ±10 on each axis, and each offset is then scaled
                // by triggerTime.
                float accuracy = maxInaccuracyHIP * controller.FPSControl.scale.x;

                
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(controller.FPSControl.HalfScreen.x + Random.Range(-accuracy, accuracy) * controller.triggerTime, controller.FPSControl.HalfScreen.y + Random.Range(-accuracy, accuracy) * controller.triggerTime, 1.0f));
                
                RaycastHit hit;
                // The raycast result is not read; a miss leaves hit at its default, so
                // hit.transform is null and the else branch below runs.
                Physics.Raycast(ray, out hit, distance, hitLayerMask);

                bulletInMagazine--;
                    
                Singleton<GameManager>.Instance.UpdateBulletInfo();
                Singleton<GameManager>.Instance.playDataRecord.useBullet++;

                // Each round rolls between 99% and 100% of weaponPower; for example, 40 gives 39.6
                // to 40.
                float damage = Random.Range(weaponPower * 0.99f, weaponPower);

                if (hit.transform != null)
                {
                    if (hit.collider.tag == "Body")
                    {
                   	    PunTeams.Team tm = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam();
                        PunTeams.Team myTm = PhotonNetwork.player.GetTeam();

                        // Damage goes only to players on another team, or to any player when the
                        // target has no team.
                        if (tm != myTm || tm == PunTeams.Team.none)
                        {
                            float cal_damage = Singleton<DataManager>.Instance.CalculateDamage(damage);
                            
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
                            float cal_damage = Singleton<DataManager>.Instance.CalculateDamage(damage);
                            float critical_damage = Singleton<DataManager>.Instance.CalculateCriticalDamagePercent();
                            
                            PhotonView pv = hit.transform.root.gameObject.GetPhotonView();
                            pv.RPC("TakeDamage", pv.owner, cal_damage, true, critical_damage, PhotonNetwork.player.ID, objName);

                            // The local record includes the critical multiplier, while the RPC
                            // sends the base damage and the multiplier separately.
                            Singleton<GameManager>.Instance.playDataRecord.damageGiven += cal_damage * critical_damage;
                        }
                    }

                    photonView.RPC("EffectFX", PhotonTargets.All, hit.collider.tag, hit.point, hit.normal);
                }
                else
                {
                    photonView.RPC("EffectFX", PhotonTargets.All, string.Empty, Vector3.zero, Vector3.zero);
                }

                // Spaces burst rounds 0.05 s apart, and the wait only follows a round that was
                // actually fired.
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
