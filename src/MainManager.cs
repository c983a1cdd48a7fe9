/*
 * Runs the main-menu scene. On Awake it finds the child manager components, registers cloud save,
 * cloud load and login callbacks with the Google Play singleton, fills the wallet labels, and
 * starts a coroutine that retries network time until it succeeds, refreshing the timed event-item
 * slots on each try. Game state lives in the DataManager singleton: gameData holds the inventory
 * and event items, and gameDataACT holds the currencies shown in the wallet labels. UI buttons
 * call ShowObject and HideObject, which branch on the GameObject's name to switch cameras and
 * prepare panels. Cloud save and load share one popup; each entry point logs in first when needed,
 * and the outcome arrives later through the callbacks registered in Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GDataDB2;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Initialize looks up ShopManager, InventoryManager, WorldManager, InAppManager and
/// UserProfileManager with GetComponentInChildren, so those components must sit on this object or
/// one of its children.
/// </summary>
public class MainManager : MonoBehaviour
{
    /// <summary>
    /// Chooses which in-app shop tab the alert's positive button opens in ShowPanelAlert.
    /// NotEnoughUpScroll and NotEnoughBlessedUpScroll both open the upgrade-scroll tab and also
    /// close the upgrade popup.
    /// </summary>
    public enum AlertType
    {
        NotEnoughGold,
        NotEnoughGem,
        NotEnoughUpScroll,
        NotEnoughBlessedUpScroll
    }

    /// <summary>
    /// Chooses which wallet labels UpdateUserWallet refreshes. Each check compares against one type
    /// or All, so the values are not combined as bit flags; All (4) refreshes all four labels.
    /// </summary>
    public enum WalletType
    {
        Gold,
        Gem,
        UpScroll,
        BUpScroll,
        All = 4
    }

    /// <summary>
    /// ChangeCameraView turns off the main, shop and player cameras and then turns on the one that
    /// matches this value.
    /// </summary>
    enum CameraMode
    {
        Main,
        WeaponShop,
        Player,
    }

    /// <summary>
    /// Title, message and button texts are UILocalize components, so ShowPanelAlert assigns
    /// localization keys to them rather than display text.
    /// </summary>
    [Serializable]
    public class PanelAlert
    {
        public GameObject obj;
        public UILocalize alertTitle;
        public UILocalize alertMessage;
        public UIButton positiveBtn;
        public UILocalize positiveText;
        public UIButton negativeBtn;
        public UILocalize negativeText;
    }
    [Serializable]
    public class PanelEvent
    {
        public GameObject obj;
        public GameObject eventType;
    }

    /// <summary>
    /// On and Off are parallel arrays with one pair per event-item slot. Index i matches
    /// eventItem[i] in the user inventory, and UpdateInvenEvent shows exactly one object of each
    /// pair.
    /// </summary>
    [Serializable]
    public class PanelEventItem
    {
        public GameObject[] On;
        public GameObject[] Off;

    }
    /// <summary>
    /// ShowPanelEventItemPurchase shows either the ok button alone (no network time) or buy, cancel
    /// and the gem price. The advertising button appears only when the selected item is not
    /// currently held.
    /// </summary>
    [Serializable]
    public class PanelEventItemPurchase
    {
        public GameObject obj;
        public UILabel desc;
        public UILabel need_gem;
        public UIButton buy;
        public UIButton cancel;
        public UIButton ok;
        public UIButton advertising;
        
    }

    public Transform player;

    public GameObject buttonGold;
    public GameObject buttonCash;
    public GameObject buttonUpScroll;
    public GameObject buttonBUpScroll;

    public UILabel labelNickname;

    public GameObject googleCloudPopup;
    public GameObject googleAuthPopup;
    public UISprite buttonShopNewItem;

    public GameObject reviewPopup;
   
    public PanelAlert panelAlert;

    public GameObject panelRankAlert;

    public GameObject popupNotice;

    // ==== Google Test ====
    public UILabel googletestLog;
    // ======================

    // ==== Reward =========

    public GameObject panelReward;
    /// <summary>
    /// Initialize hides this button when DAILY_CDN.Instance is null, because the daily reward data
    /// is then unavailable.
    /// </summary>
    public GameObject panelReward_Button;

    // ==== StarterPack =========
    public GameObject panelStarterPack;

    // ==== Loading ==========
    public GameObject panelLoading;

    // ==== EventItem ========
    public PanelEventItem panelEventItem;
    public PanelEventItemPurchase panelEventItemPurchase;

	//rec event------------------
	public GameObject gemEvent;

    //---------onestore------------

    public OneStoreIABManager onestoreIABManager;

    /// <summary>
    /// These manager references are set in code by Initialize, not in the inspector.
    /// </summary>
    [NonSerialized]
    public ShopManager shopManager;
    [NonSerialized]
    public InventoryManager inventoryManager;
    [NonSerialized]
    public WorldManager worldManager;
    [NonSerialized]
    public InAppManager inAppManager;

    [NonSerialized]
    public UserProfileManager userProfileManager;

    public UILabel googleCloud_StateMsg;

    private UIButton btnSuccess;
    private UIButton btnFail;
    private UISprite googleloading;
    
    /// <summary>
    /// ShowPanelEventItemPurchase sets this from the pressed button's name, and PurchaseEventItem
    /// reads it. The panel must therefore be opened before a purchase. Its integer value indexes
    /// eventItem, eventItem_price and both minute tables.
    /// </summary>
    public EventItemType m_eventItemtype_purchase;

    public AlertType aleryType;

    public GameObject mainCam;
    public GameObject playerCam;
    public GameObject shopCam;
    public GameObject upgradeCam;

    public UIButton buttonOnline;
    public GameObject cheaterNotice;

    static private Dictionary<string, int> tf = null;

    /// <summary>
    /// Runs once when the component loads, before any Start call in the scene.
    /// </summary>
    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Writes network time and local UTC time side by side into the debug label so the two clocks
    /// can be compared.
    /// </summary>
    public void TestWebTime()
    {
        googletestLog.text = string.Format("net: {0}\nlocal: {1}", DataManager.GetNetworkTime().ToString(), System.DateTime.UtcNow.ToString());
    }

    public bool True
    {
        get { return true; }
    }
    public bool False
    {
        get { return false; }
    }

    /// <summary>
    /// int.Parse throws FormatException on non-numeric text. The parsed value replaces exp rather
    /// than adding to it.
    /// </summary>
    public void TestAddExp(string str)
    {
        int nExp = int.Parse(str);
        Singleton<DataManager>.Instance.gameDataACT.exp = nExp;
    }

    public void TestTStoreProductInfo()
    {
      
    }

    /// <summary>
    /// Parses the score as a long, which throws on bad text. bPlayer chooses which of the two
    /// leaderboard ids receives the score.
    /// </summary>
    public void TestPostScore(string str ,bool bPlayer)
    {
        long nScore = long.Parse(str);
        if (bPlayer)
        {
            Singleton<GooglePlayManager>.Instance.ReportScore("YOUR_LEADERBOARD_ID_PLAYER", nScore);
        }
        else 
        {
            Singleton<GooglePlayManager>.Instance.ReportScore("YOUR_LEADERBOARD_ID_OTHER", nScore);
        }
    }
    /// <summary>
    /// The request is asynchronous; TestGetScoresResult receives the response and writes it into
    /// the debug label.
    /// </summary>
    public void TestGetScores(bool bPlayer)
    {
        if (bPlayer)
        {
            Singleton<GooglePlayManager>.Instance.LoadScores("YOUR_LEADERBOARD_ID_PLAYER", TestGetScoresResult);
        }
        else 
        {
            Singleton<GooglePlayManager>.Instance.LoadScores("YOUR_LEADERBOARD_ID_OTHER", TestGetScoresResult);
        }
    }

    /// <summary>
    /// Same parsing and leaderboard choice as TestPostScore, but the score is sent as an increment.
    /// </summary>
    public void TestIncrementScore(string str, bool bPlayer)
    {
        long nScore = long.Parse(str);
        if (bPlayer)
        {
            Singleton<GooglePlayManager>.Instance.IncrementScore("YOUR_LEADERBOARD_ID_PLAYER", nScore);
        }
        else
        {
            Singleton<GooglePlayManager>.Instance.IncrementScore("YOUR_LEADERBOARD_ID_OTHER", nScore);
        }
    }


    /// <summary>
    /// Builds a comma-separated dump of the validity, status, count, title, id and the player's own
    /// entry. It reads PlayerScore without a check, so the response must contain a player entry.
    /// </summary>
    private void TestGetScoresResult(GooglePlayGames.BasicApi.LeaderboardScoreData score)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.AppendFormat("{0}, ", score.Valid);
        builder.AppendFormat("{0}, ", score.Status.ToString());
        builder.AppendFormat("{0}, ", score.ApproximateCount);
        builder.AppendFormat("{0}, ", score.Title);
        builder.AppendFormat("{0}, ", score.Id);
        builder.AppendFormat("{0}, ", score.PlayerScore.rank);
        builder.AppendFormat("{0}, ", score.PlayerScore.leaderboardID);
        builder.AppendFormat("{0}, ", score.PlayerScore.userID);
        builder.AppendFormat("{0}, ", score.PlayerScore.value);
        builder.AppendFormat("{0}", score.PlayerScore.formattedValue);

        googletestLog.text = builder.ToString();
    }

    /// <summary>
    /// Resolves the child managers first, because later callbacks (cloud load, alerts, camera
    /// changes) use them. The rest of the setup is split by DataManager.startMode: the first-run
    /// branch opens the review popup, and the normal branch may show the notice and schedule the
    /// daily reward.
    /// </summary>
    private void Initialize()
    {
        shopManager = GetComponentInChildren<ShopManager>();
        inventoryManager = GetComponentInChildren<InventoryManager>();
        worldManager = GetComponentInChildren<WorldManager>();
        inAppManager = GetComponentInChildren<InAppManager>();
        userProfileManager = GetComponentInChildren<UserProfileManager>();
        // The callbacks are registered before Init and Login, so save, load and login results
        // already route to this instance's handlers.
        Singleton<GooglePlayManager>.Instance.RegistCallback(this.OnSaveCloudResult, this.OnLoadCloudResult, this.OnLoginResult);
        Singleton<GooglePlayManager>.Instance.Init();

        // OnLoginResult is empty, so the outcome of this startup login is not acted on here.
        Singleton<GooglePlayManager>.Instance.Login(this.OnLoginResult);

        // Fills all four wallet labels from gameDataACT when the scene starts.
        UpdateUserWallet(WalletType.All);

        // Because the coroutine is started by its name string, StopCoroutine("RefreshWebTime") can
        // stop it.
        StartCoroutine("RefreshWebTime");

        // The new-item badge is only switched on here, never off.
        if (Singleton<DBTableManager>.Instance.refNewItem.Count != 0)
        {
            buttonShopNewItem.enabled = true;
        }
        // First-run path: stamps today's local date under the daily key for this month. On a later
        // launch the same day, fDiffTime below is under 1, so the daily reward does not open
        // automatically.
        if (Singleton<DataManager>.Instance.startMode == true)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Start Tutorial2");
            reviewPopup.SetActive(true);
            // The description of daily element "1" is the month key. It is compared with "yyyyMM"
            // below and is part of the PlayerPrefs key, so each month keeps its own last-shown
            // date.
            string str = DAILY_CDN.Instance.getElement("1").strDescription;
            DateTime NowTime = DataManager.GetNetworkTime();
            DateTime tempLocalTime = NowTime.ToLocalTime();
            PlayerPrefs.SetString("LastDailyTime_" + str, tempLocalTime.ToString("yyyy-MM-dd"));
        }
        else
        {
            // showNotice is cleared when Popup_Notice is hidden, so the notice does not reopen on
            // a later Initialize while that flag stays false.
            popupNotice.SetActive(Singleton<DataManager>.Instance.showNotice);
            DateTime tempNowTime = DataManager.GetNetworkTime();
            if (DAILY_CDN.Instance != null)
            {
                DateTime NowTime = tempNowTime.ToLocalTime();

                string strThisMonth = NowTime.ToString("yyyyMM");
                string strDailyTime = DAILY_CDN.Instance.getElement("1").strDescription;
                // When no date was stored, the fallback default lies far in the past, so fDiffTime
                // is large and the first check in a month qualifies.
                string strCheckTime = PlayerPrefs.GetString("LastDailyTime_" + strDailyTime, "2017-01-01");
                // The stored date parses to midnight. If now is 09:00 on the following day, the
                // difference is 1.375 days and the reward shows; at 23:00 on the same day it is
                // about 0.96 and the reward does not show.
                float fDiffTime = (float)(NowTime - System.DateTime.Parse(strCheckTime)).TotalDays;
                // The daily table must belong to the current month, and at least a full day must
                // have passed since midnight of the last stamped date.
                if (strThisMonth.Equals(strDailyTime) && fDiffTime >= 1)
                {
                    ShowPanelReward_Delayed();
                }
            }
            else
            {
                panelReward_Button.SetActive(false);
            }
        }

        // Each entry into the main scene resets the shared cash multiplier to 1.
        SetMultipleCashx1();
    }

    /// <summary>
    /// Polls every 5 seconds until DataManager.RefreshWebTime returns true. UpdateInvenEvent runs
    /// on every attempt, including the successful one, so the slots follow whatever time GetWebTime
    /// returns at that moment. The final yield just waits one more frame before the coroutine ends.
    /// </summary>
    IEnumerator RefreshWebTime()
    {
        while (true)
        {
            if (Singleton<DataManager>.Instance.RefreshWebTime())
            {
                UpdateInvenEvent();
                break;
            }
            else
            {
                UpdateInvenEvent();
            }

            yield return new WaitForSeconds(5);
        }
        yield return null;
    }

    /// <summary>
    /// For each UI slot, compares the stored buyDate, which holds expiry ticks, with the current
    /// web time. An expired slot loses ownership, switches to its Off object and marks the data for
    /// saving. A live slot shows On and starts its LimitTime countdown. The loop runs to
    /// panelEventItem.On.Length and indexes eventItem with the same i, so eventItem needs at least
    /// that many entries.
    /// </summary>
    public void UpdateInvenEvent()
    {
        InvenEvent[] eventItem = Singleton<DataManager>.Instance.gameData.userInventory.eventItem;
        bool saveNeed = false;

        for (int i = 0; i < panelEventItem.On.Length; ++i)
        {
            if (eventItem[i].isHave == true)
            {
                // buyDate is an expiry time: PurchaseEventItem sets it to web time plus the item's
                // minutes.
                if (eventItem[i].buyDate < Singleton<DataManager>.Instance.GetWebTime().Ticks)
                {
                    panelEventItem.On[i].SetActive(false);
                    panelEventItem.Off[i].SetActive(true);

                    eventItem[i].isHave = false;
                    eventItem[i].buyDate = 0;
                    saveNeed = true;
                }
                else
                {
                    panelEventItem.On[i].SetActive(true);
                    panelEventItem.Off[i].SetActive(false);
                    LimitTime item = panelEventItem.On[i].GetComponent<LimitTime>();
                    // Remaining seconds come from expiry ticks minus now. An expiry 30 minutes
                    // ahead gives 18,000,000,000 ticks, which is 1800 seconds. LimitTime also
                    // receives the inventory entry and this manager.
                    item.Initialize((float)(new System.TimeSpan(eventItem[i].buyDate - Singleton<DataManager>.Instance.GetWebTime().Ticks).TotalSeconds), eventItem[i], this);
                }
            }
            else
            {
                panelEventItem.On[i].SetActive(false);
                panelEventItem.Off[i].SetActive(true);
            }
        }
        // Saves once after the loop, and only when at least one slot expired.
        if (saveNeed == true)
            Singleton<DataManager>.Instance.SaveData();
    }

    /// <summary>
    /// Sets the shared multiplier on DataManager back to 1; SetMultipleCashx2 sets it to 2.
    /// </summary>
    public void SetMultipleCashx1()
    {
        Singleton<DataManager>.Instance.m_multipleCash = 1;
    }
    public void SetMultipleCashx2()
    {
        Singleton<DataManager>.Instance.m_multipleCash = 2;
    }
    /// <summary>
    /// Opens the store page and then, like ReviewPopupCancel, closes the popup, moves the tutorial
    /// to step 20 and enables the tutorial's no-touch collider.
    /// </summary>
    public void ReviewPopupOk()
    {
        Application.OpenURL("market://details?id=com.lanlavio.pixelguns");
        reviewPopup.SetActive(false);
        TutorialManager.Instance.Show(20);
        TutorialManager.Instance.mainNoTouchCollider.SetActive(true);
    }
    public void ReviewPopupCancel()
    {
        reviewPopup.SetActive(false);
        TutorialManager.Instance.Show(20);
        TutorialManager.Instance.mainNoTouchCollider.SetActive(true);
    }
    
    /// <summary>
    /// Adds to gameData.userGameData.cash, not gameDataACT, and then calls CopyGameData. The wallet
    /// label is not refreshed here.
    /// </summary>
    public void AddCash1000()
    {
        Singleton<DataManager>.Instance.gameData.userGameData.cash += 1000;
        Singleton<DataManager>.Instance.CopyGameData();
    }

    /// <summary>
    /// Runs the Google Play manager's Init again.
    /// </summary>
    public void Active()
    {
        Singleton<GooglePlayManager>.Instance.Init();
    }

    public void Login()
    {
        Singleton<GooglePlayManager>.Instance.Login(this.OnLoginResult);
    }

    public void OnLoginResult(bool success)
    {
    }

    /// <summary>
    /// Opens the cloud popup and, on first use, caches its children by name ("Button_Success",
    /// "Button_Fail", "Sprite"). It then hides both result buttons. The result callbacks use these
    /// cached references, so they expect the popup to have been opened through SaveToCloud or
    /// LoadToCloud.
    /// </summary>
    private void InitializeGoogleUI()
    {
        googleCloudPopup.SetActive(true);
        if (btnSuccess == null)
        {
            btnSuccess = googleCloudPopup.transform.FindChild("Button_Success").GetComponent<UIButton>();
        }
        if (btnFail == null)
        {
            btnFail = googleCloudPopup.transform.FindChild("Button_Fail").GetComponent<UIButton>();
        }
        if (googleloading == null)
        {
            googleloading = googleCloudPopup.transform.FindChild("Sprite").GetComponent<UISprite>();
        }
        btnSuccess.gameObject.SetActive(false);
        btnFail.gameObject.SetActive(false);
    }

    /// <summary>
    /// If the player is not logged in, it logs in with OnSaveToCloudAuthResult, which retries the
    /// save. A false return from SaveDataToCloud shows the failure button at once. Otherwise the
    /// spinner keeps running until OnSaveCloudResult reports the outcome.
    /// </summary>
    public void SaveToCloud()
    {
        InitializeGoogleUI();
        googleloading.gameObject.SetActive(true);
        googleCloud_StateMsg.text = Localization.Get("GameToSave");
        if (Singleton<GooglePlayManager>.Instance.IsLogin == false)
        {
            Singleton<GooglePlayManager>.Instance.Login(this.OnSaveToCloudAuthResult);
            return;
        }

        bool bSucceeded = Singleton<DataManager>.Instance.SaveDataToCloud();
        if (bSucceeded == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        } 
    }
    
    /// <summary>
    /// Runs after the login started by SaveToCloud. A failed login shows the same failure message
    /// as a failed save request; a successful one starts the save.
    /// </summary>
    private void OnSaveToCloudAuthResult(bool success)
    {
        if (success == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
            return;
        }

        bool bSucceeded = Singleton<DataManager>.Instance.SaveDataToCloud();
        if (bSucceeded == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        } 
    }

    /// <summary>
    /// Called through the callback registered in Initialize. It stops the spinner, and any status
    /// other than Success shows the auth-failure message.
    /// </summary>
    private void OnSaveCloudResult(SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        googleloading.gameObject.SetActive(false);
        if (status == SavedGameRequestStatus.Success)
        {
            googleCloud_StateMsg.text = Localization.Get("SaveGame_Success");
            btnSuccess.gameObject.SetActive(true);
            btnSuccess.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        }
        else
        {
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        }
    }

    /// <summary>
    /// Allows a cloud load at most once per local day. If the last load was stamped today (parsed
    /// as midnight) and now is 15:00, the difference is 0.625 days, so a toast is shown and nothing
    /// loads. The new stamp is written before the load starts, so a load that fails or needs a
    /// login still uses up the day.
    /// </summary>
    public void LoadToCloud()
    {
        var networkTime = DataManager.GetNetworkTime();
        networkTime = networkTime.ToLocalTime();
        
        string strLastTime = PlayerPrefs.GetString("LastLoadedTime", "2017-01-01");
        float fDiffDay = (float)(networkTime - System.DateTime.Parse(strLastTime)).TotalDays;
        if (fDiffDay < 1)
        {
            EtceteraAndroid.showToast(Localization.Get("loaddiscript"), true);
            return;
        }
        PlayerPrefs.SetString("LastLoadedTime", networkTime.ToString("yyyy-MM-dd"));


        InitializeGoogleUI();
        googleloading.gameObject.SetActive(true);
        googleCloud_StateMsg.text = Localization.Get("GameToLoad");
        // Not logged in: OnLoadToCloudAuthResult starts the load once login succeeds.
        if (Singleton<GooglePlayManager>.Instance.IsLogin == false)
        {
            Singleton<GooglePlayManager>.Instance.Login(this.OnLoadToCloudAuthResult);
            return;
        }

        bool bSucceeded = Singleton<DataManager>.Instance.LoadDataToCloud();
        if (bSucceeded == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        } 
    }
    
    /// <summary>
    /// Runs after the login started by LoadToCloud. It shows the failure popup on a failed login
    /// and otherwise starts the load.
    /// </summary>
    private void OnLoadToCloudAuthResult(bool success)
    {
        if (success == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
            return;
        }

        bool bSucceeded = Singleton<DataManager>.Instance.LoadDataToCloud();
        if (bSucceeded == false)
        {
            googleloading.gameObject.SetActive(false);
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        } 
    }

    /// <summary>
    /// On success it replaces the whole gameData with the deserialized save, repairs the event-item
    /// array, persists the result and refreshes every dependent view: wallet, nickname, rank image,
    /// mounted items and event slots. Any other status only shows the failure button.
    /// </summary>
    private void OnLoadCloudResult(SavedGameRequestStatus status, byte[] data)
    {
        googleloading.gameObject.SetActive(false);
        if (status == SavedGameRequestStatus.Success)
        {
            // eventItem은 인자로 클래스를 못 받아도 길이는 검사가 들어가므로 하드코딩
            int eventitem_count = Singleton<DataManager>.Instance.gameData.userInventory.eventItem.Length;

            Singleton<DataManager>.Instance.gameData = PlayerPrefsPro.BytesToClass<GameData>("gameData", data);
            // If the save has no event-item array, a new one of the previous length is created so
            // the slot loop in UpdateInvenEvent can index it.
            if (Singleton<DataManager>.Instance.gameData.userInventory.eventItem == null)
            {
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem = new InvenEvent[eventitem_count];
            }
            // Fills null entries with fresh InvenEvent objects, which read as not held, so later
            // field access does not hit null.
            for (int i = 0; i < Singleton<DataManager>.Instance.gameData.userInventory.eventItem.Length; ++i)
            {
                if (Singleton<DataManager>.Instance.gameData.userInventory.eventItem[i] == null)
                {
                    Singleton<DataManager>.Instance.gameData.userInventory.eventItem[i] = new InvenEvent();
                }
            }
            // CopyGameData and SaveData run before the wallet labels below are read from
            // gameDataACT.
            Singleton<DataManager>.Instance.CopyGameData();
            Singleton<DataManager>.Instance.SaveData();

            UpdateUserWallet(WalletType.All);
            labelNickname.text = Singleton<DataManager>.Instance.gameData.userGameData.userName;
            userProfileManager.UpdateRankImage();
            inventoryManager.UpdateMountInfo(UpdateMountType.All);

            googleCloud_StateMsg.text = Localization.Get("LoadGame_Success");
            btnSuccess.gameObject.SetActive(true);
            btnSuccess.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");

            // Runs last so the event slots reflect the expiry ticks from the loaded save.
            UpdateInvenEvent();
        }
        else
        {
            googleCloud_StateMsg.text = Localization.Get("GoogleCloudAuthFail");
            btnFail.gameObject.SetActive(true);
            btnFail.transform.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("Ok");
        }
    }
    /// <summary>
    /// When logged out, it shows the auth popup with its spinner, hides its button, and defers to
    /// OnShowLeaderBoardResult after login. When logged in, it opens the leaderboard directly.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (Singleton<GooglePlayManager>.Instance.IsLogin == false)
        {
            googleAuthPopup.SetActive(true);

            UILabel title = googleAuthPopup.transform.FindChild("Label").GetComponent<UILabel>();
            title.text = Localization.Get("GoogleAuth_MSG");

            googleAuthPopup.transform.FindChild("Button").gameObject.SetActive(false);
            googleAuthPopup.transform.FindChild("Sprite").gameObject.SetActive(true);

            Singleton<GooglePlayManager>.Instance.Login(this.OnShowLeaderBoardResult);
            return;
        }

        Singleton<GooglePlayManager>.Instance.ShowLeaderboard();
    }

    /// <summary>
    /// A failed login swaps the spinner for the button and shows the failure text. A successful one
    /// closes the popup and opens the leaderboard.
    /// </summary>
    private void OnShowLeaderBoardResult(bool success)
    {
        if (success == false)
        {
            UILabel title = googleAuthPopup.transform.FindChild("Label").GetComponent<UILabel>();
            title.text = Localization.Get("GoogleAuthFail_MSG");

            googleAuthPopup.transform.FindChild("Button").gameObject.SetActive(true);
            googleAuthPopup.transform.FindChild("Sprite").gameObject.SetActive(false);

            return;
        }

        googleAuthPopup.SetActive(false);
        Singleton<GooglePlayManager>.Instance.ShowLeaderboard();
    }

    /// <summary>
    /// Same flow as ShowLeaderBoard, but it ends by opening achievements.
    /// </summary>
    public void ShowAchievement()
    {
        if (Singleton<GooglePlayManager>.Instance.IsLogin == false)
        {
            googleAuthPopup.SetActive(true);

            UILabel title = googleAuthPopup.transform.FindChild("Label").GetComponent<UILabel>();
            title.text = Localization.Get("GoogleAuth_MSG");

            googleAuthPopup.transform.FindChild("Button").gameObject.SetActive(false);
            googleAuthPopup.transform.FindChild("Sprite").gameObject.SetActive(true);

            Singleton<GooglePlayManager>.Instance.Login(this.OnShowAchievementResult);
            return;
        }

        Singleton<GooglePlayManager>.Instance.ShowAchievement();
    }

    /// <summary>
    /// Same as OnShowLeaderBoardResult, but it opens achievements.
    /// </summary>
    private void OnShowAchievementResult(bool success)
    {
        if (success == false)
        {
            UILabel title = googleAuthPopup.transform.FindChild("Label").GetComponent<UILabel>();
            title.text = Localization.Get("GoogleAuthFail_MSG");

            googleAuthPopup.transform.FindChild("Button").gameObject.SetActive(true);
            googleAuthPopup.transform.FindChild("Sprite").gameObject.SetActive(false);

            return;
        }

        googleAuthPopup.SetActive(false);
        Singleton<GooglePlayManager>.Instance.ShowAchievement();
    }

    public void ShowPanelReward_NonDelayed()
    {
        StartCoroutine(DelayedShowPanelReward(0f));
    }

    /// <summary>
    /// Waits 1 second before opening; Initialize uses this path.
    /// </summary>
    public void ShowPanelReward_Delayed()
    {
        StartCoroutine(DelayedShowPanelReward(1f));
    }

    /// <summary>
    /// Passes the local network time and the month key to DailyPopup before activating the panel,
    /// so both are set when it becomes active. It reads DAILY_CDN.Instance without a check;
    /// Initialize only calls this after confirming the instance is non-null.
    /// </summary>
    private IEnumerator DelayedShowPanelReward(float fTime)
    {
        yield return new WaitForSeconds(fTime);

        var tempNowTime = DataManager.GetNetworkTime();
        var NowTime = tempNowTime.ToLocalTime();
        string strDailyTime = DAILY_CDN.Instance.getElement("1").strDescription;
        panelReward.GetComponent<DailyPopup>().NowTime = NowTime;
        panelReward.GetComponent<DailyPopup>().strDailyTime = strDailyTime;

        panelReward.gameObject.SetActive(true);
    }

    /// <summary>
    /// Activates the target first, then branches on its exact GameObject name. A renamed panel
    /// still opens but skips its extra step. Panel_Shop and Popup_Notice do no extra work beyond
    /// that.
    /// </summary>
    public void ShowObject(GameObject target)
    {
        target.SetActive(true);
        if (target.name.Equals("Panel_Shop"))
        {

        }
        else if (target.name.Equals("Panel_Inventory"))
        {
            ChangeCameraView(CameraMode.Player);
        }
        else if (target.name.Equals("Panel_Option"))
        {
            GetComponent<OptionManager>().InitializeOption(OptionSetting.All);
        }
        else if (target.name.Equals("Panel_World"))
        {
            worldManager.Initialize();
        }
        else if (target.name.Equals("Popup_Notice"))
        {
            Debug.Log("Show Notice");
        }
        else if (target.name.Equals("Panel_Starterpack"))
        {
            // Opening the starter pack sets the StarterPack flag and hides the starter-pack button
            // on the profile manager.
            userProfileManager.panelStarterPack.GetComponent<StarterPack>().bIsBuyStargerPack = true;
            userProfileManager.StarterPackButton.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates the target and, for known panel names, returns to the main camera and tidies up.
    /// SendMessage calls name their methods as strings, so renaming DisablePreview or
    /// UpdateMountInfo breaks them only at run time.
    /// </summary>
    public void HideObject(GameObject target)
    {
        target.SetActive(false);
        if (target.name.Equals("Panel_Shop"))
        {
            ChangeCameraView(CameraMode.Main);
            shopManager.SendMessage("DisablePreview");
            shopManager.popupBuyItem.obj.SetActive(false);
            inventoryManager.SendMessage("UpdateMountInfo", UpdateMountType.All);
        }
        else if (target.name.Equals("Panel_Inventory"))
        {
            ChangeCameraView(CameraMode.Main);
            inventoryManager.HideUpgradePopup();
        }
        else if (target.name.Equals("Panel_World"))
        {
            ChangeCameraView(CameraMode.Main);
            worldManager.DisableWorld();
        }
        else if (target.name.Equals("Popup_Notice"))
        {
            // Clearing this keeps Initialize from reopening the notice while the flag stays false.
            Singleton<DataManager>.Instance.showNotice = false;
        }
    }

    /// <summary>
    /// Without network time it shows only the NeedInternet text and the ok button, because expiry
    /// times need web time. Otherwise the pressed button's name picks the item type. An unknown
    /// name returns with the purchase buttons shown but the panel still closed.
    /// </summary>
    public void ShowPanelEventItemPurchase(UIButton btn)
    {
        if (!Singleton<DataManager>.Instance.bWebTime)
        {
            panelEventItemPurchase.desc.text = Localization.Get("NeedInternet");
            panelEventItemPurchase.buy.gameObject.SetActive(false);
            panelEventItemPurchase.cancel.gameObject.SetActive(false);
            panelEventItemPurchase.need_gem.gameObject.SetActive(false);
            panelEventItemPurchase.ok.gameObject.SetActive(true);
            panelEventItemPurchase.obj.SetActive(true);
            return;
        }
        else
        {
            panelEventItemPurchase.ok.gameObject.SetActive(false);
            panelEventItemPurchase.buy.gameObject.SetActive(true);
            panelEventItemPurchase.cancel.gameObject.SetActive(true);
            panelEventItemPurchase.need_gem.gameObject.SetActive(true);
        }

        switch (btn.transform.name)
        {
            case "Button_Belt":
                m_eventItemtype_purchase = EventItemType.Belt;
                break;
            case "Button_5Supply":
                m_eventItemtype_purchase = EventItemType.Type5_Support;
                break;
            case "Button_3Supply":
                m_eventItemtype_purchase = EventItemType.Type3_Support;
                break;
            default:
                return;

        }

        int purchase = (int)m_eventItemtype_purchase;
        // The advertising button is offered only when the item is not currently held.
        panelEventItemPurchase.advertising.gameObject.SetActive(!Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].isHave);

        panelEventItemPurchase.obj.SetActive(true);
        // The description key ends with the enum's integer value, so each item type needs its own
        // localization entry.
        panelEventItemPurchase.desc.text = Localization.Get("EventItemPurcaseDesc_" + (int)m_eventItemtype_purchase);
        panelEventItemPurchase.need_gem.text = "X" + Singleton<DataManager>.Instance.eventItemOption.eventItem_price[(int)m_eventItemtype_purchase];
    }

    

    /// <summary>
    /// With bFree, nothing is charged and the time comes from eventItemfree_min. Otherwise it needs
    /// gameDataACT.cash of at least the price, deducts it, and uses eventItem_min. A shortfall
    /// opens the gem alert. An item not held gets expiry = web time + minutes. A held item is
    /// extended from its current expiry: 10 minutes left plus a 30-minute option gives an expiry 40
    /// minutes ahead.
    /// </summary>
    public void PurchaseEventItem(bool bFree = false)
    {
        int purchase = (int)m_eventItemtype_purchase;
        int price = (int)Singleton<DataManager>.Instance.eventItemOption.eventItem_price[purchase];

        if (bFree)
        {
            if(!Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].isHave)
            {
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].isHave = true;
                DateTime time = new System.DateTime(Singleton<DataManager>.Instance.GetWebTime().Ticks).AddMinutes((int)Singleton<DataManager>.Instance.eventItemOption.eventItemfree_min[purchase]);
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate = time.Ticks;
            }
            else
            {
                DateTime time = new System.DateTime(Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate).AddMinutes((int)Singleton<DataManager>.Instance.eventItemOption.eventItemfree_min[purchase]);
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate = time.Ticks;
            }

            Singleton<DataManager>.Instance.SaveData();

            // Labels refresh only when the loaded scene is GameMain. FindObjectOfType returns the
            // MainManager in that scene, which may be this instance.
            if(Application.loadedLevelName == "GameMain")
            {
                MainManager manager = FindObjectOfType<MainManager>();
                manager.UpdateUserWallet(WalletType.Gold);
                manager.UpdateUserWallet(WalletType.Gem);
                manager.UpdateInvenEvent();
			}
        }
		else if (Singleton<DataManager>.Instance.gameDataACT.cash >= price)
        {
            // The price comes from eventItem_price cast to int and is deducted from gameDataACT,
            // the same values the wallet labels read.
            Singleton<DataManager>.Instance.gameDataACT.cash -= price;

            if (!Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].isHave)
            {
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].isHave = true;
                DateTime time = new System.DateTime(Singleton<DataManager>.Instance.GetWebTime().Ticks).AddMinutes((int)Singleton<DataManager>.Instance.eventItemOption.eventItem_min[purchase]);
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate = time.Ticks;
            }
            else
            {
                DateTime time = new System.DateTime(Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate).AddMinutes((int)Singleton<DataManager>.Instance.eventItemOption.eventItem_min[purchase]);
                Singleton<DataManager>.Instance.gameData.userInventory.eventItem[purchase].buyDate = time.Ticks;
            }

            Singleton<DataManager>.Instance.SaveData();

            if (Application.loadedLevelName == "GameMain")
            {
                MainManager manager = FindObjectOfType<MainManager>();
                manager.UpdateUserWallet(WalletType.Gold);
                manager.UpdateUserWallet(WalletType.Gem);
                manager.UpdateInvenEvent();
            }
        }
        else
        {
            ShowPanelAlert(MainManager.AlertType.NotEnoughGem, "Alert_Title_Gem", "Alert_Msg_Gem");
        }
    }

    /// <summary>
    /// Arguments are localization keys. The positive button's handlers are cleared and rebuilt:
    /// first one that hides the alert, then, per type, a copy of the matching shop tab button's
    /// first handler and a ShowObject call for the object that the tab target's own first handler
    /// passes. Those buttons must each have at least one onClick entry with a parameter. The
    /// negative button is not rebound here.
    /// </summary>
    public void ShowPanelAlert(AlertType type, string title, string message, string positive = "YES", string negative = "NO")
    {
        panelAlert.alertTitle.key = title;
        panelAlert.alertMessage.key = message;
        panelAlert.positiveText.key = positive;
        panelAlert.negativeText.key = negative;
        panelAlert.positiveBtn.onClick.Clear();
        // This NGUI EventDelegate calls HideObject by name. When clicked, it passes the value of
        // the field named below, read from the obj it is given.
        EventDelegate target = new EventDelegate(this, "HideObject");
        target.parameters[0].obj = panelAlert.obj;
        target.parameters[0].field = "gameObject";
        panelAlert.positiveBtn.onClick.Add(target);

        // Copies the gold tab's first handler and passes it the "hasChanged" member of that
        // handler's first parameter object, then opens the object that the tab's own target
        // handler shows.
        if (type == AlertType.NotEnoughGold)
        {
            UIButton temp = inAppManager.goldTapButton.GetComponent<UIButton>();
            target = new EventDelegate(temp.onClick[0].target, temp.onClick[0].methodName);
            target.parameters[0].obj = temp.onClick[0].parameters[0].obj;
            target.parameters[0].field = "hasChanged";
            panelAlert.positiveBtn.onClick.Add(target);
            target = new EventDelegate(this, "ShowObject");

            target.parameters[0].obj = temp.onClick[0].target.GetComponent<UIButton>().onClick[0].parameters[0].obj;
            target.parameters[0].field = "gameObject";
            panelAlert.positiveBtn.onClick.Add(target);
        }
        else if (type == AlertType.NotEnoughGem)
        {
            UIButton temp = inAppManager.cashTapButton.GetComponent<UIButton>();
            target = new EventDelegate(temp.onClick[0].target, temp.onClick[0].methodName);
            target.parameters[0].obj = temp.onClick[0].parameters[0].obj;
            target.parameters[0].field = "hasChanged";
            panelAlert.positiveBtn.onClick.Add(target);
            target = new EventDelegate(this, "ShowObject");
            target.parameters[0].obj = temp.onClick[0].target.GetComponent<UIButton>().onClick[0].parameters[0].obj;
            target.parameters[0].field = "gameObject";
            panelAlert.positiveBtn.onClick.Add(target);
        }
        else if (type == AlertType.NotEnoughUpScroll)
        {
            UIButton temp = inAppManager.upScrollTapButton.GetComponent<UIButton>();
            target = new EventDelegate(temp.onClick[0].target, temp.onClick[0].methodName);
            target.parameters[0].obj = temp.onClick[0].parameters[0].obj;
            target.parameters[0].field = "hasChanged";
            panelAlert.positiveBtn.onClick.Add(target);
            target = new EventDelegate(this, "ShowObject");

            target.parameters[0].obj = temp.onClick[0].target.GetComponent<UIButton>().onClick[0].parameters[0].obj;
            target.parameters[0].field = "gameObject";
            panelAlert.positiveBtn.onClick.Add(target);
            inventoryManager.HideUpgradePopup();
        }
        else if (type == AlertType.NotEnoughBlessedUpScroll)
        {
            UIButton temp = inAppManager.upScrollTapButton.GetComponent<UIButton>();
            target = new EventDelegate(temp.onClick[0].target, temp.onClick[0].methodName);
            target.parameters[0].obj = temp.onClick[0].parameters[0].obj;
            target.parameters[0].field = "hasChanged";
            panelAlert.positiveBtn.onClick.Add(target);
            target = new EventDelegate(this, "ShowObject");
            target.parameters[0].obj = temp.onClick[0].target.GetComponent<UIButton>().onClick[0].parameters[0].obj;
            target.parameters[0].field = "gameObject";
            panelAlert.positiveBtn.onClick.Add(target);
            inventoryManager.HideUpgradePopup();
            //Hide Upgrade Popup
        }

        panelAlert.obj.SetActive(true);
    }
	
    /// <summary>
    /// Turns off all three view cameras before turning one on, so exactly one of them stays active.
    /// upgradeCam is not touched. Returning to Main sends Initialize to the player without
    /// requiring a receiver, so a missing handler raises no error.
    /// </summary>
    private void ChangeCameraView(CameraMode mode)
    {
        mainCam.SetActive(false);
        shopCam.SetActive(false);
        playerCam.SetActive(false);
        if (mode == CameraMode.Main)
        {
            mainCam.SetActive(true);
            player.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
        }
        else if (mode == CameraMode.WeaponShop)
        {
            shopCam.SetActive(true);
        }
        else if (mode == CameraMode.Player)
        {
            playerCam.SetActive(true);
        }
    }

    /// <summary>
    /// Each check is independent and looks up a child label by exact name. WalletType.UpScroll
    /// updates only Label_UpScroll; All updates all four from gameDataACT.
    /// </summary>
    public void UpdateUserWallet(WalletType type)
    {
        if (type == WalletType.Gold || type == WalletType.All)
        {
            buttonGold.transform.FindChild("Label_gold").GetComponent<UILabel>().text = Singleton<DataManager>.Instance.gameDataACT.gold.ToString();
        }
        if (type == WalletType.Gem || type == WalletType.All)
        {
            buttonCash.transform.FindChild("Label_cash").GetComponent<UILabel>().text = Singleton<DataManager>.Instance.gameDataACT.cash.ToString();
        }
        if (type == WalletType.UpScroll || type == WalletType.All)
        {
            buttonUpScroll.transform.FindChild("Label_UpScroll").GetComponent<UILabel>().text = Singleton<DataManager>.Instance.gameDataACT.upgradeScroll.ToString();
        }
        if (type == WalletType.BUpScroll || type == WalletType.All)
        {
            buttonBUpScroll.transform.FindChild("Label_BUpScroll").GetComponent<UILabel>().text = Singleton<DataManager>.Instance.gameDataACT.blessedUpgradeScroll.ToString();
        }
    }

    /// <summary>
    /// The cheater flag disables the online button and shows the notice. A rank below 2 (compared
    /// as a byte) opens the rank-2 alert. Only after both checks does it destroy the OneStore
    /// manager, switch Photon out of offline mode and load the lobby.
    /// </summary>
    public void MultiPlayStart()
    {
        if (Singleton<AntiCheatManager>.Instance.cheater)
        {
            buttonOnline.isEnabled = false;
            cheaterNotice.SetActive(true);
            return;
        }

        if ((byte)Singleton<DataManager>.Instance.gameDataACT.rank < 2)
        {
            OpenRankAlert(2);
            return;
        }

		onestoreIABManager.Destroy();
		PhotonNetwork.offlineMode = false;
        SceneManager.LoadScene("MultiPlay_Lobby");
    }

    /// <summary>
    /// The sprite name is built with two-digit padding, so nRank 2 gives "rank_02". When a text key
    /// is given, the panel is deactivated and then reactivated, so a panel already showing runs its
    /// disable and enable callbacks again.
    /// </summary>
    public void OpenRankAlert(int nRank, string strTextKey = "")
    {
        Transform temp = panelRankAlert.transform.FindChild("Anchor - Center/Rank");
        UISprite sprite = temp.gameObject.GetComponent<UISprite>();
        sprite.spriteName = "rank_" + nRank.ToString("D2");

        if( strTextKey.Length > 0 )
        {
            temp = panelRankAlert.transform.FindChild("Anchor - Center/Label");
            UILocalize label = temp.gameObject.GetComponent<UILocalize>();
            label.key = strTextKey;

            panelRankAlert.SetActive(false);
        }
        panelRankAlert.SetActive(true);
    }
    
    /// <summary>
    /// Closes the Android progress dialog.
    /// </summary>
    void ConnectFailed()
    {
        EtceteraAndroid.hideProgressDialog();
    }

    /// <summary>
    /// Synchronously reads every row of the "pixelblock" table through GDataDB, creating the table
    /// if it is missing. It sends the player to BlockScene when any row's ID exactly equals their
    /// user name. If the database cannot be opened, its error text is not used and the lobby loads.
    /// </summary>
    void BlockCheckAndMulti()
    {
        bool multiStart = false;

        DatabaseClient client = new DatabaseClient("YOUR_CLIENT_TOKEN", "YOUR_ACCESS_TOKEN");

        if (client != null)
        {
            string error = string.Empty;
            IDatabase db = client.GetDatabase("myspreadsheet", ref error);
            if (db != null)
            {

                ITable<blockIdData> t = db.GetTable<blockIdData>("pixelblock");
                if (t == null)
                {
                    t = db.CreateTable<blockIdData>("pixelblock");
                }

                IList<IRow<blockIdData>> l = t.FindAll();

                foreach (var row in l)
                {
                    string result = row.Element.ID;

                    if (result.Equals(Singleton<DataManager>.Instance.gameData.userGameData.userName))
                    {
                        multiStart = true;
                        break;
                    }
                }
            }
        }

        // The progress dialog is closed before either scene loads.
        EtceteraAndroid.hideProgressDialog();

        if (multiStart == true)
        {
            SceneManager.LoadScene("BlockScene");
        }
        else
        {
            SceneManager.LoadScene("MultiPlay_Lobby");
        }
    }

    /// <summary>
    /// Loads the CPI scene by name; that scene must be included in the build.
    /// </summary>
    public void GoCPIScene()
    {
        SceneManager.LoadScene("CPI_Scene_landscape");
    }
}
