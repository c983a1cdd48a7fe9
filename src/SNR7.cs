/*
 * Sniper rifle that pairs single raycast shots with a scope zoom. Ultimate zooms in, which narrows
 * the camera, swaps sensitivity and enables firing. Each Shoot zooms back out and blocks zooming
 * until a delay after fireRate has passed. canZoom and aimMode carry this state between calls, and
 * UnHold and Reload reset them so zoom becomes available again after a swap or reload.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SNR7 : Gun
{
    public enum AimMode { Normal, Zoom};
    /// <summary>
    /// Zoom while scoped and Normal otherwise; it changes only through SniperMode.
    /// </summary>
    public AimMode aimMode;

    /// <summary>
    /// Fetched on the first zoom-in and reused afterwards.
    /// </summary>
    private Camera playCamera;
    /// <summary>
    /// False from a shot until the cooldown coroutine or a reload sets it back.
    /// </summary>
    public bool canZoom = true;

    public override void Hold()
    {
        base.Hold();
        if(!photonView.isMine)
        {
            return;
        }
        Singleton<GameManager>.Instance.UpdateUserControl(FireType.Sniper, UltimateType.None);
    }

    public override void UnHold()
    {
        StopCoroutine("Muzzle");

        // Only the owner changes the shared scope UI and camera.
        if (photonView.isMine)
        {
            if (aimMode == AimMode.Zoom)
            {
                SniperMode(false);
                canZoom = true;
            }
            else if(!canZoom)
            {
                canZoom = true;
            }
        }

        base.UnHold();
    }

    public override void Ultimate()
    {
        // With an empty magazine the scope is not raised, and the fire button flag is set instead.
        if(bulletInMagazine <= 0)
        {
            controller.FPSTouch.WindowFireBtnPressed = true;
            return;
        }

        if (canZoom)
        {
            SniperMode(true);
        }
    }

    private void SniperMode(bool zoom)
    {
        if(zoom)
        {
            aimMode = AimMode.Zoom;
            // onPopup is raised while scoped and cleared again on leaving the scope.
            Singleton<GameManager>.Instance.onPopup = true;

            if (!Singleton<GameManager>.Instance.panelUserCrossHair.panel.activeSelf)
            {
                Singleton<GameManager>.Instance.panelUserCrossHair.panel.SetActive(true);
            }
            if (!playCamera)
            {
                playCamera = controller.PlayerCam.GetComponent<Camera>();
            }
            
            Singleton<GameManager>.Instance.panelUserCrossHair.scope.SetActive(true);

            controller.Sensitivity = controller.SensitivitySniper;

            // Field of view drops from 70 to 10 degrees while scoped, a seven times narrower view
            // angle.
            playCamera.fieldOfView = 10;
            
            controller.kickGO2.gameObject.SetActive(false);

            // Firing is enabled only while scoped, and zooming out clears canFire again.
            canFire = true;
        }
        else
        {
            aimMode = AimMode.Normal;
            Singleton<GameManager>.Instance.onPopup = false;

            Singleton<GameManager>.Instance.panelUserCrossHair.scope.SetActive(false);
            
            controller.Sensitivity = controller.SensitivityNormal;

            playCamera.fieldOfView = 70.0f;

            controller.kickGO2.gameObject.SetActive(true);

            Singleton<GameManager>.Instance.controller.FPSTouch.WindowFireBtnPressed = false;

            canFire = false;
        }
    }

    IEnumerator SniperModeCoroutine()
    {
        // For example, a fireRate of 1.2 keeps the scope blocked for 1.3 s.
        yield return new WaitForSeconds(fireRate + 0.1f);
        
        // With no bullets left, canZoom stays false until Reload sets it.
        if (bulletInMagazine > 0)
        {
            canZoom = true;
        }
    }

    public override void Shoot()
    {
        // The same spread rule as the other weapons applies: maxInaccuracyHIP times scale.x, then
        // a random offset per axis scaled by triggerTime.
        float accuracy = maxInaccuracyHIP * controller.FPSControl.scale.x;

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(controller.FPSControl.HalfScreen.x + Random.Range(-accuracy, accuracy) * controller.triggerTime, controller.FPSControl.HalfScreen.y + Random.Range(-accuracy, accuracy) * controller.triggerTime, 1.0f));
        Physics.Raycast(ray, out hit, distance, hitLayerMask);

        bulletInMagazine--;
        Singleton<GameManager>.Instance.UpdateBulletInfo();
        Singleton<GameManager>.Instance.playDataRecord.useBullet++;

        float damage = Random.Range(weaponPower * 0.99f, weaponPower);

        if (hit.transform != null)
        {
            if (hit.collider.tag == "Body")
            {
                PunTeams.Team tm = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam();
                PunTeams.Team myTm = PhotonNetwork.player.GetTeam();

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
                    float critical_damage =  Singleton<DataManager>.Instance.CalculateCriticalDamagePercent();
                    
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

        // Every shot drops out of the scope and restores the normal view.
        SniperMode(false);

        canZoom = false;

        StartCoroutine("SniperModeCoroutine");
    }

    public override void Reload()
    {
        base.Reload();
        // This is needed because the cooldown coroutine leaves zoom blocked when the last bullet
        // was fired.
        canZoom = true;
    }
}
