/*
 * Starter pack popup with a confirmation alert. Its close button needs bIsBuyStargerPack to close
 * directly; otherwise it opens the alert, and Close shuts both.
 */
using UnityEngine;

public class StarterPack : MonoBehaviour {

    public bool bIsBuyStargerPack;
    public GameObject alertPopup;

    public void OpenAlertPopup()
    {
        alertPopup.SetActive(true);
    }

    public void CloseAlertPopup()
    {
        alertPopup.SetActive(false);
    }

    /// <summary>
    /// On a direct close, the profile's starter pack button stays visible only while the
    /// IsBuyStarterPack key has never been saved.
    /// </summary>
    public void OnClickCloseButton()
    {
        MainManager mainManger = FindObjectOfType<MainManager>();
        UserProfileManager profileManager = mainManger.gameObject.GetComponentInChildren<UserProfileManager>();
        
        if (bIsBuyStargerPack)
        {
            alertPopup.SetActive(false);
            gameObject.SetActive(false);

            if(PlayerPrefs.HasKey("IsBuyStarterPack") == false)
            {
                profileManager.StarterPackButton.SetActive(true);
            }
            else
            {
                profileManager.StarterPackButton.SetActive(false);
            }
            
        }
        else
        {
            OpenAlertPopup();
        }
    }

    public void Close()
    {
        alertPopup.SetActive(false);
        gameObject.SetActive(false);
    }
}
