/*
 * Steps the language shown in the target label to the next or previous known language, wrapping at
 * either end, and applies it through the OptionManager on the _MainManager object. If the label
 * matches no known language, the start index is 0, so right picks the second entry.
 */
using UnityEngine;

public class UIButtonLanguageValue : MonoBehaviour 
{
    public UILabel target;
    public bool right;

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            string cur = target.text;
            int count = Localization.knownLanguages.Length;
            int idx = 0;
            for (int i = 0; i < count; ++i )
            {
                if (cur == Localization.knownLanguages[i])
                {
                    idx = i;
                }
            }

            if (right)
            {
                idx += 1;
                if (idx >= count)
                    idx = 0;
            }
            else
            {
                idx -= 1;
                if (idx < 0)
                    idx = count - 1;
            }

            GameObject.Find("_MainManager").GetComponent<OptionManager>().SetOptionLanguage(Localization.knownLanguages[idx]);
        }
    }



}
