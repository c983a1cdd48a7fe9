/*
 * Loads, holds and saves the player's game record and options as a singleton, and turns equipped
 * gear into combat and reward multipliers. Initialize loads both records through PlayerPrefsPro,
 * fills defaults and sets startMode when a key is missing, then copies rank, wallet and scroll
 * values into gameDataACT and runs a one-time wallet range check. SaveData writes gameDataACT back
 * into gameData before persisting, and does nothing while startMode is set. Time queries add the
 * Time.time elapsed since capture to a stored base DateTime.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// Persisted record; SaveData overwrites its userGameData rank, exp, gold, cash and scroll
    /// fields from gameDataACT, so direct edits to those fields are lost on the next save.
    /// </summary>
    public GameData gameData = new GameData();
    public GameOption gameOption = new GameOption();
    /// <summary>
    /// Working copy of rank, exp, gold, cash and scroll counts, filled by CopyGameData after load
    /// and copied back by ApplyGameData on save.
    /// </summary>
    public UserGameDataACT gameDataACT = new UserGameDataACT();
    public EventItemOption eventItemOption = new EventItemOption();

    // 게임 데이터
    public UserMountInfo gameMountInfo;
    public UserMountLevel gameMountLevel;
    public SelectStage selectStage;
    public string nextScene;
    public bool joinRoom;
    /// <summary>
    /// Set by LoadData when either saved key is missing; while true, SaveData writes nothing, and
    /// nothing in this class clears it.
    /// </summary>
    public bool startMode;
    [HideInInspector]
    public ObscuredInt m_multipleCash = 1;
    public int maxRank;
    public string appVersion;
    public bool showNotice;
    public int productVersion;

    [HideInInspector]
    public byte purchaseType;
    [HideInInspector]
    public byte purchaseGoldType;
    [HideInInspector]
    public byte purchaseScrollType;
    [HideInInspector]
    public byte purchaseEventType;

    /// <summary>
    /// Time.time at the moment m_webTime was captured; GetWebTime adds the seconds elapsed since
    /// then.
    /// </summary>
    private float m_time;
    /// <summary>
    /// MinValue means no base time has been captured yet, which GetWebTime checks for.
    /// </summary>
    private System.DateTime m_webTime = System.DateTime.MinValue;
    /// <summary>
    /// Set only when RefreshWebTime succeeds; once true, later RefreshWebTime calls return true
    /// without refreshing.
    /// </summary>
    public bool bWebTime = false;

    public override void Initialize()
    {
        base.Initialize();

        showNotice = false;

        // Runs before the LoadData calls below, which read through PlayerPrefsPro.
        PlayerPrefsPro.Init("Lanlavio");

        // When a key exists the field is replaced by the deserialized object; otherwise the
        // existing instance is kept, filled with defaults and startMode is set.
        LoadData("gameData", ref gameData);
        LoadData("gameOption", ref gameOption);

        // Every null slot in the loaded event item array gets an empty InvenEvent, so each slot
        // holds an object after load.
        for (int i = 0; i < gameData.userInventory.eventItem.Length; ++i)
        {
            if (gameData.userInventory.eventItem[i] == null)
                gameData.userInventory.eventItem[i] = new InvenEvent();
        }

		// 언어
		Localization.language = gameOption.language;

		// 게임데이터 복사
        CopyGameData();

		// 체크섬 확인
		if(PlayerPrefs.GetInt("CheckSum") != 1)
		{
			// The flag is set before the test, so the wallet check runs once per install even when
			// it flags the player.
			PlayerPrefs.SetInt("CheckSum", 1);
			// Flags a cheater when gold is outside 0 to 9,999,999 or cash outside 0 to 29,999;
			// gold 9,999,999 passes, 10,000,000 fails.
			if( gameData.userGameData.gold < 0 || gameData.userGameData.gold >= 10000000 ||
			gameData.userGameData.cash < 0 || gameData.userGameData.cash >= 30000)
			{
				Debug.Log("Wallet");
				Singleton<AntiCheatManager>.Instance.cheater = true;
				Singleton<AntiCheatManager>.Instance.CheatHistoryAdd("Wallet (" + gameData.userGameData.gold + ", " + gameData.userGameData.cash + ")");
			}
		}
    }

    // 클라우드에 저장
    public bool SaveDataToCloud()
    {
        // Syncs gameDataACT into gameData before serializing; during startMode SaveData returns
        // early, so the uploaded bytes skip that sync.
        SaveData();
        return Singleton<GooglePlayManager>.Instance.SaveDataToCloud(PlayerPrefsPro.ClassToBytes("gameData", gameData));
    }

    // 클라우드불러오기
    public bool LoadDataToCloud()
    {
        // Only forwards to GooglePlayManager and returns its result; nothing here applies loaded
        // data to gameData.
        return Singleton<GooglePlayManager>.Instance.LoadDataToCloud();
    }

    // 데이터 저장
    public void SaveData()
    {
        // On a first run neither gameData nor gameOption is written.
        if (startMode) return;

        // Without this copy-back, the saved wallet and rank would be the values from the last
        // load.
        ApplyGameData();

        PlayerPrefsPro.SetClass("gameData", gameData);
        PlayerPrefsPro.SetClass("gameOption", gameOption);
    }

    // 로컬 데이터 읽기
    void LoadData<T>(string key, ref T obj)
    {
        // Only the two names "gameData" and "gameOption" get defaults when missing; any other
        // missing key just sets startMode.
        if (PlayerPrefsPro.HasKey(key))
        {
            obj = PlayerPrefsPro.GetClass<T>(key);
        }
        else
        {
            startMode = true;
            if (key == "gameData")
                InitMountData();
            if (key == "gameOption")
                InitOptionData(OptionSetting.All);
        }
    }

    // 게임 데이터 복사
    public void CopyGameData()
    {
        // Copies persisted values into the working copy; ApplyGameData reverses this mapping field
        // for field.
        gameDataACT.rank = (int)gameData.userGameData.rank;
        gameDataACT.exp = gameData.userGameData.exp;
        gameDataACT.gold = gameData.userGameData.gold;
        gameDataACT.cash = gameData.userGameData.cash;
        gameDataACT.upgradeScroll = gameData.userGameData.upgradeScroll;
        gameDataACT.blessedUpgradeScroll = gameData.userGameData.blessedUpgradeScroll;
    }

    // 게임 데이터 적용
    void ApplyGameData()
    {
        // Rank is narrowed to byte here, so only values 0 to 255 round-trip unchanged.
        gameData.userGameData.rank = (byte)(int)gameDataACT.rank;
        gameData.userGameData.exp = (int)gameDataACT.exp;
        gameData.userGameData.gold = (int)gameDataACT.gold;
        gameData.userGameData.cash = (int)gameDataACT.cash;
        gameData.userGameData.upgradeScroll = (int)gameDataACT.upgradeScroll;
        gameData.userGameData.blessedUpgradeScroll = (int)gameDataACT.blessedUpgradeScroll;
    }

    // 게임 초기화 데이터
    void InitMountData()
    {
        // 기본 무기 장착
        gameData.userMountInfo.primary = 0;
		// Together with primary above, sets the starting loadout; 0 marks an empty slot, which the
		// Get...Percent methods skip.
		gameData.userMountInfo.secondary = 10020101;
        gameData.userMountInfo.melee = 10030701;
        gameData.userMountInfo.head = 0;
        gameData.userMountInfo.face = 0;
        gameData.userMountInfo.back = 0;
        gameData.userMountInfo.foot = 0;
        gameData.userMountInfo.skin = 30000001;

        // Only the first two consume slots are cleared.
        for(int i = 0; i < 2; ++i)
            gameData.userMountInfo.consume[i] = 0;

        // 스테이지 오픈
        gameData.userStageInfo.openStageEpisode1 = 1;
        // Only episode 1 starts open.
        gameData.userStageInfo.openStageEpisode2 = 0;
        gameData.userStageInfo.openStageEpisode3 = 0;
        gameData.userStageInfo.openStageEpisode4 = 0;
        gameData.userStageInfo.openStageEpisode5 = 0;

		// 기본 무기 획득
        gameData.userInventory.primary.subMachinegun[0].isHave = false;
		// Ownership matches the equipped defaults above: secondary, melee and skin owned, the
		// submachine gun slot not.
		gameData.userInventory.secondary[0].isHave = true;
        gameData.userInventory.melee[0].isHave = true;
        gameData.userInventory.skin[0].isHave = true;

        // 골드 & 캐시
        gameData.userGameData.gold = 0;
		// A fresh save starts with no gold or cash and one ordinary upgrade scroll.
		gameData.userGameData.cash = 0;

        // 업그레이드 스크롤
        gameData.userGameData.upgradeScroll = 1;
        gameData.userGameData.blessedUpgradeScroll = 0;
    }

    /// <summary>
    /// Each group resets when its own type or All is passed, so All resets every group.
    /// </summary>
    public void InitOptionData(OptionSetting type)
    {
        if (type == OptionSetting.Control || type == OptionSetting.All)
        {
            gameOption.sensitivity = 0.7f;
            gameOption.autoFire = true;
            gameOption.leftControl = false;
            gameOption.invertCam = false;
        }
        if(type == OptionSetting.Game || type == OptionSetting.All)
        {
            // Picks the language from the device setting and applies it to Localization right
            // away, as Initialize does after load.
            gameOption.language = GetLanguage(Application.systemLanguage);
            gameOption.showBlood = true;
            gameOption.showDamage = true;
            Localization.language = gameOption.language;
        }
        if(type == OptionSetting.Sound || type == OptionSetting.All)
        {
            gameOption.volumeSFX = 0.85f;
            gameOption.volumeBGM = 0.85f;
        }
    }

    /// <summary>
    /// Only Korean maps to itself; every other system language, English included, yields English.
    /// </summary>
    string GetLanguage(SystemLanguage text)
    {
        switch (text) {
            case SystemLanguage.Korean: return "Korean";
            case SystemLanguage.English: return "English";
            default: return "English";
        }
    }

    /// <summary>
    /// Maps the device language, not its region, to a two-letter code, with UN for languages
    /// without a case; several share a code, e.g. Catalan and Spanish both give ES, and all three
    /// Chinese values give CN.
    /// </summary>
    public string GetCountryCode()
    {
        switch(Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans: return "ZA";
            case SystemLanguage.Arabic: return "SA";
            case SystemLanguage.Basque: return "US";
            case SystemLanguage.Belarusian: return "BY";
            case SystemLanguage.Bulgarian: return "BG";
            case SystemLanguage.Catalan: return "ES";
            case SystemLanguage.Chinese: return "CN";
            case SystemLanguage.Czech: return "CZ";
            case SystemLanguage.Danish: return "DK";
            case SystemLanguage.Dutch: return "BE";
            case SystemLanguage.English: return "US";
            case SystemLanguage.Estonian: return "EE";
            case SystemLanguage.Faroese: return "FO";
            case SystemLanguage.Finnish: return "FI";
            case SystemLanguage.French: return "FR";
            case SystemLanguage.German: return "DE";
            case SystemLanguage.Greek: return "GR";
            case SystemLanguage.Hebrew: return "IL";
            case SystemLanguage.Hungarian: return "HU";
            case SystemLanguage.Icelandic: return "IS";
            case SystemLanguage.Indonesian: return "ID";
            case SystemLanguage.Italian: return "IT";
            case SystemLanguage.Japanese: return "JP";
            case SystemLanguage.Korean: return "KR";
            case SystemLanguage.Latvian: return "LV";
            case SystemLanguage.Lithuanian: return "LT";
            case SystemLanguage.Norwegian: return "NO";
            case SystemLanguage.Polish: return "PL";
            case SystemLanguage.Portuguese: return "PT";
            case SystemLanguage.Romanian: return "RO";
            case SystemLanguage.Russian: return "RU";
            case SystemLanguage.SerboCroatian: return "RS";
            case SystemLanguage.Slovak: return "SK";
            case SystemLanguage.Slovenian: return "SI";
            case SystemLanguage.Spanish: return "ES";
            case SystemLanguage.Swedish: return "SE";
            case SystemLanguage.Thai: return "TH";
            case SystemLanguage.Turkish: return "TR";
            case SystemLanguage.Ukrainian: return "UA";
            case SystemLanguage.Vietnamese: return "VN";
            case SystemLanguage.ChineseSimplified: return "CN";
            case SystemLanguage.ChineseTraditional: return "CN";
            default: return "UN";
        }
    }


    /// 현재 게임 보유중인 에쿱 상자에서 추가된 데미지를 가져온다.
    public float GetAddDamagePercent()
    {
        // Sums option 1 over the equipped head, face, back, foot and skin items, skipping slots
        // set to 0, and returns 1 plus the sum; e.g. bonuses 0.1 and 0.05 give 1.15. A nonzero id
        // missing from defineItem throws KeyNotFoundException.
        List<int> keys = new List<int>();
        keys.Add(gameData.userMountInfo.head);
        keys.Add(gameData.userMountInfo.face);
        keys.Add(gameData.userMountInfo.back);
        keys.Add(gameData.userMountInfo.foot);
        keys.Add(gameData.userMountInfo.skin);

        float data = 0;
        Dictionary<int, DefineItem> define = Singleton<DBTableManager>.Instance.defineItem;
        foreach (int key in keys)
        {
            if (0 == key)
                continue;

            if (define[key].options.ContainsKey(1))
            {
                data += (float)define[key].options[1].value;
            }
        }

        return 1 + data;
    }

    /// 현재 게임 보유중인 에쿱 상자에서 추가된 크리티컬 데미지 비율을 가져온다.
    public float GetAddCriticalDamagePercent()
    {
        // Same slot walk as GetAddDamagePercent but sums option 4 and returns the bare sum, which
        // CalculateCriticalDamagePercent adds to its base.
        List<int> keys = new List<int>();
        keys.Add(gameData.userMountInfo.head);
        keys.Add(gameData.userMountInfo.face);
        keys.Add(gameData.userMountInfo.back);
        keys.Add(gameData.userMountInfo.foot);
        keys.Add(gameData.userMountInfo.skin);

        float data = 0;
        Dictionary<int, DefineItem> define = Singleton<DBTableManager>.Instance.defineItem;
        foreach (int key in keys)
        {
            if (0 == key)
                continue;

            if (define[key].options.ContainsKey(4))
            {
                data += (float)define[key].options[4].value;
            }
        }

        return data;
    }

    /// 현재 게임 보유중인 에쿱 상자에서 추가된 크리티컬 데미지 저항 비율을 가져온다.
    public float GetCriticalDamageResistancePercent()
    {
        // Same slot walk, summing option 5; returns the bare sum with no base.
        List<int> keys = new List<int>();
        keys.Add(gameData.userMountInfo.head);
        keys.Add(gameData.userMountInfo.face);
        keys.Add(gameData.userMountInfo.back);
        keys.Add(gameData.userMountInfo.foot);
        keys.Add(gameData.userMountInfo.skin);

        float data = 0;
        Dictionary<int, DefineItem> define = Singleton<DBTableManager>.Instance.defineItem;
        foreach (int key in keys)
        {
            if (0 == key)
                continue;

            if (define[key].options.ContainsKey(5))
            {
                data += (float)define[key].options[5].value;
            }
        }

        return data;
    }

    /// 현재 게임 보유중인 에쿱 상자에서 추가된 골드 비율을 가져온다.
    public float GetAddGoldPercent()
    {
        // Same slot walk, summing option 6; CaculateAddGoldPercent adds 1 to the result.
        List<int> keys = new List<int>();
        keys.Add(gameData.userMountInfo.head);
        keys.Add(gameData.userMountInfo.face);
        keys.Add(gameData.userMountInfo.back);
        keys.Add(gameData.userMountInfo.foot);
        keys.Add(gameData.userMountInfo.skin);

        float data = 0;
        Dictionary<int, DefineItem> define = Singleton<DBTableManager>.Instance.defineItem;
        foreach (int key in keys)
        {
            if (0 == key)
                continue;

            if (define[key].options.ContainsKey(6))
            {
                data += (float)define[key].options[6].value;
            }
        }

        return data;
    }

    /// 현재 게임 보유중인 에쿱 상자에서 추가된 경험치 비율을 가져온다.
    public float GetAddExpPercent()
    {
        // Same slot walk, summing option 7; CaculateAddExpPercent adds 1 to the result.
        List<int> keys = new List<int>();
        keys.Add(gameData.userMountInfo.head);
        keys.Add(gameData.userMountInfo.face);
        keys.Add(gameData.userMountInfo.back);
        keys.Add(gameData.userMountInfo.foot);
        keys.Add(gameData.userMountInfo.skin);

        float data = 0;
        Dictionary<int, DefineItem> define = Singleton<DBTableManager>.Instance.defineItem;
        foreach (int key in keys)
        {
            if (0 == key)
                continue;

            if (define[key].options.ContainsKey(7))
            {
                data += (float)define[key].options[7].value;
            }
        }

        return data;
    }

    public float CalculateCriticalDamagePercent()
    {
        // Base critical multiplier 1.8 plus the gear bonus; e.g. a 0.2 bonus gives 2.0.
        return 1.8f + GetAddCriticalDamagePercent();
    }

    public float CalculateDamage(float defaultdamage)
    {
        // Scales by the gear multiplier; e.g. 100 base damage with a 0.15 bonus gives 115.
        return defaultdamage * GetAddDamagePercent();
    }

    public float CaculateCriticalDamageResistancePercent()
    {
        // Returns the raw sum with no base added, unlike the gold and exp versions.
        return GetCriticalDamageResistancePercent();
    }

    public float CaculateAddGoldPercent()
    {
        // E.g. a 0.1 gold bonus gives a 1.1 multiplier.
        return 1 + GetAddGoldPercent();
    }

    public float CaculateAddExpPercent()
    {
        return 1 + GetAddExpPercent();
    }


    // 온라인 시간을 갱신한다. 갱신이 실패하면 false, 갱신 성공하면 true
    public bool RefreshWebTime()
    {
        // Once a refresh has succeeded, it is never repeated.
        if (bWebTime)
            return true;

        try
        {
            // GetNetworkTime returns DateTime.Now, the device's local clock, so this path makes no
            // network call.
            m_webTime = GetNetworkTime();
            m_time = Time.time;
            bWebTime = true;
        }
        catch (System.Exception)
        {
			// On failure the base falls back to the device UTC clock, and bWebTime stays false so
			// a later call tries again.
			RefreshWebTimeIsLocalTime();
            return false;
        }

        return true;
    }

	// 로컬 시간을 시간을 넣는다.
	public void RefreshWebTimeIsLocalTime()
	{
		m_webTime = System.DateTime.UtcNow;
		m_time = Time.time;
	}

    public System.DateTime GetWebTime()
    {
        // Captures a base time on first use.
        if (m_webTime == System.DateTime.MinValue)
        {
            RefreshWebTime();
        }

        System.DateTime curTime = new System.DateTime(m_webTime.Ticks);
        // Result is the base plus the Time.time elapsed since capture; e.g. base 12:00:00 captured
        // at Time.time 10 gives 12:00:05 when Time.time is 15.
        return curTime.AddSeconds((double)(Time.time - m_time));
    }

    public static System.DateTime GetNetworkTime()
    {
        return System.DateTime.Now;
    }

    /// <summary>
    /// Reverses the byte order of the low 32 bits of x, e.g. 0x11223344 becomes 0x44332211; higher
    /// bits are dropped.
    /// </summary>
    static uint SwapEndianness(ulong x)
    {
        return (uint)(((x & 0x000000ff) << 24) +
                       ((x & 0x0000ff00) << 8) +
                       ((x & 0x00ff0000) >> 8) +
                       ((x & 0xff000000) >> 24));
    }    
}
