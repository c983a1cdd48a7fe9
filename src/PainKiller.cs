/*
 * Consumable that heals the player. Use runs a delayed coroutine that, on the owning client,
 * spends one medical item and heals by amount. A second coroutine waits for the Use clip to end
 * before handing control back. The use sound plays after the delay on every client.
 */
using System.Collections;
using UnityEngine;

public class PainKiller : Consume {
    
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
        yield return new WaitForSeconds(delayOffset);

        if (gameObject.GetPhotonView().isMine)
        {
            // Temporary medical items are used up before the saved inventory stack in slot 0.
            if (Singleton<GameManager>.Instance.temp_medical > 0)
            {
                Singleton<GameManager>.Instance.temp_medical--;
            }
            else
            {
                Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount--;
            }

            // Slot 1 of swapConsume holds the medical limit, while the grenade uses slot 0.
            Singleton<GameManager>.Instance.panelUserControl.swapConsume[1].limitCount--;
            
            Singleton<GameManager>.Instance.UpdateConsumeInfo();
            Singleton<GameManager>.Instance.UpdateLimitConsumeInfo();

            OnHealth playerHealth = Singleton<GameManager>.Instance.player.GetComponent<OnHealth>();
            playerHealth.Healing(amount);
            Singleton<GameManager>.Instance.UpdateHealthInfo();
        }

        audio.PlayOneShot(useSound, Singleton<DataManager>.Instance.gameOption.volumeSFX);
    }

    IEnumerator AfterSetHandType()
    {
        yield return new WaitForSeconds(anim.GetClip("Use").length);

        if (gameObject.GetPhotonView().isMine)
        {
            Singleton<GameManager>.Instance.controller.FPSTouch.WindowMedicalBtnRelease = false;
            Singleton<GameManager>.Instance.controller.SetHandType(this);
        }
        else
        {
            // Copies on other clients only hide themselves when the clip ends.
            gameObject.SetActive(false);
        }
    }
}
