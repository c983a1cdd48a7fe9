/*
 * Loads the game's static tables into in-memory dictionaries and lists when the singleton
 * initializes, and answers block-list lookups for nicknames. Initialize first downloads two plain
 * text lists and waits for each one. It then loads each CSV text asset under Resources/csv and
 * passes it to SimpleCSV.Load with a callback that runs once per row. Each callback skips blank
 * rows through CheckArray, converts fixed column positions with Convert, and adds one record keyed
 * by the first column; several callbacks also append that key to shop, product, in-app or monster
 * lists. Item option rows must load before item rows, because item rows look up their options by
 * index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Every table is a public mutable collection filled by Initialize with Dictionary.Add, so running
/// Initialize again on the same instance would hit the keys already stored and throw
/// ArgumentException.
/// </summary>
public class DBTableManager : Singleton<DBTableManager>
{
	/// <summary>
	/// Item definitions keyed by the first CSV column; each entry's options are already resolved
	/// from refItemOption when it is stored.
	/// </summary>
	public Dictionary<int, DefineItem>			defineItem		= new Dictionary<int, DefineItem>();
	public Dictionary<int, DefineProductList>	defineProductList		= new Dictionary<int, DefineProductList>();

	/// <summary>
	/// The same DefineInAppList objects are stored here by numeric index and in defineInAppListID
	/// by product identifier; one row fills both.
	/// </summary>
	public Dictionary<int, DefineInAppList>		defineInAppList			= new Dictionary<int, DefineInAppList>();
	/// <summary>
	/// Keyed by the product identifier text, so each identifier may appear on only one in-app row.
	/// </summary>
	public Dictionary<string, DefineInAppList>	defineInAppListID		= new Dictionary<string, DefineInAppList>();
	public bool									haveInAppList;

	public Dictionary<int, DefineAddStats>		defineAddStats			= new Dictionary<int, DefineAddStats>();
	public Dictionary<int, DefineMonster>		defineMonster			= new Dictionary<int, DefineMonster>();
	public Dictionary<int, DefineStage>			defineStage				= new Dictionary<int, DefineStage>();

	/// <summary>
	/// Byte keys limit these indices to 0..255; a larger value in the first column makes
	/// Convert.ToByte throw OverflowException.
	/// </summary>
	public Dictionary<byte, DefineDropRate>		defineDropRate			= new Dictionary<byte, DefineDropRate>();
	public Dictionary<byte, DefineDifficult>	defineDifficult			= new Dictionary<byte, DefineDifficult>();
	public Dictionary<int, DefineMapInfo>		defineMapInfo				= new Dictionary<int, DefineMapInfo>();
	/// <summary>
	/// Exact nicknames from the downloaded block-user list, with carriage returns removed;
	/// CheckBlockList reads it.
	/// </summary>
	public List<string> defineBlockList = new List<string>();
    
    /// <summary>
    /// First-column entries of the second downloaded list, each with carriage returns removed.
    /// </summary>
    public List<string> luckypatcherList = new List<string>();

	/// <summary>
	/// Option records keyed by option index; DefineItem rows resolve their option indices against
	/// this table, which is why it loads first.
	/// </summary>
	public Dictionary<int, RefItemOption> refItemOption	= new Dictionary<int, RefItemOption>();
	public Dictionary<int, RefWeapon>	refWeapon		= new Dictionary<int, RefWeapon>();
	public Dictionary<int, RefDefense>	refDefense		= new Dictionary<int, RefDefense>();
	public Dictionary<int, RefSkin>		refSkin			= new Dictionary<int, RefSkin>();
	public Dictionary<int, RefConsume>	refConsume		= new Dictionary<int, RefConsume>();
	public Dictionary<int, RefScroll>	refScroll		= new Dictionary<int, RefScroll>();
	public Dictionary<byte, RefRankTable>	refRankTable		= new Dictionary<byte, RefRankTable>();
	public Dictionary<byte, RefMissionType>	refMissionType		= new Dictionary<byte, RefMissionType>();
	
	/// <summary>
	/// Three tables with the same row layout, filled by the shared AddDictionaryMapDefault from
	/// three different CSV files and keyed by map index.
	/// </summary>
	public Dictionary<int, RefMapDefaultItem>	refMapDefaultItem		= new Dictionary<int, RefMapDefaultItem>();
	public Dictionary<int, RefMapDefaultItem>	refMapDefaultItem_red	= new Dictionary<int, RefMapDefaultItem>();
	public Dictionary<int, RefMapDefaultItem>	refMapDefaultItem_blue	= new Dictionary<int, RefMapDefaultItem>();

	/// <summary>
	/// Used as sets: only the keys matter, and each value stored is true; one CSV row can list
	/// several ids.
	/// </summary>
	public Dictionary<int, bool>				refNewItem		= new Dictionary<int, bool>();
	public Dictionary<int, bool>				refNewMap		= new Dictionary<int, bool>();
	public Dictionary<int, bool>				refEventItem	= new Dictionary<int, bool>();

	/// <summary>
	/// Index lists built during loading, kept in CSV row order: ToShopList fills the shop lists by
	/// item and part type, and ToProductList and ToInAppList fill the product and gem lists.
	/// </summary>
	public List<int>					shopPrimary			= new List<int>();
	public List<int>					shopSecondary		= new List<int>();
	public List<int>					shopMelee			= new List<int>();
	public List<int>					shopHead			= new List<int>();
	public List<int>					shopFace			= new List<int>();
	public List<int>					shopBack			= new List<int>();
	public List<int>					shopFoot			= new List<int>();
	public List<int>					shopSkin			= new List<int>();
	public List<int>					shopBomb			= new List<int>();
	public List<int>					shopMedical			= new List<int>();
	public List<int>					productEvent		= new List<int>();
	public List<int>					productScroll		= new List<int>();
	public List<int>					productGold			= new List<int>();
	public List<int>					inAppGem			= new List<int>();

    /// <summary>
    /// Monster ids grouped by episode: slot 0 holds episode 1 and slot 4 holds episode 5, filled by
    /// ToMonsterList.
    /// </summary>
    public MonsterRate[] monsterRate = new MonsterRate[5];

    public DBTableManager()
	{
	}

	/// <summary>
	/// Must finish before any table is read; every step blocks until it is done, so all tables are
	/// complete when the method returns.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		TextAsset csvFile = null;
		
		// Both downloads run first and wait for completion, so block-list checks work as soon as
		// Initialize returns.
		BlockListDownload();

        LuckyPatcherListDownload();

		// 순서 문제로 가장 먼저 해야할것.
		csvFile = Resources.Load("csv/Ref_ItemOption") as TextAsset;
		// Resources.Load returns null for a missing path, and the as cast gives null for a
		// non-text asset, so csvFile can be null when it reaches SimpleCSV.Load.
		SimpleCSV.Load( csvFile, AddDictionaryRefItemOption );

		//===============Define_ item 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_Item") as TextAsset;
		// Item rows depend on refItemOption loaded above; an option index missing there is logged
		// and dropped rather than stopping the load.
		SimpleCSV.Load( csvFile, AddDictionaryDefineItem );

		//===============Define_ ProductList 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_ProductList") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineProductList );

		//===============Define_ InAppList 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_InAppList") as TextAsset;
		// In-app rows fill two dictionaries and inAppGem in a single pass.
		SimpleCSV.Load( csvFile, AddDictionaryDefineInAppList );

		//===============Define_ AddStats 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_AddStats") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineAddStats );

		//===============Define_ Monster 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_Monster") as TextAsset;
		// Monster rows index monsterRate by episode, so every monster's episode has to be between
		// 1 and 5.
		SimpleCSV.Load( csvFile, AddDictionaryDefineMonster );

		//===============Define_ Stage 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_Stage") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineStage );

		//===============Define_ DropRate 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_DropRate") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineDropRate );

		//===============Define_ Difficult 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_Difficult") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineDifficult );

		//===============Define_ MapInfo 로딩
		//-------------------------------
		csvFile = Resources.Load("csv/Define_MapInfo") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryDefineMapInfo );
		
		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_Weapon") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefWeapon );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_Defense") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefDefense );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_Skin") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefSkin );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_Consume") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefConsume );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_Scroll") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefScroll );
		
		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_RankTable") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefRankTable );
		
		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_MissionType") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefMissionType );
		
		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_NewItem") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefNewItem );
		
		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_NewMap") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefNewMap );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_EventItem") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefEventItem );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_MapDefaultItem") as TextAsset;
		// Three files of default map loadouts share one parser and differ only in the dictionary
		// they fill.
		SimpleCSV.Load( csvFile, AddDictionaryRefMapDefaultItem );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_MapDefaultItem_red") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefMapDefaultItem_red );

		//===============
		//-------------------------------
		csvFile = Resources.Load("csv/Ref_MapDefaultItem_blue") as TextAsset;
		SimpleCSV.Load( csvFile, AddDictionaryRefMapDefaultItem_blue );
    }

    // 루키패쳐 차단 유저
    private void LuckyPatcherListDownload() {
        // Spins on isDone until the request finishes, holding the calling thread for the whole
        // download so the list is complete before the CSV tables start loading.
        WWW download = new WWW("https://data.example/PixelArmsEX/CheckCrack/LuckyPatcher.csv");
        while (!download.isDone) { }
        // The downloaded text goes through the same per-row callback mechanism used for the text
        // assets.
        SimpleCSV.Load(download.text, AddListLuckyPatcher);
    }

    /// <summary>
    /// Keeps only the first field of each row and skips rows with no fields or an empty first
    /// field; a row ["abc\r"] adds "abc".
    /// </summary>
    private void AddListLuckyPatcher(string[] str)
    {
        if (str == null || str.Length == 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(str[0]))
        {
            return;
        }
        // Removing "\r" strips the carriage return left by Windows line endings, so later
        // comparisons see the bare text.
        luckypatcherList.Add(str[0].Replace("\r", string.Empty));
    }
    // Blocklist user download
	private void BlockListDownload()
	{
        WWW download = new WWW("https://data.example/PixelArmsEX/Def_blockuser.csv");

        // Busy-waits the same way as LuckyPatcherListDownload, so defineBlockList is filled once
        // this method returns.
        while(!download.isDone) {}
        SimpleCSV.Load(download.text, AddListDefBlockList);
	}

    /// <summary>
    /// Uses the same first-column rule as AddListLuckyPatcher but fills defineBlockList.
    /// </summary>
    private void AddListDefBlockList(string[] str)
    {
        if (str == null || str.Length == 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(str[0]))
        {
            return;
        }
        defineBlockList.Add(str[0].Replace("\r", string.Empty));
    }

	/// <summary>
	/// Blocklist의 목록 중에 닉네임이 포함되어 있다면 false 리턴입니다.
	/// </summary>
	/// <returns><c>true</c>, if block list was checked, <c>false</c> otherwise.</returns>
	/// <param name="nickname">Nickname.</param>
	public bool CheckBlockList(string nickname)
	{		
		// A linear scan: cost grows with the list length, and an empty list lets every nickname
		// pass.
		foreach (var s in defineBlockList)
		{
			// With ignoreCase false the match is case-sensitive, so if "Tom" is listed, "tom"
			// returns true and "Tom" returns false.
			if (String.Compare(nickname, s, false) == 0)
			{
				return false;
			}
		}

		return true;
	}
	
    /// <summary>
    /// Columns: 0 index, 1 option type, 2 value, 3 and 4 two description texts.
    /// </summary>
    void AddDictionaryRefItemOption(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		RefItemOption refData = new RefItemOption();

		refData.idx				= Convert.ToInt32(str[0]);
		refData.optionType		= Convert.ToInt32(str[1]);
		// The CSV number is stored as a fraction, so 15 becomes 0.15.
		refData.value			= Convert.ToSingle(str[2]) * 0.01f;
		refData.desc			= new ObscuredString[2];
		refData.desc[0]			= (ObscuredString)str[3];
		refData.desc[1]			= (ObscuredString)str[4];

		// Keyed by idx; a repeated index throws ArgumentException from Dictionary.Add.
		refItemOption.Add((int)refData.idx, refData);
	}

	/// <summary>
	/// Weapon row: 0 index, 1 damage, 2 distance, 3 attacks per second, 4 and 5 clip and spare
	/// bullets, 6 to 11 recoil and HIP values, 12 maxCount, 13 to 22 ten level values.
	/// </summary>
	void AddDictionaryRefWeapon(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int idx				= Convert.ToInt32(str[0]);
		int damage			= Convert.ToInt32(str[1]);
		float distance		= Convert.ToSingle(str[2]);
		float attackPerSec	= Convert.ToSingle(str[3]);
		int bulletPerClip	= Convert.ToInt32(str[4]);
		int bulletLeft		= Convert.ToInt32(str[5]);
		float kickUpside	= Convert.ToSingle(str[6]);
		float kickSideways	= Convert.ToSingle(str[7]);
		float baseHIP		= Convert.ToSingle(str[8]);
		float maxHIP		= Convert.ToSingle(str[9]);
		float increaseTime	= Convert.ToSingle(str[10]);
		float decreaseTime	= Convert.ToSingle(str[11]);

		// Convert.ToByte accepts 0..255 and throws OverflowException outside that range.
		byte maxCount		= Convert.ToByte(str[12]);

		int lv0				= Convert.ToInt32(str[13]);
		int lv1				= Convert.ToInt32(str[14]);
		int lv2				= Convert.ToInt32(str[15]);
		int lv3				= Convert.ToInt32(str[16]);
		int lv4				= Convert.ToInt32(str[17]);
		int lv5				= Convert.ToInt32(str[18]);
		int lv6				= Convert.ToInt32(str[19]);
		int lv7				= Convert.ToInt32(str[20]);
		int lv8				= Convert.ToInt32(str[21]);
		int lv9				= Convert.ToInt32(str[22]);
		
		// The array length comes from maxCount, but all ten level values are written below, so a
		// row loads only when maxCount is at least 10; slots past index 9 stay 0.
		ObscuredInt[] lv	= new ObscuredInt[maxCount];

		lv[0]		= (ObscuredInt)lv0;
		lv[1]		= (ObscuredInt)lv1;
		lv[2]		= (ObscuredInt)lv2;
		lv[3]		= (ObscuredInt)lv3;
		lv[4]		= (ObscuredInt)lv4;
		lv[5]		= (ObscuredInt)lv5;
		lv[6]		= (ObscuredInt)lv6;
		lv[7]		= (ObscuredInt)lv7;
		lv[8]		= (ObscuredInt)lv8;
		lv[9]		= (ObscuredInt)lv9;

		//===============
		refWeapon.Add(idx, new RefWeapon()
		{
			damage			= damage,
			distance		= distance,
			attackPerSec	= attackPerSec,
			bulletPerClip	= bulletPerClip,
			bulletLeft		= bulletLeft,
			kickUpside		= kickUpside,
			kickSideways	= kickSideways,
			baseHIP			= baseHIP,
			maxHIP			= maxHIP,
			increaseTime	= increaseTime,
			decreaseTime	= decreaseTime,

			lv				= lv
		});

	}

	/// <summary>
	/// Defense row: 0 index, 1 defense, 2 maxCount, 3 to 6 up to four add counts, 7 level-array
	/// length, 8 to 17 ten level values.
	/// </summary>
	void AddDictionaryRefDefense(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int idx			= Convert.ToInt32(str[0]);
		int defense	= Convert.ToInt32(str[1]);
		
		byte maxCount	= Convert.ToByte(str[2]);

		int addCount0	= Convert.ToInt32(str[3]);
		int addCount1	= Convert.ToInt32(str[4]);
		int addCount2	= Convert.ToInt32(str[5]);
		int addCount3	= Convert.ToInt32(str[6]);

		// Read as a byte, widened to int and used as the length of lv; ten values are written into
		// lv, so this too must be at least 10.
		int option		= Convert.ToByte(str[7]);

		int lv0			= Convert.ToInt32(str[8]);
		int lv1			= Convert.ToInt32(str[9]);
		int lv2			= Convert.ToInt32(str[10]);
		int lv3			= Convert.ToInt32(str[11]);
		int lv4			= Convert.ToInt32(str[12]);
		int lv5			= Convert.ToInt32(str[13]);
		int lv6			= Convert.ToInt32(str[14]);
		int lv7			= Convert.ToInt32(str[15]);
		int lv8			= Convert.ToInt32(str[16]);
		int lv9			= Convert.ToInt32(str[17]);

		// Only the first min(maxCount, 4) slots get CSV values: maxCount 2 gives [col3, col4] and
		// ignores columns 5 and 6, while maxCount 6 leaves slots 4 and 5 at 0.
		int[] addCount	= new int[maxCount];

		if (maxCount >= 1) addCount[0] = addCount0;
		if (maxCount >= 2) addCount[1] = addCount1;
		if (maxCount >= 3) addCount[2] = addCount2;
		if (maxCount >= 4) addCount[3] = addCount3;

		ObscuredInt[] lv	= new ObscuredInt[option];

		lv[0]		= (ObscuredInt)lv0;
		lv[1]		= (ObscuredInt)lv1;
		lv[2]		= (ObscuredInt)lv2;
		lv[3]		= (ObscuredInt)lv3;
		lv[4]		= (ObscuredInt)lv4;
		lv[5]		= (ObscuredInt)lv5;
		lv[6]		= (ObscuredInt)lv6;
		lv[7]		= (ObscuredInt)lv7;
		lv[8]		= (ObscuredInt)lv8;
		lv[9]		= (ObscuredInt)lv9;
		
		//===============
		refDefense.Add(idx, new RefDefense()
		{
			defense		= defense,
			addOption	= addCount,
			lv			= lv
		});

	}

	/// <summary>
	/// Skin row: 0 index, 1 health, 2 maxCount, 3 to 6 add counts filled by the same min(maxCount,
	/// 4) rule as defense rows.
	/// </summary>
	void AddDictionaryRefSkin(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int idx			= Convert.ToInt32(str[0]);
		int health		= Convert.ToInt32(str[1]);
		
		byte maxCount	= Convert.ToByte(str[2]);

		int addCount0	= Convert.ToInt32(str[3]);
		int addCount1	= Convert.ToInt32(str[4]);
		int addCount2	= Convert.ToInt32(str[5]);
		int addCount3	= Convert.ToInt32(str[6]);

		//===============
		int[] addCount	= new int[maxCount];

		if (maxCount >= 1) addCount[0] = addCount0;
		if (maxCount >= 2) addCount[1] = addCount1;
		if (maxCount >= 3) addCount[2] = addCount2;
		if (maxCount >= 4) addCount[3] = addCount3;

		//===============
		refSkin.Add(idx, new RefSkin()
		{
			health		= health,
			addOption	= addCount
		});

	}

	/// <summary>
	/// Consume row: 0 index, 1 recovery amount (stored as refValue), 2 buy price, 3 maxCount, 4 to
	/// 13 ten level values, 14 to 23 ten upgrade prices.
	/// </summary>
	void AddDictionaryRefConsume(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int idx			= Convert.ToInt32(str[0]);
		int recover		= Convert.ToInt32(str[1]);
		int buyPrice	= Convert.ToInt32(str[2]);

		byte maxCount	= Convert.ToByte(str[3]);

		int lv0			= Convert.ToInt32(str[4]);
		int lv1			= Convert.ToInt32(str[5]);
		int lv2			= Convert.ToInt32(str[6]);
		int lv3			= Convert.ToInt32(str[7]);
		int lv4			= Convert.ToInt32(str[8]);
		int lv5			= Convert.ToInt32(str[9]);
		int lv6			= Convert.ToInt32(str[10]);
		int lv7			= Convert.ToInt32(str[11]);
		int lv8			= Convert.ToInt32(str[12]);
		int lv9			= Convert.ToInt32(str[13]);
		int price0	= Convert.ToInt32(str[14]);
		int price1	= Convert.ToInt32(str[15]);
		int price2	= Convert.ToInt32(str[16]);
		int price3	= Convert.ToInt32(str[17]);
		int price4	= Convert.ToInt32(str[18]);
		int price5	= Convert.ToInt32(str[19]);
		int price6	= Convert.ToInt32(str[20]);
		int price7	= Convert.ToInt32(str[21]);
		int price8	= Convert.ToInt32(str[22]);
		int price9	= Convert.ToInt32(str[23]);

		//===============
		ObscuredInt[] lv	= new ObscuredInt[maxCount];

		lv[0]		= (ObscuredInt)lv0;
		lv[1]		= (ObscuredInt)lv1;
		lv[2]		= (ObscuredInt)lv2;
		lv[3]		= (ObscuredInt)lv3;
		lv[4]		= (ObscuredInt)lv4;
		lv[5]		= (ObscuredInt)lv5;
		lv[6]		= (ObscuredInt)lv6;
		lv[7]		= (ObscuredInt)lv7;
		lv[8]		= (ObscuredInt)lv8;
		lv[9]		= (ObscuredInt)lv9;

		// lv and upPrice both take maxCount as their length, and ten entries are written into
		// each.
		ObscuredInt[] upPrice	= new ObscuredInt[maxCount];

		upPrice[0]		= (ObscuredInt)price0;
		upPrice[1]		= (ObscuredInt)price1;
		upPrice[2]		= (ObscuredInt)price2;
		upPrice[3]		= (ObscuredInt)price3;
		upPrice[4]		= (ObscuredInt)price4;
		upPrice[5]		= (ObscuredInt)price5;
		upPrice[6]		= (ObscuredInt)price6;
		upPrice[7]		= (ObscuredInt)price7;
		upPrice[8]		= (ObscuredInt)price8;
		upPrice[9]		= (ObscuredInt)price9;

		//===============
		refConsume.Add(idx, new RefConsume()
		{
			refValue	= recover,
			buyPrice	= buyPrice,

			lv			= lv,
			price		= upPrice,
		});

	}

	/// <summary>
	/// Scroll row: columns 1 to 10 become up1 to up10 and columns 11 to 20 become dw1 to dw10, each
	/// a byte from 0 to 255.
	/// </summary>
	void AddDictionaryRefScroll(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int idx	= Convert.ToInt32(str[0]);
		
		byte up1	= Convert.ToByte(str[1]);
		byte up2	= Convert.ToByte(str[2]);
		byte up3	= Convert.ToByte(str[3]);
		byte up4	= Convert.ToByte(str[4]);
		byte up5	= Convert.ToByte(str[5]);
		byte up6	= Convert.ToByte(str[6]);
		byte up7	= Convert.ToByte(str[7]);
		byte up8	= Convert.ToByte(str[8]);
		byte up9	= Convert.ToByte(str[9]);
		byte up10	= Convert.ToByte(str[10]);

		byte dw1	= Convert.ToByte(str[11]);
		byte dw2	= Convert.ToByte(str[12]);
		byte dw3	= Convert.ToByte(str[13]);
		byte dw4	= Convert.ToByte(str[14]);
		byte dw5	= Convert.ToByte(str[15]);
		byte dw6	= Convert.ToByte(str[16]);
		byte dw7	= Convert.ToByte(str[17]);
		byte dw8	= Convert.ToByte(str[18]);
		byte dw9	= Convert.ToByte(str[19]);
		byte dw10	= Convert.ToByte(str[20]);

		//===============
		refScroll.Add(idx, new RefScroll()
		{
			up1		= up1,
			up2		= up2,
			up3		= up3,
			up4		= up4,
			up5		= up5,
			up6		= up6,
			up7		= up7,
			up8		= up8,
			up9		= up9,
			up10	= up10,

			dw1		= dw1,
			dw2		= dw2,
			dw3		= dw3,
			dw4		= dw4,
			dw5		= dw5,
			dw6		= dw6,
			dw7		= dw7,
			dw8		= dw8,
			dw9		= dw9,
			dw10	= dw10,
		});

	}

    /// <summary>
    /// Keyed by rankIdx in column 0, which is separate from the rank value in column 1; needed exp
    /// and the gold and gem rewards follow.
    /// </summary>
    void AddDictionaryRefRankTable(string[] str)
    {
		if (CheckArray(str) == true)
		{
			return;
		}

		byte rankIdx		= Convert.ToByte(str[0]);
		byte rank           = Convert.ToByte(str[1]);
        int needExp			= Convert.ToInt32(str[2]);
		int rewardGold      = Convert.ToInt32(str[3]);
		int rewardGem       = Convert.ToInt32(str[4]);

		//===============
		refRankTable.Add(rankIdx, new RefRankTable()
		{
			rank		= rank,
			needExp		= needExp,
			rewardGold	= rewardGold,
			rewardGem	= rewardGem
		});
    }

	/// <summary>
	/// Columns: 0 byte index, 1 object name, 2 to 4 HP for easy, normal and hard.
	/// </summary>
	void AddDictionaryRefMissionType(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		byte idx		= Convert.ToByte(str[0]);
		string objName     = Convert.ToString(str[1]);
		int easyHP			= Convert.ToInt32(str[2]);
		int normalHP      = Convert.ToInt32(str[3]);
		int hardHP       = Convert.ToInt32(str[4]);

		//===============
		refMissionType.Add(idx, new RefMissionType()
		                   {
			objName	= objName,
			easyHP		= easyHP,
			normalHP	= normalHP,
			hardHP		= hardHP
		});
	}

	/// <summary>
	/// Column 0 holds a count n and columns 1 to n hold ids, so "3,10,11,12" adds keys 10, 11 and
	/// 12; an id repeated anywhere in the file throws on Add.
	/// </summary>
	void AddDictionaryRefNewItem(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		byte length		= Convert.ToByte(str[0]);

		// Reads columns 1 through length inclusive; a count larger than the row's number of fields
		// throws IndexOutOfRangeException.
		for (int i = 1; i <= length; ++i)
		{
			int index		= Convert.ToInt32(str[i]);
			refNewItem.Add(index, true);
		}
	}

	/// <summary>
	/// Uses the same count-then-ids layout as AddDictionaryRefNewItem and fills refNewMap.
	/// </summary>
	void AddDictionaryRefNewMap(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		byte length		= Convert.ToByte(str[0]);

		for (int i = 1; i <= length; ++i)
		{
			int index		= Convert.ToInt32(str[i]);
			refNewMap.Add(index, true);
		}
	}

	/// <summary>
	/// Uses the same count-then-ids layout and fills refEventItem.
	/// </summary>
	void AddDictionaryRefEventItem(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		byte length		= Convert.ToByte(str[0]);

		for (int i = 1; i <= length; ++i)
		{
			int index		= Convert.ToInt32(str[i]);
			refEventItem.Add(index, true);
		}
	}

	/// <summary>
	/// Shared parser for the three map default tables; the caller chooses the target dictionary.
	/// </summary>
	void AddDictionaryMapDefault(string[] str, Dictionary<int, RefMapDefaultItem> dic)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		RefMapDefaultItem refData = new RefMapDefaultItem();
int idx = 0;
		refData.mapIndex		= Convert.ToInt32(str[idx++]);
// Column 1 is skipped. The remaining fields are read in order: 2 to 6 are the primary, secondary,
// melee, grenade and painkiller ids, 7 to 11 the head, face, back, foot and skin ids, and 12 to 20
// nine levels, with no level for skin.
idx++;

		refData.primary			= Convert.ToInt32(str[idx++]);
		refData.secondary		= Convert.ToInt32(str[idx++]);
		refData.melee			= Convert.ToInt32(str[idx++]);
		refData.grenade			= Convert.ToInt32(str[idx++]);
		refData.painkiller		= Convert.ToInt32(str[idx++]);

		refData.head			= Convert.ToInt32(str[idx++]);
		refData.face			= Convert.ToInt32(str[idx++]);
		refData.back			= Convert.ToInt32(str[idx++]);
		refData.foot			= Convert.ToInt32(str[idx++]);
		refData.skin			= Convert.ToInt32(str[idx++]);

		refData.primary_level	= Convert.ToByte(str[idx++]);
		refData.secondary_level	= Convert.ToByte(str[idx++]);
		refData.melee_level		= Convert.ToByte(str[idx++]);
		refData.grenade_level	= Convert.ToByte(str[idx++]);
		refData.painkiller_level= Convert.ToByte(str[idx++]);

		refData.head_level		= Convert.ToByte(str[idx++]);
		refData.face_level		= Convert.ToByte(str[idx++]);
		refData.back_level		= Convert.ToByte(str[idx++]);
		refData.foot_level		= Convert.ToByte(str[idx++]);

		// Keyed by mapIndex; each of the three dictionaries rejects a repeated map index
		// separately.
		dic.Add((int)refData.mapIndex, refData);
	}

	/// <summary>
	/// These wrappers give SimpleCSV.Load a one-argument callback bound to a specific dictionary.
	/// </summary>
	void AddDictionaryRefMapDefaultItem(string[] str)
	{
		AddDictionaryMapDefault(str, refMapDefaultItem);
	}

	void AddDictionaryRefMapDefaultItem_blue(string[] str)
	{
		AddDictionaryMapDefault(str, refMapDefaultItem_blue);
	}

	void AddDictionaryRefMapDefaultItem_red(string[] str)
	{
		AddDictionaryMapDefault(str, refMapDefaultItem_red);
	}

	//=====================================================

	void AddDictionaryDefineItem(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		// Item row: 0 index, 1 item type, 2 part type, 3 weapon class, 4 slot, 5 buy type, 6
		// price, 7 object name, 8 shop flag, 9 option count n, then n option indices starting at
		// column 10.
		DefineItem dfItem	= new DefineItem();

		//===============
		int idx			= Convert.ToInt32(str[0]);//===============
		dfItem.itemType		= Convert.ToByte(str[1]);
		dfItem.partType		= Convert.ToByte(str[2]);
		dfItem.weaponClass	= Convert.ToByte(str[3]);
		dfItem.slotNum		= Convert.ToByte(str[4]);
		dfItem.buyType		= Convert.ToByte(str[5]);
		dfItem.buyPrice		= (ObscuredInt)Convert.ToInt32(str[6]);
		dfItem.objName		= Convert.ToString(str[7].Trim());
		// Convert.ToBoolean on a string accepts "True" or "False" in any letter case and throws
		// FormatException for values such as "1".
		bool useShop		= Convert.ToBoolean(str[8]);

		int optionCount		= Convert.ToInt32(str[9]);

		//===============
		dfItem.options		= new Dictionary<int, RefItemOption>();
		// With optionCount 2 and 5 and 9 in columns 10 and 11, the loop looks up refItemOption[5]
		// and refItemOption[9].
		for (int i = 0; i < optionCount; i++)
		{
			int optionIdx		= Convert.ToInt32(str[(10 + i)]);

			if (refItemOption.ContainsKey(optionIdx) == false)
			{
				Debug.LogError("refItemOption Index error: " + optionIdx);
				continue;
			}

			// Options are keyed by option type rather than index, so two indices of the same type
			// in one row throw ArgumentException.
			dfItem.options.Add((int)refItemOption[optionIdx].optionType, refItemOption[optionIdx]);
		}

		//===============
		defineItem.Add(idx, dfItem);

		// The id joins a shop list only after the item is stored, and only when the shop flag is
		// set.
		if (useShop == true)
		{
			ToShopList(idx, dfItem.itemType, dfItem.partType);
		}

	}

	/// <summary>
	/// Product row: 0 index, 1 item type, 2 slot, 3 store identifier, 4 amount, 5 buy type, 6
	/// price, 7 trimmed object name; ToProductList then files the index by item type.
	/// </summary>
	void AddDictionaryDefineProductList(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int		idx					= Convert.ToInt32(str[0]);
		byte	itemType			= Convert.ToByte(str[1]);
		byte	slotNum				= Convert.ToByte(str[2]);
		string	productIdentifiers	= Convert.ToString(str[3]);
		int		amount				= Convert.ToInt32(str[4]);
		byte	buyType				= Convert.ToByte(str[5]);
		int		buyPrice			= Convert.ToInt32(str[6]);
		string	objName				= Convert.ToString(str[7].Trim());

		defineProductList.Add(	idx, 
								new DefineProductList()
								{									
									itemType			= itemType,
									slotNum				= slotNum,
									productIdentifiers	= productIdentifiers,
									amount				= amount,
									buyType				= buyType,
									buyPrice			= buyPrice,
									objName				= objName
								}
							);

		ToProductList(idx, itemType);
	}

	/// <summary>
	/// In-app row: 0 index, 1 store type, 2 slot, 3 identifier, 4 name, 5 amount, 6 bonus, 7
	/// currency code, 8 price, 9 micros, 10 object name; the price fields stay text.
	/// </summary>
	void AddDictionaryDefineInAppList(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int		idx					= Convert.ToInt32(str[0]);
		byte	storeType			= Convert.ToByte(str[1]);
		byte	slotNum				= Convert.ToByte(str[2]);
		string	productIdentifiers	= Convert.ToString(str[3]);
		string	productName			= Convert.ToString(str[4]);
		int		amount				= Convert.ToInt32(str[5]);
		int		bonus				= Convert.ToInt32(str[6]);
		string	currencyCode		= Convert.ToString(str[7]);
		string	price				= Convert.ToString(str[8]);
		string	priceAmountMicros	= Convert.ToString(str[9]);
		string	objName				= Convert.ToString(str[10].Trim());

		DefineInAppList dataIAP = new DefineInAppList()
		{									
			storeType				= storeType,
			slotNum					= slotNum,
			productIdentifiers		= productIdentifiers,
			productName				= productName,
			amount					= amount,
			bonus					= bonus,
			currencyCode			= currencyCode,
			price					= price,
			priceAmountMicros		= priceAmountMicros,
			objName					= objName
		};

		// Both dictionaries hold the same object, so a change made through one shows through the
		// other.
		defineInAppList.			Add(idx,						dataIAP);
		// If a product identifier repeats, this Add throws after the numeric entry for that row
		// has already been added.
		defineInAppListID.			Add(dataIAP.productIdentifiers,	dataIAP);

		ToInAppList(idx, storeType);
	}

	/// <summary>
	/// The CSV item type and unit type become statsType and addType; amount is a byte, so it ranges
	/// from 0 to 255.
	/// </summary>
	void AddDictionaryDefineAddStats(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int		idx			= Convert.ToInt32(str[0]);
		byte	itemType	= Convert.ToByte(str[1]);
		byte	unitType	= Convert.ToByte(str[2]);
		byte	amount		= Convert.ToByte(str[3]);
		string	desc		= Convert.ToString(str[4]);

		defineAddStats.Add(idx, new DefineAddStats()
		{									
			statsType		= itemType,
			addType			= unitType,
			amount			= amount,
			desc			= desc
		});
	}

	/// <summary>
	/// Monster row: 0 index, 1 episode, 2 monster type, 3 object name, 4 exp, 5 health, 6 damage, 7
	/// gold as a byte.
	/// </summary>
	void AddDictionaryDefineMonster(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int		idx			= Convert.ToInt32(str[0]);
		byte	episode		= Convert.ToByte(str[1]);
		byte	monsterType	= Convert.ToByte(str[2]);
		string	objName		= Convert.ToString(str[3]);
		int		exp			= Convert.ToInt32(str[4]);
		int		health		= Convert.ToInt32(str[5]);
		int		damage		= Convert.ToInt32(str[6]);
		byte	gold		= Convert.ToByte(str[7]);

		defineMonster.Add(idx, new DefineMonster()
		{									
			episode		= episode,
			monsterType	= monsterType,
			objName		= objName,
			exp			= exp,
			health		= health,
			damage		= damage,
			gold		= gold
		});

		// Runs after the dictionary entry is added, so a bad episode throws with the monster
		// already in defineMonster.
		ToMonsterList(idx, episode, monsterType);
	}

	/// <summary>
	/// Stage row, columns 0 to 20: type, episode, stage number, mission, spawn and chance bytes,
	/// boss flag, four float multipliers, three rewards, required stage, scene name, description
	/// and rank.
	/// </summary>
	void AddDictionaryDefineStage(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		int		idx				= Convert.ToInt32(str[0]);
		byte	gameType		= Convert.ToByte(str[1]);
		byte	episode			= Convert.ToByte(str[2]);
		byte	stageNum		= Convert.ToByte(str[3]);
		byte	missionType		= Convert.ToByte(str[4]);
		byte	generation		= Convert.ToByte(str[5]);
		byte	spawnLength		= Convert.ToByte(str[6]);
		byte	baseChance		= Convert.ToByte(str[7]);
		byte	bossChance		= Convert.ToByte(str[8]);
		// Column 9 is parsed as a byte first, so "0" gives false and any other number from 0 to
		// 255 gives true; text such as "true" throws FormatException.
		bool	bigBoss			= Convert.ToBoolean(byte.Parse(str[9]));
		float	damage			= Convert.ToSingle(str[10]);
		float	health			= Convert.ToSingle(str[11]);
		// float.Parse and Convert.ToSingle both use the current culture's number format, so the
		// decimal separator in the CSV must match it.
		float	gold			= float.Parse(Convert.ToString(str[12]));
		float	exp				= float.Parse(Convert.ToString(str[13]));
		int		reward1			= Convert.ToInt32(str[14]);
		int		reward2			= Convert.ToInt32(str[15]);
		int		reward3			= Convert.ToInt32(str[16]);
		byte	reqStage		= Convert.ToByte(str[17]);
		string	sceneName		= Convert.ToString(str[18]);
		string	desc			= Convert.ToString(str[19].Trim());
		int		inrank			= Convert.ToInt32(str[20]);

		//===============
		defineStage.Add(idx, new DefineStage()
		{									
			gameType		= gameType,	
			episode			= episode,	
			stageNum		= stageNum,	
			missionType		= missionType,
			generation		= generation,	
			spawnLength		= spawnLength,	
			baseChance		= baseChance,	
			bossChance		= bossChance,	
			bigBoss			= bigBoss,	
			damage			= damage,
			health			= health,	
			gold			= gold,	
			exp				= exp,	
			reward1			=reward1,
			reward2			=reward2,
			reward3			=reward3,
			reqStage		= reqStage,
			sceneName		= sceneName,
			desc			= desc,
			inrank			= inrank
		});
	}

	/// <summary>
	/// Drop-rate row: byte index, item type, rarity, chance from 0 to 255, and object name.
	/// </summary>
	void AddDictionaryDefineDropRate(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		byte	idx			= Convert.ToByte(str[0]);
		byte	itemType	= Convert.ToByte(str[1]);
		byte	rarity		= Convert.ToByte(str[2]);
		byte	chance		= Convert.ToByte(str[3]);
		string	objName		= Convert.ToString(str[4]);

		defineDropRate.Add(idx, new DefineDropRate()
		{									
			itemType	= itemType,
			rarity		= rarity,
			chance		= chance,
			objName		= objName
		});
	}

	/// <summary>
	/// Difficulty row: a byte index followed by four floats for attack, health, gold and exp.
	/// </summary>
	void AddDictionaryDefineDifficult(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}

		//===============
		byte	idx			= Convert.ToByte(str[0]);
		float	attack		= Convert.ToSingle(str[1]);
		float	health		= Convert.ToSingle(str[2]);
		float	gold		= Convert.ToSingle(str[3]);
		float	exp			= Convert.ToSingle(str[4]);

		defineDifficult.Add(idx, new DefineDifficult()
		{									
			attack		= attack,
			health		= health,
			gold		= gold,
			exp			= exp
		});
	}

	void AddDictionaryDefineMapInfo(string[] str)
	{
		if (CheckArray(str) == true)
		{
			return;
		}
		//===============
		DefineMapInfo data = new DefineMapInfo();
		// Fields are read in order through idx: map index, name, game mode, target kills, knife
		// byte, preview name, no-item text and BGM index.
		int idx = 0;

		data.mapidx			= Convert.ToInt32(str[idx++]);
		data.name			= str[idx++];
		data.gamemode		= int.Parse(str[idx++]);
		data.targetKill		= int.Parse(str[idx++]);
		data.knife			= Convert.ToByte(str[idx++]);
		// Carriage returns are removed from the preview name and the no-item text.
		data.mappreview_name= str[idx++].Replace("\r", string.Empty);
		data.noItem_desc	= str[idx++].Replace("\r", string.Empty);
		data.BGMIdx			= Convert.ToInt32(str[idx++]);

		defineMapInfo.Add(data.mapidx, data);
	}

	/// <summary>
	/// Routes an item id to one shop list by item type and part type; any other combination puts it
	/// in no list, and skin items go to shopSkin whatever their part.
	/// </summary>
	void ToShopList(int idx, byte itemT, byte partT)
	{
		if (itemT == (byte)ITEM_TYPE.WEAPON)
		{
			//===============
			if (partT == (byte)WEAPON_PART.PRIMARY)
			{
				shopPrimary.Add(idx);
			}
			else if (partT == (byte)WEAPON_PART.SECONDARY)
			{
				shopSecondary.Add(idx);
			}
			else if (partT == (byte)WEAPON_PART.MELEE)
			{
				shopMelee.Add(idx);
			}
		}
		else if (itemT == (byte)ITEM_TYPE.DEFENSE)
		{
			//===============
			if (partT == (byte)DEFENSE_PART.HEAD)		// 머리 아이템
			{
				shopHead.Add(idx);
			}
			else if (partT == (byte)DEFENSE_PART.FACE)
			{
				shopFace.Add(idx);
			}
			else if (partT == (byte)DEFENSE_PART.BACK)
			{
				shopBack.Add(idx);
			}
			else if (partT == (byte)DEFENSE_PART.FOOT)
			{
				shopFoot.Add(idx);
			}
		}
		else if (itemT == (byte)ITEM_TYPE.SKIN)		// 몸 변신 스킨
		{
			//===============
			shopSkin.Add(idx);
		}
		else if (itemT == (byte)ITEM_TYPE.CONSUME)
		{
			//===============
			if (partT == (byte)CONSUME_PART.BOMB)
			{
				shopBomb.Add(idx);
			}
			else if (partT == (byte)CONSUME_PART.MEDICAL)
			{
				shopMedical.Add(idx);
			}
		}
	}

	/// <summary>
	/// Files product ids of the scroll, gold or event type; products of other types appear only in
	/// defineProductList.
	/// </summary>
	void ToProductList(int idx, byte itemT)
	{
		//===============
		if (itemT == (byte)PRODUCT_TYPE.SCROLL)
		{
			productScroll.Add(idx);
		}
		else if (itemT == (byte)PRODUCT_TYPE.GOLD)
		{
			productGold.Add(idx);
		}
		else if (itemT == (byte)PRODUCT_TYPE.EVENT)
		{
			productEvent.Add(idx);
		}
	}

	/// <summary>
	/// Only ids of the gem store type go into inAppGem.
	/// </summary>
	void ToInAppList(int idx, byte storeType)
	{
		//===============
		if (storeType == (byte)STORE_TYPE.GEM)
		{
			inAppGem.Add(idx);
		}
	}

	void ToMonsterList(int idx, byte episode, byte monsterType)
	{
		// Episode 1 maps to slot 0 and episode 5 to slot 4; episode 0 or anything above 5 indexes
		// outside the five-slot monsterRate array and throws.
		int episodeRate = episode - 1;
		//===============
		if (monsterType == 1)
		{
			// Monster type 1 goes to base, 2 to boss and 3 to big boss; other types remain only in
			// defineMonster.
			monsterRate[episodeRate].baseMonster.Add(idx);
		}
		else if (monsterType == 2)
		{
			monsterRate[episodeRate].bossMonster.Add(idx);
		}
		else if (monsterType == 3)
		{
			monsterRate[episodeRate].bigBossMonster.Add(idx);
		}
	}

	/// <summary>
	/// Returns true for a blank row, where every field is empty or starts with '\r'. ["", "\r"]
	/// gives true, so callers return without adding anything; ["", "7"] gives false at the second
	/// field. A null array throws.
	/// </summary>
	bool CheckArray(string[] str)
	{
		// 0  \r
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i].Length == 0)
			{
				continue;
			}
			
			// A field beginning with a carriage return counts as empty, which covers the
			// line-ending remnant on a trailing blank line; a field like "\r5" is treated the same
			// way.
			if (str[i][0] == '\r')
			{
				continue;
			}

			if (string.IsNullOrEmpty(str[i]) == false)
			{
				return false;
			}
		}

		return true;
	}
}
