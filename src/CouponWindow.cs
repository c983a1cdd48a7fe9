/*
 * Redeems a typed coupon code for an in-game reward. GetMessage copies the input label text into
 * strCouponNum. AcceptCoupon then validates that text and maps its first and last four characters
 * to a reward key through GetRewardString. It grants the item or currency, saves, and records the
 * code in PlayerPrefs so it cannot be redeemed twice, reporting each outcome through a toast.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponWindow : MonoBehaviour
{
    public GameObject inputField;
    UIInput uiInput = null;
    string strCouponNum = null;

    static Dictionary<string, int> sq = null;
    static Dictionary<string, int> sr = null;
    void OnEnable()
    {


    }
    void OnDisable()
    {

    }
    /// <summary>
    /// Each failure path returns before any data changes, so a rejected code is never stored as
    /// used.
    /// </summary>
    public void AcceptCoupon()//input coupon number
    {

        MainManager MM = FindObjectOfType<MainManager>();
        // This check runs on the raw text, dashes included, so it only screens out clearly short
        // input; the exact 12-character rule comes after the dashes are stripped.
        if (strCouponNum == null || strCouponNum.Length < 12) { CouponFailed("\n(잘못된 번호입니다.)"); return; }
        string strDash = strCouponNum.Replace("-", string.Empty);
        // Trim removes only outer whitespace; "ABCD-EFGH-IJKL" becomes "ABCDEFGHIJKL", length 12.
        string strInputCouponNumber = strDash.Trim();

        if (strInputCouponNumber.Length != 12) { CouponFailed("\n(잘못된 번호입니다.)"); return; }

        // Only characters 0-3 and 8-11 form the lookup key; for the example above the key is
        // "ABCDIJKL" and the middle block "EFGH" is not checked.
        string strHead = strInputCouponNumber.Substring(0, 4);
        string strTail = strInputCouponNumber.Substring(8, 4);

        // GetInt returns 0 for a key never set, so unseen codes pass; the flag uses the same eight
        // characters, so inputs sharing head and tail count as one coupon.
        if (PlayerPrefs.GetInt("UsedCoupon_" + strHead + strTail) == 1) { CouponFailed("\n(이미 사용된 번호입니다.)"); return; }

        string strReward = GetRewardString(strHead + strTail);
        // An unknown key comes back from GetRewardString as an empty string and is rejected here.
        if (strReward.Length <= 0) { CouponFailed("\n(잘못된 번호입니다.)"); return; }





        switch (strReward)
        {
            case "bomb100":

                if (!Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave)
                    Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave = true;
                int nCount = Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount;
                nCount += 100;
                // amount is a byte, so the sum is capped at 255 before the cast; with 200 held,
                // 200 + 100 = 300 becomes 255 instead of wrapping to 44.
                if (nCount > 255) nCount = 255;
                Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = (byte)nCount;


                CouponRewarded("수류탄 x 100");
                break;
            case "bomb50":

                if (!Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave)
                    Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].isHave = true;
                int nCount50 = Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount;
                nCount50 += 50;
                if (nCount50 > 255) nCount50 = 255;
                Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount = (byte)nCount50;

                CouponRewarded("수류탄 x 50");
                break;
            case "potion50":

                if (!Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave)
                    Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave = true;
                int nCount50P = Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount;
                nCount50P += 50;
                if (nCount50P > 255) nCount50P = 255;
                Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount = (byte)nCount50P;

                CouponRewarded("포션 x 50");
                break;
            case "enchant2":

                Singleton<DataManager>.Instance.gameDataACT.upgradeScroll += 2;
                // Currency rewards change gameDataACT directly and then ask MainManager to refresh
                // the matching wallet display; the inventory rewards above do not.
                MM.UpdateUserWallet(MainManager.WalletType.UpScroll);

                CouponRewarded("일반강화권 x 2");
                break;
            case "highenchant2":

                Singleton<DataManager>.Instance.gameDataACT.blessedUpgradeScroll += 2;
                MM.UpdateUserWallet(MainManager.WalletType.BUpScroll);


                CouponRewarded("특수강화권 x 2");
                break;

            case "dia200":

                Singleton<DataManager>.Instance.gameDataACT.cash += 200;
                MM.UpdateUserWallet(MainManager.WalletType.Gem);


                CouponRewarded("다이아 x 200");
                break;
            case "gold10000":

                Singleton<DataManager>.Instance.gameDataACT.gold += 10000;
                MM.UpdateUserWallet(MainManager.WalletType.Gold);


                CouponRewarded("골드 x 10000");
                break;
            case "potion100":
                if (!Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave)
                    Singleton<DataManager>.Instance.gameData.userInventory.medical[0].isHave = true;
                int nCount100 = Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount;
                nCount100 += 100;
                if (nCount100 > 255) nCount100 = 255;
                Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount = (byte)nCount100;

                CouponRewarded("포션 x 100");
                break;
            case "dia100":

                Singleton<DataManager>.Instance.gameDataACT.cash += 100;
                MM.UpdateUserWallet(MainManager.WalletType.Gem);


                CouponRewarded("다이아 x 100");
                break;





        }
        Singleton<DataManager>.Instance.SaveData();

        // The code is flagged only on this success path, after the reward is applied and saved.
        PlayerPrefs.SetInt("UsedCoupon_" + strHead + strTail, 1);

        gameObject.SetActive(false);
    }
    /// <summary>
    /// Maps an eight-character head-plus-tail key to a reward key handled by the switch in
    /// AcceptCoupon; two different keys give "bomb100", and anything unlisted gives an empty
    /// string.
    /// </summary>
    string GetRewardString(string strHeadAndTail)
    {
        switch (strHeadAndTail)
        {
            case "PXDIAM02":
                return "bomb100";

            case "PXEL10AM":
                return "bomb50";

            case "PXLD2ARM":
                return "potion50";

            case "ARBRMS02":
                return "dia100";

            case "AMDIRS52":
                return "potion100";

            case "PIAM2EAM":
                return "enchant2";

            case "PXTEAM01":
                return "highenchant2";

            case "PIAMTF01":
                return "dia200";

            case "PXDIRM02":
                return "bomb100";

            case "PX9YAM02":
                return "gold10000";

            default:
                return string.Empty;
        }

    }
    void CouponFailed(string strFaild)
    {
        DAILY_CDN.Instance.makeToast("쿠폰 보상에 실패하였습니다." + strFaild);
    }
    void CouponRewarded(string strReward)
    {
        DAILY_CDN.Instance.makeToast("쿠폰 보상으로 " + strReward + "를\n 지급하였습니다.");
    }
    /// <summary>
    /// Must run before AcceptCoupon; until it does, strCouponNum stays null and the attempt is
    /// rejected.
    /// </summary>
    public void GetMessage()
    {
        uiInput = inputField.GetComponent<UIInput>();
        strCouponNum = uiInput.label.text;
    }
}
