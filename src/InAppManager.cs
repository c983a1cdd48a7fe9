/*
 * Runs the in-game shop. Start initializes Google billing unless the product inventory was already
 * loaded. Once billing is supported, every in-app id in the table is queried, and a successful
 * query marks the inventory as loaded. Tab clicks rebuild the rows for gold, gem or scroll
 * products; each row is a prefab named after its table key, and its click passes that name to a
 * Purchase method. Gem purchases go to the store and are credited when its success event arrives.
 * Gold, scroll and event purchases store a purchase type and tier in DataManager, show a confirm
 * alert, and are settled when the alert answers "Buy".
 */
using UnityEngine;
using System.Collections.Generic;


public class InAppManager : MonoBehaviour
{
    public OneStoreIABManager onestoreiabManager;
    public ProductListGold productListGold;
    public ProductListGem productListGem;
    public ProductListScroll productListScroll;
    public ProductListEvent productListEvent;

    /// <summary>
    /// Rows built by the last UpdateProductList, kept so the next rebuild can destroy them before
    /// adding new ones.
    /// </summary>
    List<GameObject> products = new List<GameObject>();

    public Transform upScrollButton;
    public Transform bUpScrollButton;
    public Transform goldButton;
    public Transform gemButton;
    
    public Transform goldTapButton;
    public Transform cashTapButton;
    public Transform upScrollTapButton;
    public Transform root;

    public GameObject loading;

    public enum ProductListType
    {
        Gold,
        Gem,
        Scroll,
        Event,

        None,
    }

    public ProductListType listType = ProductListType.None;
    /// <summary>
    /// The list last built; OnSelectTap compares against it so that picking the tab already shown
    /// does not rebuild. It starts as None, so the first real tab always builds.
    /// </summary>
    ProductListType lastListType = ProductListType.None;

    void Start()
    {
        RequestInApp();
    }

    void OnEnable()
    {
        // Handlers are attached only while the component is enabled and removed in OnDisable, so
        // the static events do not reach a disabled shop.
        EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
        GoogleIABManager.billingSupportedEvent += OnBillingSupported;
        GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
        GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
        GoogleIABManager.billingSupportedEvent -= OnBillingSupported;
        GoogleIABManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
        GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
    }

    void OnBillingSupported()
    {
        // The keys of defineInAppListID are the store product ids, since OnPurchaseSucceeded looks
        // purchases up by them, so the whole table is queried in one request.
        GoogleIAB.queryInventory(new List<string>(Singleton<DBTableManager>.Instance.defineInAppListID.Keys).ToArray());
    }

