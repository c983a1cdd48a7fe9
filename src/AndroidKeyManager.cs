/*
 * Handles the Android back key. Buttons join the shared list in the order they are enabled, and
 * Escape sends OnClick to the newest one. With no buttons registered, the GameMain scene shows a
 * localized Yes/No exit alert instead. Escape is ignored while DataManager's startMode is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidKeyManager : Singleton<AndroidKeyManager>
{
    public List<UIButton> buttons = new List<UIButton>();

    protected override void OnDestroy()
    {
        // Deactivating a button can run its OnDisable, which removes it from this list, so walking
        // from the end keeps the remaining indices valid.
        for (int i = buttons.Count - 1; i >= 0; --i )
        {
            buttons[i].gameObject.SetActive(false);
        }

        base.OnDestroy();
    }

    void OnEnable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
    }

    // The exit prompt's "Yes" quits; "No" only closes it.
    void OnAlertButtonClicked(string button)
    {
        if (button == "Yes")
            Application.Quit();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(Singleton<DataManager>.Instance.startMode)
            {
                return;
            }

            // 등록된 버튼이 없을 경우
            if (buttons.Count == 0)
            {
                if (Application.loadedLevelName == "GameMain")
                {
                    string[] str = new string[2];
                    str[0] = "Yes";
                    str[1] = "No";
					EtceteraAndroid.showAlert(Localization.Get("mainexit"), string.Empty, str[0], str[1]);
                }
            }
            else
            {
                var last = buttons.Count - 1;
                buttons[last].SendMessage("OnClick");
            }
        }
    }


}
