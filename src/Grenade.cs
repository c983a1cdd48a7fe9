/*
 * Consumable that throws an explosive object. Use starts two coroutines that run side by side. The
 * first spends a bomb and spawns the thrown object after a delay. The second hands control back
 * once the Use clip ends. Stock is decremented only on the owning client, while every client
 * spawns its own copy of the thrown object.
 */
using System.Collections;
using UnityEngine;

public class Grenade : Consume {

    public Transform throwPos;
    /// <summary>
    /// Seconds waited after the throw sound before stock is spent and the object is spawned.
    /// </summary>
    public float delayOffset;

    public override void Hold()
    {
        base.Hold();
    }

    public override void UnHold()
    {
        base.UnHold();
   	}

    public override void Use()
    {
        base.Use();
        
        StartCoroutine("UseCoroutine");
        StartCoroutine("AfterSetHandType");
    }

    IEnumerator UseCoroutine()
    {
        audio.PlayOneShot(useSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        yield return new WaitForSeconds(delayOffset);

        if (gameObject.GetPhotonView().isMine)
        {
            // A temporary bomb count is spent before the saved inventory stack in slot 0.
            if (Singleton<GameManager>.Instance.temp_bomb > 0)
            {
                Singleton<GameManager>.Instance.temp_bomb--;
            }
            else
            {
                Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount--;
            }

            Singleton<GameManager>.Instance.panelUserControl.swapConsume[0].limitCount--;

            Singleton<GameManager>.Instance.UpdateConsumeInfo();
            Singleton<GameManager>.Instance.UpdateLimitConsumeInfo();
        }
 
        GameObject go =  Instantiate(obj, throwPos.position, Quaternion.identity) as GameObject;

        go.GetComponent<ObjectExplode>().TurnOn(gameObject.GetPhotonView().owner, amount);
        // The spawn has identity rotation, so its local axes match world axes and this force
        // pushes along throwPos.forward with strength 600.
        go.GetComponent<Rigidbody>().AddRelativeForce(throwPos.forward * 600);
    }

    IEnumerator AfterSetHandType()
    {
        yield return new WaitForSeconds(anim.GetClip("Use").length);

        if (gameObject.GetPhotonView().isMine)
        {
            Singleton<GameManager>.Instance.controller.FPSTouch.WindowBombBtnRelease = false;
            Singleton<GameManager>.Instance.controller.SetHandType(this);
        }
        else
        {
            // Copies on other clients only hide themselves once the clip has finished.
            gameObject.SetActive(false);
        }
    }
}
