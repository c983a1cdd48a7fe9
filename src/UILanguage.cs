/*
 * A UILabel subtype whose OnValueChange handler does nothing.
 */
using UnityEngine;

public class UILanguage : UILabel {

    void OnValueChange()
    {
    }
}
