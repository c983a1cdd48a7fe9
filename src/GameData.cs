/*
 * Serializable containers for the saved game record, player options, event item settings and the
 * selected stage; DataManager saves GameData and GameOption through PlayerPrefsPro and fills their
 * defaults when no save exists.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GameData
{
    public UserGameData userGameData;
    public UserMountInfo userMountInfo;
    public UserInventory userInventory;
    public UserStageInfo userStageInfo;

    public GameData()
    {

    }
}

[System.Serializable]
public class GameOption
{
    public float sensitivity; // 카메라 감도
    public bool autoFire; // 오토 사격
    public bool leftControl; // 컨트롤 방식
    public bool invertCam; // 카메라 반전
    public string language;
    public bool showBlood;
    public bool showDamage;
    /// <summary>
    /// Both volumes default to 0.85 when InitOptionData runs with Sound or All.
    /// </summary>
    public float volumeSFX;
    public float volumeBGM;
    public GameOption()
    {

    }    
}

[System.Serializable]
public class EventItemOption
{
    /// <summary>
    /// Each of these arrays holds three entries, so they line up by index.
    /// </summary>
    public ObscuredInt[] eventItem_min = { 1440, 1440, 1440 };
    public ObscuredInt[] eventItemfree_min = { 10, 10, 10 };
    public ObscuredInt[] eventItem_price = { 30, 60, 60 };
    public ObscuredInt eventItem1_painkiller_plus_limit = 1;
    public ObscuredInt eventItem1_grenade_plus_limit = 1;
    public ObscuredInt eventItem2_painkiller_plus = 1;
    public ObscuredInt eventItem3_grenade_plus = 1;
    public ObscuredInt eventItem3_bulletleft_plus = 1;
}


[System.Serializable]
public class SelectStage
{
    public int stageIdx;
    public byte episode;
    public byte stage;
    public byte difficult;
}
