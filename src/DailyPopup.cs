/*
 * Runs a monthly daily-login reward board. On enable it reads the saved claim count and last claim
 * day for the month key strDailyTime, then labels and shows the day buttons. When NowTime falls in
 * that month, it also stamps the claimed days and picks the next claimable one. Close does double
 * duty: while a reward is pending it grants the item, plays the stamp, saves progress and clears
 * the pending button, and only a later Close with nothing pending hides the popup. Progress lives
 * in PlayerPrefs keys suffixed with strDailyTime, so each month counts separately.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyPopup : MonoBehaviour {
    public DailyPopup_Button[] buttons;
    /// <summary>
    /// Month key in year-then-month digits; it suffixes both PlayerPrefs keys and must equal
    /// NowTime formatted the same way for rewards to be checked.
    /// </summary>
    public string strDailyTime;
    /// <summary>
    /// OnEnable and Close use this value instead of the system clock, so it must be assigned before
    /// the popup is enabled.
    /// </summary>
    public DateTime NowTime;
    int nLastDailyCount;
    string strLastRewardTime;
    float fLastDailyDayTime;
    public UILabel dailyDiscriptionText;
    public DailyPopup_Button rewardButton;

    static Dictionary<string, int> tu;

    void OnEnable()
    {
        nLastDailyCount = PlayerPrefs.GetInt("DailyCount_" + strDailyTime, 0);
        // A count of 14 or more wraps to zero, so after fourteen claims the next reward starts
        // again at the first button.
        if (nLastDailyCount >= 14)
        {
            nLastDailyCount = 0;
        }
        strLastRewardTime = PlayerPrefs.GetString("LastDailyTime_" + strDailyTime, "2017-01-01");
        // Fractional days since the last claim, e.g. 1.5 after a day and a half; the stored claim
        // time is a date only, so it counts from that midnight.
        fLastDailyDayTime = (float)(NowTime - DateTime.Parse(strLastRewardTime)).TotalDays;
        dailyDiscriptionText.text = DAILY_CDN.Instance.getElement("2").strDescription;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].day = (i + 1).ToString();
            buttons[i].gameObject.SetActive(true);
        }
        if (NowTime.ToString("yyyyMM").Equals(strDailyTime))
        {
            CheckDailyReward();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.SetActive(false);
        }
    }

    void CheckDailyReward()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Example: count 3 and 1.5 days stamps buttons 0 to 2, makes buttons[3] (day 4) the
            // reward and clears the rest; under one day, buttons[3] is just cleared.
            if (nLastDailyCount + 1 == i + 1 && fLastDailyDayTime >= 1.0f)
            {
                // Progress is written in Close, with the items, so a day left unclaimed stays
                // claimable.
                rewardButton = buttons[i];
            }
            else if (nLastDailyCount >= i + 1)
            {
                buttons[i].check_ani.gameObject.SetActive(true);
            }
            else
            {
                buttons[i].check_ani.gameObject.SetActive(false);
            }
        }
    }

    public void Close()
    {
        if (rewardButton)
        {
            MainManager mainManager = FindObjectOfType<MainManager>();
            rewardButton.check_ani.gameObject.SetActive(true);
            rewardButton.check_ani["Stamp_Anim"].time = 0;
            rewardButton.check_ani.Play("Stamp_Anim");

            switch (rewardButton.strType)
            {
                case "1":
                    Singleton<DataManager>.Instance.gameDataACT.gold += rewardButton.nQuantity;
                    mainManager.UpdateUserWallet(MainManager.WalletType.Gold);
                    break;
                case "2":
                    if (Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave == false)
                    {
                        Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave = true;
                    }
                    int nBomb = Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount;
                    nBomb = nBomb + rewardButton.nQuantity;
                    // amount is stored as a byte, so the sum is capped at 255 before the cast to
                    // keep it from wrapping.
                    if (nBomb > 255)
                    {
                        nBomb = 255;
                    }
                    Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = (byte)nBomb;
                    break;
                case "3":
                    if (Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave == false)
                    {
                        Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave = true;
                    }
                    int nMedical = Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount;
                    nMedical = nMedical + rewardButton.nQuantity;
                    if (nMedical > 255)
                    {
                        nMedical = 255;
                    }
                    Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount = (byte)nMedical;
                    break;
                case "4":
                    Singleton<DataManager>.Instance.gameDataACT.upgradeScroll += rewardButton.nQuantity;
                    mainManager.UpdateUserWallet(MainManager.WalletType.UpScroll);
                    break;
                case "5":
                    Singleton<DataManager>.Instance.gameDataACT.blessedUpgradeScroll += rewardButton.nQuantity;
                    mainManager.UpdateUserWallet(MainManager.WalletType.BUpScroll);
                    break;
                case "6":
                    Singleton<DataManager>.Instance.gameDataACT.cash += rewardButton.nQuantity;
                    mainManager.UpdateUserWallet(MainManager.WalletType.Gem);
                    break;
            }

            // Progress advances even when strType matches no case, and then nothing is granted.
            PlayerPrefs.SetInt("DailyCount_" + strDailyTime, nLastDailyCount + 1);
            PlayerPrefs.SetString("LastDailyTime_" + strDailyTime, NowTime.ToString("yyyy-MM-dd"));
            Singleton<DataManager>.Instance.SaveData();

            if (PlayerPrefs.GetString("Language", "English").Equals("Korean"))
            {
                DAILY_CDN.Instance.makeToast("일일보상이 지급되었습니다.");
            }
            else
            {
                DAILY_CDN.Instance.makeToast("Daily reward item was paid");
            }
            // Clearing the pending button makes the next Close hide the popup instead of granting
            // again.
            rewardButton = null;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
