/*
 * Base for hand-held weapons. It keeps stats, ammo counts, and spread and recoil settings. It also
 * offers virtual Hold, UnHold, Attack, Shoot, Reload and Ultimate hooks that play the matching
 * animation clip and sound. Subclasses extend these hooks, and SetController must be called before
 * any code that reads controller.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animation))]
public class Weapon : MonoBehaviour
{
    public string objName;
    public float weaponPower;
    public float fireRate;
    public float distance;

    public ObscuredInt bulletPerClip;
    public ObscuredInt bulletPerWeapon;
    public ObscuredInt bulletLeft;
    /// <summary>
    /// Runtime-only count that the inspector does not save; subclasses fill it and spend it.
    /// </summary>
    [System.NonSerialized]public ObscuredInt bulletInMagazine;

    [System.NonSerialized]
    public float nextFireTime;
    public LayerMask hitLayerMask;

    public Animation anim;
    public int anim_AttackCount;
    protected int current_anim;

    public Renderer muzzle;

    public AudioClip shootSound;
    public AudioClip reloadSound;
    public AudioClip holdSound;

    public AudioSource audio;

    /// <summary>
    /// Assigned only through SetController.
    /// </summary>
    protected FPSController controller;

    public bool showCrosshair = true;

    public bool canAutoFire = true;
    [System.NonSerialized]
    public bool canFire = true;

    // recoil effects
    public float KickUpside = 0.5f;
    public float KickSideways = 0.5f;

    // accuracy settings
    public float baseInaccuracyHIP = 1.0f;
    public float maxInaccuracyHIP = 5.0f;
    public float inaccuracyIncreaseOverTime = 0.6f;
    public float inaccuracyDecreaseOverTime = 0.2f;

    public void SetController(FPSController controller)
    {
        this.controller = controller;
    }

    public virtual void Hold()
    {
        gameObject.SetActive (true);
        anim.Play("Hold");
        
        // The hold sound is optional, and this and the other sounds are skipped while the audio
        // source is inactive or disabled.
        if (holdSound != null && audio.isActiveAndEnabled)
        {
            audio.PlayOneShot(holdSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        }
    }

    public virtual void UnHold()
    {
        gameObject.SetActive (false);
    }

    public virtual void Attack()
    {
        // With two attack clips the calls alternate: current_anim 0 plays Attack and moves to 1,
        // then Attack 1 plays and the value wraps back to 0.
        if(anim_AttackCount==2)
        {
            if (current_anim == 0)
            {
                anim.Play("Attack");
            }
            else
            {
                anim.Play("Attack " + current_anim);
            }
            current_anim = (current_anim + 1) % anim_AttackCount;
        }
        else
        {
            // Any other count always plays the single Attack clip.
            anim.Play("Attack");
        }

        if (audio.isActiveAndEnabled)
        {
            audio.PlayOneShot(shootSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        }

    }
    public virtual void Shoot()
    {
        anim.Play ("Shoot");

        if (audio.isActiveAndEnabled)
        {
            audio.PlayOneShot(shootSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        }
    }

    public virtual void Reload()
    {
        // Stopping first cuts any clip in progress, so Reload plays from its start on its own.
        anim.Stop();
        anim.Play("Reload");

        if (audio.isActiveAndEnabled)
        {
            audio.PlayOneShot(reloadSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        }

    }

    public virtual void Ultimate()
    {
        // The default only logs and has no gameplay effect; weapons with a special action override
        // it.
        Debug.Log("Ultimate");
    }
}