    void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // Only the success flag is kept; the returned purchases and SKUs are not stored. The flag
        // gates the gem list and stops RequestInApp from initializing billing again.
        Singleton<DBTableManager>.Instance.haveInAppList = true;
    }

    /// <summary>
    /// Credits the bought row's gems, amount plus bonus times the cash multiplier; the starter pack
    /// is a row too and is also marked as bought.
    /// </summary>
    void OnPurchaseSucceeded(GooglePurchase purchase)
    {
        DefineInAppList inApp;
        // Purchases whose id is not a key of defineInAppListID are ignored, including the starter
        // pack if it has no row there.
        if (!Singleton<DBTableManager>.Instance.defineInAppListID.TryGetValue(purchase.productId, out inApp))
            return;

        // Example: amount 100, bonus 20 and a multiplier of 2 add 240 gems.
        Singleton<DataManager>.Instance.gameDataACT.cash += (inApp.amount + inApp.bonus) * Singleton<DataManager>.Instance.m_multipleCash;
        if (purchase.productId == "pixelstarterpack")
            PlayerPrefs.SetInt("IsBuyStarterPack", 1);

        Singleton<DataManager>.Instance.SaveData();
        FindObjectOfType<MainManager>().UpdateUserWallet(MainManager.WalletType.Gem);
    }

    /// <summary>
    /// The confirm dialog's "Buy" completes the purchase that PurchaseGold, PurchaseScroll or
    /// PurchaseEvent marked: the product's price is paid in gold (buyType 1) or gems, then the gold
    /// or scrolls are granted. Event tiers 1 to 3 buy the event items through MainManager. Any other
    /// button does nothing here.
    /// </summary>
    void OnAlertButtonClicked(string button)
    {
        // The alert reports the pressed button's label; only "Buy" continues, so Cancel and
        // one-button warnings do nothing here.
        if (button != "Buy")
            return;

        DataManager data = Singleton<DataManager>.Instance;
        MainManager main = FindObjectOfType<MainManager>();
        // Event purchases go to MainManager before any price check in this class; tier 1 becomes
        // EventItemType value 0 and tier 3 becomes value 2.
        if (data.purchaseType == 3)
        {
            main.m_eventItemtype_purchase = (EventItemType)(data.purchaseEventType - 1);
            main.PurchaseEventItem();
            return;
        }

        // The tier gives the identifier back: gold_1 to gold_6, scroll_1101 to 1103, scroll_1201 to 1203.
        string id = "gold_" + data.purchaseGoldType;
        List<int> list = Singleton<DBTableManager>.Instance.productGold;
        if (data.purchaseType == 2)
        {
            // Example: scroll tier 2 gives 1100 + 2 = 1102, and tier 5 gives 1197 + 5 = 1202.
            id = "scroll_" + (data.purchaseScrollType <= 3 ? 1100 + data.purchaseScrollType : 1197 + data.purchaseScrollType);
            list = Singleton<DBTableManager>.Instance.productScroll;
        }

        DefineProductList product = null;
        // Scans every row without stopping, so if two rows share the identifier the later one
        // wins; when none matches, the method returns before anything is charged.
        for (int i = 0; i < list.Count; ++i)
        {
            if (Singleton<DBTableManager>.Instance.defineProductList[list[i]].productIdentifiers == id)
                product = Singleton<DBTableManager>.Instance.defineProductList[list[i]];
        }
        if (product == null)
            return;

        // buyType 1 charges gold and any other value charges gems. The balance is checked before
        // the deduction, so a short balance shows its alert and leaves currencies and items
        // unchanged; for example, a 50-gem price with 40 gems shows NotEnoughGem.
        if (product.buyType == 1)
        {
            if (data.gameDataACT.gold < product.buyPrice)
            {
                main.ShowPanelAlert(MainManager.AlertType.NotEnoughGold, "Alert_Title_Gold", "Alert_Msg_Gold");
                return;
            }
            data.gameDataACT.gold -= product.buyPrice;
        }
        else
        {
            if (data.gameDataACT.cash < product.buyPrice)
            {
                main.ShowPanelAlert(MainManager.AlertType.NotEnoughGem, "Alert_Title_Gem", "Alert_Msg_Gem");
                return;
            }
            data.gameDataACT.cash -= product.buyPrice;
        }

        // The grant follows payment: gold purchases add gold, scroll tiers 1 to 3 add upgrade
        // scrolls and tiers 4 to 6 add blessed upgrade scrolls. purchaseScrollType is read here
        // only when purchaseType is 2.
        if (data.purchaseType == 1)
            data.gameDataACT.gold += product.amount;
        else if (data.purchaseScrollType <= 3)
            data.gameDataACT.upgradeScroll += product.amount;
        else
            data.gameDataACT.blessedUpgradeScroll += product.amount;

        // Saving and the wallet refresh happen only on this completed path; every early return
        // leaves the save untouched.
        data.SaveData();
        main.UpdateUserWallet(MainManager.WalletType.All);
    }



    /// <summary>
    /// Maps a tab button name to a list type, highlights that tab and switches the other toggles
    /// off. Button_UpScroll and Button_BUpScroll both select Scroll, so moving between them does
    /// not rebuild. Button_Buff selects Event, which UpdateProductList has no branch for, so the
    /// old rows are removed and none are added.
    /// </summary>
    public void OnSelectTap(string buttonName)
    {
        if (buttonName == "Button_Gold")
        {
            productListGold.tapButton.normalSprite = "Popup_btn10_overay";
            productListGem.tapButton.normalSprite = "Popup_btn10_bar";
            productListScroll.tapButton.normalSprite = "Popup_btn10_bar";

            productListGem.toggle.Set(false, true);
            productListScroll.toggle.Set(false, true);

            listType = ProductListType.Gold;
        }
        else if (buttonName == "Button_Gem")
        {
            productListGold.tapButton.normalSprite = "Popup_btn10_bar";
            productListGem.tapButton.normalSprite = "Popup_btn10_overay";
            productListScroll.tapButton.normalSprite = "Popup_btn10_bar";

            productListGold.toggle.Set(false, true);
            productListScroll.toggle.Set(false, true);

            listType = ProductListType.Gem;
        }
        else if (buttonName == "Button_UpScroll")
        {
            productListGold.tapButton.normalSprite = "Popup_btn10_bar";
            productListGem.tapButton.normalSprite = "Popup_btn10_bar";
            productListScroll.tapButton.normalSprite = "Popup_btn10_overay";

            productListGold.toggle.Set(false, true);
            productListGem.toggle.Set(false, true);
            
            listType = ProductListType.Scroll;
        }
        else if (buttonName == "Button_BUpScroll")
        {
            productListGold.tapButton.normalSprite = "Popup_btn10_bar";
            productListGem.tapButton.normalSprite = "Popup_btn10_bar";
            productListScroll.tapButton.normalSprite = "Popup_btn10_overay";

            productListGold.toggle.Set(false, true);
            productListGem.toggle.Set(false, true);

            listType = ProductListType.Scroll;
        }
        else if (buttonName == "Button_Buff")
        {
            productListGold.tapButton.normalSprite = "Popup_btn10_bar";
            productListGem.tapButton.normalSprite = "Popup_btn10_bar";
            productListScroll.tapButton.normalSprite = "Popup_btn10_bar";

            productListGold.toggle.Set(false, true);
            productListGem.toggle.Set(false, true);
            productListScroll.toggle.Set(false, true);

            listType = ProductListType.Event;
        }

        if (listType == lastListType)
            return;

        lastListType = listType;

        UpdateProductList();
    }

    /// <summary>
    /// Destroys the previous rows, then instantiates one row per table entry of the selected list
    /// under root. Each row is named after its table key, and its click calls a Purchase method by
    /// name with that key, which the method turns back into an int with int.Parse. The method names
    /// in the EventDelegate strings must keep matching public methods of this class.
    /// </summary>
    public void UpdateProductList()
    {
        loading.SetActive(true);

        for (int i = 0; i < products.Count; ++i)
            Destroy(products[i]);
        products.Clear();

        if (listType == ProductListType.Gold)
        {
            for (int i = 0; i < Singleton<DBTableManager>.Instance.productGold.Count; ++i)
            {
                DefineProductList product = Singleton<DBTableManager>.Instance.defineProductList[Singleton<DBTableManager>.Instance.productGold[i]];
                
                GameObject prefab = Instantiate(productListGold.prefab) as GameObject;

                prefab.GetComponent<ProductListPrefab>().Initialize(
                    product.productIdentifiers, product.objName, (int)product.amount, product.buyType, (int)product.buyPrice,  product.objName);

                prefab.name = Singleton<DBTableManager>.Instance.productGold[i].ToString();

                prefab.transform.parent = root;
                // Rows are laid out 256 units apart by slot: slot 1 sits at x 0 and slot 3 at x
                // 512. Two rows with the same slot number overlap.
                prefab.transform.localPosition = new Vector3(256 * (product.slotNum - 1), 0, 0);
                prefab.transform.localScale = Vector3.one;

                products.Add(prefab);

                //set callback
                EventDelegate onClick = new EventDelegate(this, "PurchaseGold");
                // The click parameter reads the transform's name field, so the handler receives
                // the row key as a string.
                onClick.parameters[0].obj = prefab.transform;
                onClick.parameters[0].field = "name";

                prefab.GetComponent<UIButton>().onClick.Add(onClick);
            }
        }
        else if (listType == ProductListType.Gem)
        {
            // Gem rows depend on the store inventory; until the query has succeeded, the gem list
            // stays empty.
            if (Singleton<DBTableManager>.Instance.haveInAppList == false)//인앱 보유하고 있는 리스트 유처
                return;
            for (int i = 0; i < Singleton<DBTableManager>.Instance.inAppGem.Count; ++i)
            {
                DefineInAppList inApp = Singleton<DBTableManager>.Instance.defineInAppList[Singleton<DBTableManager>.Instance.inAppGem[i]];

                GameObject prefab = Instantiate(productListGem.prefab) as GameObject;

                prefab.GetComponent<ProductListPrefab>().Initialize(
                    inApp.productIdentifiers, inApp.objName, inApp.amount, inApp.bonus, inApp.currencyCode, inApp.price, inApp.objName);

                prefab.name = Singleton<DBTableManager>.Instance.inAppGem[i].ToString();

                prefab.transform.parent = root;
                prefab.transform.localPosition = new Vector3(256 * (inApp.slotNum - 1), 0, 0);
                prefab.transform.localScale = Vector3.one;

                products.Add(prefab);

                //set callback
                EventDelegate onClick = new EventDelegate(this, "PurchaseCash");
                onClick.parameters[0].obj = prefab.transform;
                onClick.parameters[0].field = "name";

                prefab.GetComponent<UIButton>().onClick.Add(onClick);
            }
        }
        else if (listType == ProductListType.Scroll)
        {
            for (int i = 0; i < Singleton<DBTableManager>.Instance.productScroll.Count; ++i)
            {
                DefineProductList product = Singleton<DBTableManager>.Instance.defineProductList[Singleton<DBTableManager>.Instance.productScroll[i]];

                GameObject prefab = Instantiate(productListScroll.prefab) as GameObject;

                prefab.GetComponent<ProductListPrefab>().Initialize(
                    product.productIdentifiers, product.objName, (int)product.amount, product.buyType, (int)product.buyPrice, product.objName);

                prefab.name = Singleton<DBTableManager>.Instance.productScroll[i].ToString();

                prefab.transform.parent = root;
                prefab.transform.localPosition = new Vector3(256 * (product.slotNum - 1), 0, 0);
                prefab.transform.localScale = Vector3.one;

                products.Add(prefab);
                //set callback
                EventDelegate onClick = new EventDelegate(this, "PurchaseScroll");
                onClick.parameters[0].obj = prefab.transform;
                onClick.parameters[0].field = "name";

                prefab.GetComponent<UIButton>().onClick.Add(onClick);
            }
        }

        loading.SetActive(false);
    }

    /// <summary>
    /// Inspector groups, one per tab: the row prefab, the tab toggle, and the tab button whose
    /// sprite marks the selected tab.
    /// </summary>
    [System.Serializable]
    public class ProductListGold
    {
        public GameObject prefab;
        public UIToggle toggle;
        public UIButton tapButton;
    }

    [System.Serializable]
    public class ProductListGem
    {
        public GameObject prefab;
        public UIToggle toggle;
        public UIButton tapButton;
    }

    [System.Serializable]
    public class ProductListScroll
    {
        public GameObject prefab;
        public UIToggle toggle;
        public UIButton tapButton;
    }

    [System.Serializable]
    public class ProductListEvent
    {
        public GameObject prefab;
        public UIToggle toggle;
        public UIButton tapButton;
    }

    /// <summary>
    /// Initializes Google billing only while the inventory flag is false, so after a successful
    /// query later calls do nothing. Billing support then triggers OnBillingSupported through the
    /// event attached in OnEnable.
    /// </summary>
    public void RequestInApp()
    {
        if (Singleton<DBTableManager>.Instance.haveInAppList == true)//인앱 보유하고 있는 리스트 유처
            return;
        string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        GoogleIAB.init(key);
    }

    /// <summary>
    /// Starts the alternative store's billing through onestoreiabManager; it neither reads nor sets
    /// haveInAppList.
    /// </summary>
    public void RequestInApp_OneStore()
    {
        onestoreiabManager.Init("YOUR_ONESTORE_APP_ID");
    }

    /// <summary>
    /// First step of a gold purchase: sets purchaseType 1, looks up the row by the key from the
    /// button name, shows the confirm alert with the amount, and stores the tier 1 to 6 that
    /// OnAlertButtonClicked turns back into gold_N. An identifier outside gold_1 to gold_6 shows no
    /// alert, but purchaseType stays set.
    /// </summary>
    public void PurchaseGold(string buttonName)
    {
        Singleton<DataManager>.Instance.purchaseType = 1;
        int slot = int.Parse(buttonName);
        DefineProductList product = Singleton<DBTableManager>.Instance.defineProductList[slot];

        string[] buttonNames = new string[2] { "Buy", "Cancel" };
        switch(product.productIdentifiers)
        {
            case "gold_1":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "1000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 1;
                break;
            case "gold_2":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "3000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 2;
                break;
            case "gold_3":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "5000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 3;
                break;
            case "gold_4":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "10000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 4;
                break;
            case "gold_5":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "30000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 5;
                break;
            case "gold_6":
                EtceteraAndroid.showAlert("Do you want to buy Gold?", "50000 Gold", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseGoldType = 6;
                break;
        }
    }

    /// <summary>
    /// Gem purchases skip the confirm alert and go straight to the store; the credit arrives in
    /// OnPurchaseSucceeded.
    /// </summary>
    public void PurchaseCash(string buttonName)
    {
        int slot = int.Parse(buttonName);
        DefineInAppList inApp = Singleton<DBTableManager>.Instance.defineInAppList[slot];
        // A price string of exactly "0" shows a one-button warning alert instead of buying; that
        // button's label is not "Buy", so OnAlertButtonClicked ignores it.
        if (inApp.priceAmountMicros == "0")
        {
            EtceteraAndroid.showAlert("경고", Singleton<DataManager>.Instance.gameData.userGameData.userName + " 고객님\n불법 프로그램이 감지되어 온라인 입장을 금지합니다.\n문제가 계속될 경우 문의를 이용해주세요.", "확인");
        }
        else
        {
            GoogleIAB.purchaseProduct(inApp.productIdentifiers);
        }
    }

    /// <summary>
    /// Starts the starter pack store purchase and hides the offer object at once, before the store
    /// answers. If the object's StarterPack flag is set, the profile's starter pack button is
    /// shown. Gems and the bought flag come later from OnPurchaseSucceeded.
    /// </summary>
    public void PurchasePackage(GameObject go)
    {
        GoogleIAB.purchaseProduct("pixelstarterpack");
        go.SetActive(false);
        if (go.GetComponent<StarterPack>().bIsBuyStargerPack)
        {
            MainManager main = FindObjectOfType<MainManager>();
            UserProfileManager user = main.GetComponentInChildren<UserProfileManager>();

            user.StarterPackButton.SetActive(true);
        }
    }

    /// <summary>
    /// Works like PurchaseCash, but the row key comes from the clicked object's name.
    /// </summary>
    public void PurchaseCash2(GameObject go)
    {
        int slot = int.Parse(go.name);
        DefineInAppList inApp = Singleton<DBTableManager>.Instance.defineInAppList[slot];
        if (inApp.priceAmountMicros == "0")
        {
            EtceteraAndroid.showAlert("경고", Singleton<DataManager>.Instance.gameData.userGameData.userName + " 고객님\n불법 프로그램이 감지되어 온라인 입장을 금지합니다.\n문제가 계속될 경우 문의를 이용해주세요.", "확인");
        }
        else
        {
            GoogleIAB.purchaseProduct(inApp.productIdentifiers);
        }
    }

    /// <summary>
    /// First step of a scroll purchase: tiers 1 to 3 are plain upgrade scrolls and 4 to 6 are
    /// blessed ones, and OnAlertButtonClicked uses a tier of at most 3 to choose which counter to
    /// add to.
    /// </summary>
    public void PurchaseScroll(string buttonName)
    {
        Singleton<DataManager>.Instance.purchaseType = 2;
        int slot = int.Parse(buttonName);
        DefineProductList product = Singleton<DBTableManager>.Instance.defineProductList[slot];

        string[] buttonNames = new string[2] { "Buy", "Cancel" };
        switch (product.productIdentifiers)
        {
            case "scroll_1101":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Upgrade Scroll x 1", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 1;
                break;
            case "scroll_1102":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Upgrade Scroll x 5", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 2;
                break;
            case "scroll_1103":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Upgrade Scroll x 10", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 3;
                break;
            case "scroll_1201":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Blessed Upgrade Scroll x 1", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 4;
                break;
            case "scroll_1202":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Blessed Upgrade Scroll x 5", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 5;
                break;
            case "scroll_1203":
                EtceteraAndroid.showAlert("Do you want to buy Scroll?", "Blessed Upgrade Scroll x 10", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseScrollType = 6;
                break;
        }
    }

    /// <summary>
    /// First step of an event purchase: tiers 1 to 3 are stored for OnAlertButtonClicked, which
    /// passes tier minus one to MainManager as the event item type, so no price is taken in this
    /// class.
    /// </summary>
    public void PurchaseEvent(string buttonName)
    {
        Singleton<DataManager>.Instance.purchaseType = 3;
        int slot = int.Parse(buttonName);
        DefineProductList product = Singleton<DBTableManager>.Instance.defineProductList[slot];

        string[] buttonNames = new string[2] { "Buy", "Cancel" };
        switch (product.productIdentifiers)
        {
            case "scroll_1101":
                EtceteraAndroid.showAlert("Do you want to buy item?", "a", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseEventType = 1;
                break;
            case "scroll_1102":
                EtceteraAndroid.showAlert("Do you want to buy item?", "a", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseEventType = 2;
                break;
            case "scroll_1103":
                EtceteraAndroid.showAlert("Do you want to buy item?", "a", buttonNames[0], buttonNames[1]);
                Singleton<DataManager>.Instance.purchaseEventType = 3;
                break;
        }
    }
}
