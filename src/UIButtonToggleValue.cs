/*
 * Flips the target toggle's value on each press and ignores release.
 */
using UnityEngine;

public class UIButtonToggleValue : MonoBehaviour 
{
    public UIToggle target;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            if (!target.value)
            {
                target.value = true;
            }
            else
            {
                target.value = false;
            }
        }
    }

}
