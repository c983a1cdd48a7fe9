/*
 * Toggles the saved autoFire option when the button is released and updates its sprite and label
 * to match.
 */
using UnityEngine;

public class UIButtonLeftControl : MonoBehaviour 
{
    public UISprite buttonSprite;
    public UILabel label;
    public string spriteNameNormal;
    public string spriteNamePress;
     
    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            ChangeMode();
        }
    }


    void ChangeMode()
    {
        bool modeCheck = Singleton<DataManager>.Instance.gameOption.autoFire;
        
        // Turning auto fire on shows the normal sprite with ON, and turning it off shows the
        // pressed sprite with OFF.
        if (!modeCheck)
        {
            buttonSprite.spriteName = spriteNameNormal;
            label.text = "ON";
            Singleton<DataManager>.Instance.gameOption.autoFire = true;
        }
        else
        {
            buttonSprite.spriteName = spriteNamePress;
            label.text = "OFF";
            Singleton<DataManager>.Instance.gameOption.autoFire = false;
        }
    }
}
