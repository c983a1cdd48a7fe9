/*
 * Moves the target slider by 0.01 per press, up when right is set and down otherwise.
 */
using UnityEngine;

public class UIButtonSliderValue : MonoBehaviour 
{
    public UISlider target;
    public bool right;

    void OnPress( bool pressed)
    {
        if(pressed)
        {
            if ( right )
            {
                target.value += 0.01f;
            }
            else
            {
                target.value -= 0.01f;
            }
        }
    }
}
