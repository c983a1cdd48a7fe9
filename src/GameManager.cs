/*
 * Runs one gameplay scene as its central controller, for both offline campaign stages and online
 * Photon matches, and holds the inspector-wired HUD panels and the per-run records. Awake reads
 * the stage or room settings and builds the offline monster helpers. Start spawns the offline
 * player or opens the online selection panels. Each frame, Update drives either the offline state
 * chain (Ready, Start, Over, then Clear or Failed) or the online respawn countdown, and then runs
 * the mission check until gameOver is set. Online timing rests on a shared refTime room property
 * from which every client derives the remaining time, while kills, deaths and team scores live in
 * Photon player and room custom properties. Spawn, weapon swap and consumable handlers read the
 * gear that SettingItem places in DataManager, and rewards from result screens, match end and ads
 * are added to DataManager's values and saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using CodeStage.AntiCheat.ObscuredTypes;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Derives from the same Singleton base whose Instance this class uses to reach DataManager and the
/// other managers; UI fields are wired in the inspector, while the NonSerialized ones are filled at
/// runtime.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    #region Panel Variable ##########################################
    /// <summary>
    /// Selection panel for mapMode 102. Start opens it instead of the team picker and MultiGameEnd
    /// hides it. While it or the team picker is open, RefreshLeaderBoard keeps updating the
    /// leaderboard.
    /// </summary>
    [Serializable]
    public class PanelMultiPlaySelect
    {
        public GameObject panel;
        public UIButton btnStart;
        public UILabel btnStartLabel;
    }
    public PanelMultiPlaySelect panelMultiPlaySelect;

    /// <summary>
    /// Team picker that Start opens for every online mapMode other than 102; MultiGameEnd closes it
    /// for mapMode 101.
    /// </summary>
    [Serializable]
    public class PanelMultiPlayTeamSelect
    {
        public GameObject panel;
        public UIButton btnRed;
        public UILabel btnRedLabel;
        public UIButton btnBlue;
        public UILabel btnBlueLabel;
    }
    public PanelMultiPlayTeamSelect panelMultiPlayTeamSelect;

    /// <summary>
    /// leaderBoard is shown with "GameReady" in online Start and with "GameResult" at match end,
    /// and its PlayerRewardCalc overloads turn the final scores into coin and exp.
    /// </summary>
    [Serializable]
    public class PanelMultiPlayLeaderBoard
    {
        public GameObject panel;
        public MultiPlayLeaderBoard leaderBoard;
        public UILabel labelTitle;
    }
    public PanelMultiPlayLeaderBoard panelMultiPlayLeaderBoard;

    /// <summary>
    /// Opened by online Start.
    /// </summary>
    [Serializable]
    public class PanelMultiPlayChat
    {
        public GameObject panel;
    }
    public PanelMultiPlayChat panelMultiPlayChat;

    /// <summary>
    /// systemMessage receives join (1) and leave (0) notices from the Photon player callbacks.
    /// </summary>
    [Serializable]
    public class PanelMultiPlaySystem
    {
        public GameObject panel;
        public MultiPlaySystemMessage systemMessage;
    }
    public PanelMultiPlaySystem panelMultiPlaySystem;

    /// <summary>
    /// InitMissionType rebinds these label references to children of missionType101 or
    /// missionType102. In mapMode 101 labelTotalScore is set to null, and in 102 both team labels
    /// are, so only the score writer that matches the mode may run.
    /// </summary>
    [Serializable]
    public class PanelMultiPlayMissionTeamMatch
    {
        public GameObject panel;
        public UILabel labelTimer;
        public UILabel labelTotalScore;
        public UILabel labelRedTeamScore;
        public UILabel labelBlueTeamScore;
    }
    public PanelMultiPlayMissionTeamMatch panelMultiPlayMissionTeamMatch;

    /// <summary>
    /// Update rewrites labelRespawnCounter every frame while a respawn countdown runs.
    /// </summary>
    [Serializable]
    public class PanelMultiPlayDie
    {
        public GameObject panel;
        public UILabel labelRespawnCounter;
    }
    public PanelMultiPlayDie panelMultiPlayDie;

    /// <summary>
    /// InitMissionType switches on the children that fit the mode: missionType1 carries the
    /// remaining-kill counter for both offline mission types 1 and 2, missionType3 serves type 3,
    /// and missionType101 or missionType102 serves online play.
    /// </summary>
    [Serializable]
    public class PanelMissionType
    {
        public GameObject panel;
        public GameObject missionType1;
        public UILabel missionType1_Label_ZombieCount;
        public GameObject missionType2;
        public UILabel missionType2_Label_leftTime;
        public GameObject missionType3;
        public UISlider missionType3_HealthBar;
        public GameObject missionType101;
        public GameObject missionType102;
        public GameObject btn_info;
    }
    public PanelMissionType panelMissionType;

    /// <summary>
    /// labelGetGold and getGold show the running gold pickup total; online Start hides the label.
    /// </summary>
    [Serializable]
    public class PanelUserInfo
    {
        public GameObject panel;
        public GameObject btnPause;
        public UILabel labelGetGold;
        public Animation getGold;
    }
    public PanelUserInfo panelUserInfo;

    /// <summary>
    /// ApplyOptionControlLeftControl mirrors the placement of these controls between the left and
    /// right hand layouts. swapConsume uses index 0 for the grenade (bomb) slot and 1 for the
    /// medical (painkiller) slot, so it needs at least two entries.
    /// </summary>
    [Serializable]
    public class PanelUserControl
    {
        public GameObject panel;
        public Transform btnFire;
        public Transform btnReload;
        public Transform btnJump;
        public Transform btnJoyStick;

        public UISwapGun swapGun;
        public UISwapMelee swapMelee;
        public UISwapConsume[] swapConsume;

        public Transform btnBurstMode;
        public UISprite btnBurstSprite;
        public Transform btnSniperZoom;
    }
    public PanelUserControl panelUserControl;

    /// <summary>
    /// Hidden while paused and shown again on resume.
    /// </summary>
    [Serializable]
    public class PanelUserCrossHair
    {
        public GameObject panel;
        public GameObject scope;
    }
    public PanelUserCrossHair panelUserCrossHair;

    /// <summary>
    /// Opened by Button_Pause and closed by Button_Resume or Button_Option.
    /// </summary>
    [Serializable]
    public class PanelPause
    {
        public GameObject panel;
    }
    public PanelPause panelPause;

    /// <summary>
    /// Button_Option opens it with all option groups initialized, and Button_Back returns to the
    /// pause panel.
    /// </summary>
    [Serializable]
    public class PanelOption
    {
        public GameObject panel;
    }
    public PanelOption panelOption;

    /// <summary>
    /// Filled by GameClearCoroutine or GameFailedCoroutine. The clear or failed banner shows first,
    /// then resultView with the reward and stat labels; freeGemButton offers the rewarded ad.
    /// </summary>
    [Serializable]
    public class PanelResult
    {
        public GameObject panel;
        public GameObject missionClear;
        public GameObject missionFailed;
        public GameObject resultView;
        public GameObject freeGemButton;
        public UILabel getGold;
        public UILabel getGem;
        public UILabel getScroll;
        public UILabel getRewardStage;
        public UILabel getRewardAds;
        public UILabel killCnt;
        public UILabel headshotCnt;
        public UILabel liveTime;
        public UILabel getExp;
        public AudioClip FX_MissionSuccess;
        public AudioClip FX_MissionFailed;
        public AudioClip FX_FreeGem;
    }
    public PanelResult panelResult;

    /// <summary>
    /// ShowDescFX sets desc.key to a localization key built from the mission type, and tween plays
    /// the panel in.
    /// </summary>
    [Serializable]
    public class PanelDesc
    {
        public GameObject panel;
        public UIPlayTween tween;
        public UILocalize desc;
    }
    public PanelDesc panelDesc;

    /// <summary>
    /// The sprites are switched on the first time they are needed, and FXKill and FXHeahShot replay
    /// the animations.
    /// </summary>
    [Serializable]
    public class PanelEffect
    {
        public GameObject panel;
        public UISprite headshot_spr;
        public Animation headshot_ani;
        public UISprite kill_spr;
        public Animation kill_ani;
    }
    public PanelEffect panelEffect;

    [Serializable]
    public class PanelWarning
    {
        public GameObject panel;
        public GameObject[] prefab;
    }
    public PanelWarning panelWarning;
    #endregion

    #region Etc Variable ##########################################

    /// <summary>
    /// The gun button shows the current gun's mark sprite and name plus the bullet counts written
    /// by UpdateSwapGunInfo and UpdateBulletInfo; bulletSlider holds the magazine fill fraction.
    /// </summary>
    [Serializable]
    public class UISwapGun
    {
        public Transform button;
        public UISprite spriteGun;
        public UILabel objName;
        public UISlider bulletSlider;
        public UILabel bulletInMagazine;
        public UILabel bulletLeft;
    }

    [Serializable]
    public class UISwapMelee
    {
        public Transform button;
        public UISprite spriteMelee;
    }

    /// <summary>
    /// limitCount is the per-spawn use cap set by InitLimitConsumeInfo, and UISwapContol refuses
    /// the item while it is zero or less. Gold is the badge shown in place of amount when stock is
    /// zero and automatic buying is on.
    /// </summary>
    [Serializable]
    public class UISwapConsume
    {
        public Transform button;
        public UISprite spriteConsume;
        public UILabel amount;
        public GameObject Gold;
        public UILabel limit;
        public ObscuredInt limitCount;
    }

    /// <summary>
    /// Shown when an online match starts and hidden at the end of a mapMode 102 match.
    /// </summary>
    public GameObject panelAutoBuy;

    //각 오브젝트에 AudioSource 넣기 힘들어서 루트에 넣었음.
    [NonSerialized]
    public GameObject player;
    /// <summary>
    /// Like the player object above it, controller comes from the prefab created by SpawnPlayer and
    /// is replaced on every respawn. Most control handlers dereference it, so they need a spawned
    /// player.
    /// </summary>
    [NonSerialized]
    public FPSController controller;
    /// <summary>
    /// monsterGenerator exists only for offline stages with generation 1. monsterSpawner and
    /// fieldItemSpawner exist only for generation 2, as created by InitGameManager.
    /// </summary>
    [NonSerialized]
    public MonsterGenerator monsterGenerator;
    [NonSerialized]
    public MonsterSpawner monsterSpawner;
    [NonSerialized]
    public FieldItemSpawner fieldItemSpawner;
    /// <summary>
    /// Cached in Awake and used by the effect coroutines and ShowDescFX; the result coroutines
    /// fetch the AudioSource again themselves.
    /// </summary>
    private AudioSource audio;

    [Serializable]
    public class SoundClip
    {
        public AudioClip kill;
        public AudioClip headShot;
        public AudioClip warning;
        public AudioClip jambaHowl;
        public AudioClip gameStart;
    }
    /// <summary>
    /// These clips play through audio at the option's SFX volume.
    /// </summary>
    public SoundClip soundClip;

    /// <summary>
    /// UpdateHealthInfo fills these from the spawned player's OnHealth.
    /// </summary>
    public UISlider shieldBar;
    public UILabel shieldLabel;
    public UISlider healthBar;
    public UILabel healthLabel;
    /// <summary>
    /// SpawnPlayer takes this from the new player, and UpdateHealthInfo reads shield and health
    /// from it.
    /// </summary>
    private OnHealth onHealth;

    /// <summary>
    /// The exp bar, name label and rank sprite inside are each optional; Start skips any that is
    /// null.
    /// </summary>
    public UserProfileManager.InfoPlayer infoPlayer;

    public UILabel rankRewardGoldLabel; //UI - Score board 상의 골드지급 레벨
    public UILabel rankRewardCashLabel; //UI - Score board 상의 캐쉬지급 레벨

    /// <summary>
    /// Raised when the pause panel or a result screen opens, and lowered by Button_Resume.
    /// </summary>
    public bool onPopup;

    /// <summary>
    /// Run tallies kept in obscured types. exp, gold, gem and upgradeScroll are what the result
    /// screens pay out. kill is a byte, so the count it holds stays within 0 to 255.
    /// </summary>
    [Serializable]
    public class PlayDataRecord
    {
        public ObscuredInt exp;
        public ObscuredInt gold;
        public ObscuredInt gem;
        public ObscuredInt upgradeScroll;

        public ObscuredFloat playTime;
        public ObscuredByte kill;
        public ObscuredFloat damageGiven;
        public ObscuredFloat damageReceived;
        public ObscuredByte getBulletCnt;
        public ObscuredByte getHeartCnt;
        public ObscuredByte getBulletBoxCnt;
        public ObscuredByte getHeartBoxCnt;
        public ObscuredInt useBullet;
        public ObscuredInt useGrenade;
        public ObscuredInt usePainkiller;
        public ObscuredInt actionHeadShotCnt;
        public ObscuredInt actionJumpCnt;
        public ObscuredByte multiPlayKill;
        public ObscuredByte multiPlayDeath;
        public ObscuredByte multiPlayHeadShot;
    }
    public PlayDataRecord playDataRecord;

    /// <summary>
    /// The scene camera found by the WorldCamera tag online; MultiGameEnd switches it on when the
    /// player object is destroyed.
    /// </summary>
    [NonSerialized]
    public GameObject worldCam;

    /// <summary>
    /// Each spawn appends transforms here: the player on every SpawnPlayer call, each defense
    /// object, and the escorted non-player.
    /// </summary>
    public List<Transform> targets = new List<Transform>();
    /// <summary>
    /// Filled by SpawnDefenseObject. A type 2 mission fails when every entry reports isBroken.
    /// </summary>
    public List<DefenseObject> defenseObject = new List<DefenseObject>();
    /// <summary>
    /// Shared scratch builder. Each user appends, reads ToString, then sets Length to 0, so the
    /// builder must be empty again before the next caller starts.
    /// </summary>
    private StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Drives the offline flow in Update; online play does not read it after Start.
    /// </summary>
    public State state = State.None;

    /// <summary>
    /// Online only, taken from the map table's gamemode: 101 keeps red and blue team scores, and
    /// 102 keeps each player's own kills against a room total.
    /// </summary>
    public int mapMode;
    /// <summary>
    /// Room property "gm". With 0 a kill target can end the match early and scores read "n /
    /// target". SettingItem treats 0 as the player's own gear and 1 as the map's default gear.
    /// </summary>
    public int gameMode;
    /// <summary>
    /// Match length in minutes from room property "t"; the remaining seconds are gameTime * 60
    /// minus the time elapsed since refTime.
    /// </summary>
    public int gameTime;
    /// <summary>
    /// Room property "knife". When set, SpawnPlayer forces the melee hand and hides the gun, melee,
    /// reload and grenade buttons, and UISwapContol ignores every swap.
    /// </summary>
    public bool knifemode;
    /// <summary>
    /// Photon server time at match start, published as room property "refTime". Example: gameTime 5
    /// gives 300 s, so at PhotonNetwork.time = refTime + 291 the remaining time is 9 s.
    /// </summary>
    public float refTime;
    /// <summary>
    /// Set once the offline mission ends, the online match ends or the player exits. It stops
    /// Update's mission checks and blocks Button_Pause.
    /// </summary>
    public bool gameOver;

    /// <summary>
    /// Offline stage row that InitMissionType picks from the selected stage index. Mission type,
    /// spawn length, big boss flag, generation, stage number and reward1 all come from it.
    /// </summary>
    [HideInInspector]
    public DefineStage defineStage;
    /// <summary>
    /// Guards the big boss spawn so it happens once per run.
    /// </summary>
    private bool bigBossSpawn;

    /// <summary>
    /// UpdateMissionType chooses this before it sets State.Over, and GameOver then picks Clear or
    /// Failed from it.
    /// </summary>
    public bool missionSuccess;

    //Event Item
    public ObscuredInt temp_bomb = 0;
    /// <summary>
    /// temp_bomb and temp_medical are event bonus stock, added on top of the inventory amounts
    /// wherever stock is counted. InitLimitConsumeInfo sets all four on each spawn.
    /// </summary>
    public ObscuredInt temp_medical = 0;
    public ObscuredByte temp_primary_bullet_plus = 0;
    public ObscuredByte temp_secondery_bullet_plus = 0;

    /// <summary>
    /// Both components are looked up from the controller on first use and then kept.
    /// </summary>
    private InteractionHitArrow interactionHitArrow;
    private InteractionHitScreen interactionHitScreen;

    /// <summary>
    /// respawnTime counts down from respawnTimer in Update while canRespawn holds. orignPlayerCam
    /// is the player camera that CameraActionPlayerDeath moves onto a death-point object, and the
    /// countdown destroys that object before respawning.
    /// </summary>
    private float respawnTime;
    public float respawnTimer = 5.0f;
    private bool canRespawn;
    private Transform orignPlayerCam;

    /// <summary>
    /// Static, so the value carries across scene loads. Button_Exit counts it down and shows the
    /// exit ad on every third exit; Button_Leave resets it to 3.
    /// </summary>
    public static int exitAdsCount = 3;
    #endregion

    #region FPSController Coutrol(Option) ##########################################
    /*
    Sensitivity
    control fx
    quality
    */
    public void ApplyOptionControlSensitivity()
    {
        // The option value is scaled by 10 for normal look speed and by a further 0.18 for the
        // sniper scope, so 0.5 becomes 5.0 and 0.9.
        float sensitivity = Singleton<DataManager>.Instance.gameOption.sensitivity * 10.0f;
        controller.Sensitivity = sensitivity;
        controller.SensitivityNormal = sensitivity;
        controller.SensitivitySniper = sensitivity * 0.18f;
    }

    public void ApplyOptionControlAutoFire()
    {
        // Only weapons with a crosshair are affected, and autoFire hides their fire button; with
        // no current weapon or no crosshair the button is left as it is.
        if (controller.currentWeapon
            && controller.currentWeapon.showCrosshair)
        {
            bool autoFire = Singleton<DataManager>.Instance.gameOption.autoFire;
            panelUserControl.btnFire.gameObject.SetActive(!autoFire);
        }
    }

    public void ApplyOptionControlLeftControl()
    {
        bool leftControl = Singleton<DataManager>.Instance.gameOption.leftControl;
        // The left layout mirrors every x coordinate of the right one and keeps the y values. The
        // sniper zoom button sits where the fire button is, since UpdateUserControl shows at most
        // one of them. InitControl runs after HandStyle so the motor picks up the new side.
        if (leftControl == true)
        {
            panelUserControl.btnFire.localPosition = new Vector3(-288.0f, 128.0f, 0.0f);
            panelUserControl.btnReload.localPosition = new Vector3(-484.0f, 273.0f, 0.0f);
            panelUserControl.btnJump.localPosition = new Vector3(-491.0f, 70.0f, 0.0f);
            panelUserControl.btnJoyStick.localPosition = new Vector3(408.0f, 128.0f, 0.0f);
            panelUserControl.swapConsume[0].button.localPosition = new Vector3(-495.0f, 45.0f, 0.0f);
            panelUserControl.swapConsume[1].button.localPosition = new Vector3(-495.0f, 130.0f, 0.0f);
            panelUserControl.btnSniperZoom.localPosition = new Vector3(-288.0f, 128.0f, 0.0f);
            panelUserControl.btnBurstMode.localPosition = new Vector3(-161.0f, 128.0f, 0.0f);
            controller.FPSControl.HandStyle = FPSMotor.HandType.LeftHanded;
            controller.FPSControl.InitControl();
        }
        else
        {
            panelUserControl.btnFire.localPosition = new Vector3(288.0f, 128.0f, 0.0f);
            panelUserControl.btnReload.localPosition = new Vector3(484.0f, 273.0f, 0.0f);
            panelUserControl.btnJump.localPosition = new Vector3(491.0f, 70.0f, 0.0f);
            panelUserControl.btnJoyStick.localPosition = new Vector3(-408.0f, 128.0f, 0.0f);
            panelUserControl.swapConsume[0].button.localPosition = new Vector3(495.0f, 45.0f, 0.0f);
            panelUserControl.swapConsume[1].button.localPosition = new Vector3(495.0f, 130.0f, 0.0f);
            panelUserControl.btnSniperZoom.localPosition = new Vector3(288.0f, 128.0f, 0.0f);
            panelUserControl.btnBurstMode.localPosition = new Vector3(161.0f, 128.0f, 0.0f);
            controller.FPSControl.HandStyle = FPSMotor.HandType.RightHanded;
            controller.FPSControl.InitControl();
        }
    }

    public void ApplyOptionControlInvertCam()
    {
        bool invertCam = Singleton<DataManager>.Instance.gameOption.invertCam;
        // Inverted look flips the vertical axis by setting yDirection to -1.
        if (invertCam == true)
        {
            controller.FPSControl.yDirection = -1.0f;
        }
        else
        {
            controller.FPSControl.yDirection = 1.0f;
        }
    }
    #endregion

    #region Initiailize , Update ##########################################
    private void Awake()
    {
        // Without a Photon connection and outside offline mode the scene has no room to read, so
        // it loads the lobby and skips all initialization.
        if (!PhotonNetwork.connected && !PhotonNetwork.offlineMode)
        {
            Application.LoadLevel("MultiPlay_Lobby");
            return;
        }

        audio = GetComponent<AudioSource>();

        // InitMissionType runs first because it sets defineStage offline and the room settings
        // online, and InitGameManager reads defineStage.generation.
        InitMissionType();
        InitGameManager();

        Transform panel = panelOption.panel.transform;
        panel = panel.FindChild("Anchor - Center");
        panel = panel.FindChild("Option_InGame");

        // Polls the leaderboard while the selection panels are open.
        StartCoroutine("RefreshLeaderBoard");
    }

    /// <summary>
    /// Fills DataManager.gameMountInfo (item ids) and gameMountLevel (their levels) for the next
    /// spawn. gamemode 0 uses the player's saved gear with inventory levels; 1 uses the map's
    /// default gear for the team.
    /// </summary>
    public void SettingItem(PunTeams.Team team, int gamemode)
    {
        // Own gear: each non-zero slot id is looked up in defineItem, whose slotNum is a 1-based
        // index into the matching inventory array. Example: a primary with weaponClass 4 and
        // slotNum 2 takes rifle[1].level.
        if (gamemode == 0) //ownitem
        {
            Singleton<DataManager>.Instance.gameMountInfo = Singleton<DataManager>.Instance.gameData.userMountInfo;
            // gameMountLevel is created once and reused, so a slot whose id is 0 keeps the level
            // left by an earlier call.
            if (Singleton<DataManager>.Instance.gameMountLevel == null)
            {
                Singleton<DataManager>.Instance.gameMountLevel = new UserMountLevel();
            }

            UserMountInfo mountInfo = Singleton<DataManager>.Instance.gameMountInfo;
            UserMountLevel mountLevel = Singleton<DataManager>.Instance.gameMountLevel;

            DefineItem define = null;

            if (mountInfo.primary != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.primary];
                byte levelPrimary = 0;
                // weaponClass picks the primary inventory array; any other class logs an error and
                // stores level 0.
                if (define.weaponClass == 2) //Shotgun
                {
                    levelPrimary = Singleton<DataManager>.Instance.gameData.userInventory.primary.shotgun[define.slotNum - 1].level;
                }
                else if (define.weaponClass == 3) //SubMachiengun
                {
                    levelPrimary = Singleton<DataManager>.Instance.gameData.userInventory.primary.subMachinegun[define.slotNum - 1].level;
                }
                else if (define.weaponClass == 4) //Rifle
                {
                    levelPrimary = Singleton<DataManager>.Instance.gameData.userInventory.primary.rifle[define.slotNum - 1].level;
                }
                else if (define.weaponClass == 5) //Machinegun
                {
                    levelPrimary = Singleton<DataManager>.Instance.gameData.userInventory.primary.machinegun[define.slotNum - 1].level;
                }
                else if (define.weaponClass == 6) //Special
                {
                    levelPrimary = Singleton<DataManager>.Instance.gameData.userInventory.primary.special[define.slotNum - 1].level;
                }
                else
                {
                    Debug.LogError("MultiPlayPlayer - Not fount WeaponClass..");
                }

                mountLevel.primary = levelPrimary;
            }

            if (mountInfo.secondary != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.secondary];
                mountLevel.secondary = Singleton<DataManager>.Instance.gameData.userInventory.secondary[define.slotNum - 1].level;
            }

            if (mountInfo.melee != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.melee];
                mountLevel.melee = Singleton<DataManager>.Instance.gameData.userInventory.melee[define.slotNum - 1].level;
            }

            // Consume slot 0 takes its level from the bomb inventory and slot 1 from the medical
            // one, the same pairing the swap and consume UI use.
            if (mountInfo.consume[0] != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.consume[0]];
                mountLevel.consume[0] = Singleton<DataManager>.Instance.gameData.userInventory.bomb[define.slotNum - 1].level;
            }

            if (mountInfo.consume[1] != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.consume[1]];
                mountLevel.consume[1] = Singleton<DataManager>.Instance.gameData.userInventory.medical[define.slotNum - 1].level;
            }

            if (mountInfo.head != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.head];
                mountLevel.head = Singleton<DataManager>.Instance.gameData.userInventory.head[define.slotNum - 1].level;
            }

            if (mountInfo.face != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.face];
                mountLevel.face = Singleton<DataManager>.Instance.gameData.userInventory.face[define.slotNum - 1].level;
            }

            if (mountInfo.back != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.back];
                mountLevel.back = Singleton<DataManager>.Instance.gameData.userInventory.back[define.slotNum - 1].level;
            }

            if (mountInfo.foot != 0)
            {
                define = Singleton<DBTableManager>.Instance.defineItem[mountInfo.foot];
                mountLevel.foot = Singleton<DataManager>.Instance.gameData.userInventory.foot[define.slotNum - 1].level;
            }
        }

        else if (gamemode == 1)
        {
            // Map defaults: the room's map index selects a row from the general, red or blue
            // default table according to team, and the ids and levels are copied from that row.
            int map = (int)PhotonNetwork.room.customProperties["map"];
            RefMapDefaultItem item = null;

            if (team == PunTeams.Team.none)
                item = Singleton<DBTableManager>.Instance.refMapDefaultItem[map];
            else if (team == PunTeams.Team.red)
                item = Singleton<DBTableManager>.Instance.refMapDefaultItem_red[map];
            else if (team == PunTeams.Team.blue)
                item = Singleton<DBTableManager>.Instance.refMapDefaultItem_blue[map];

            // A fresh UserMountInfo replaces the previous gear, while the level object is kept and
            // each of its fields overwritten below.
            Singleton<DataManager>.Instance.gameMountInfo = new UserMountInfo();
            if (Singleton<DataManager>.Instance.gameMountLevel == null)
            {
                Singleton<DataManager>.Instance.gameMountLevel = new UserMountLevel();
            }

            UserMountInfo mountInfo = Singleton<DataManager>.Instance.gameMountInfo;
            mountInfo.primary = item.primary;
            mountInfo.secondary = item.secondary;
            mountInfo.melee = item.melee;
            mountInfo.consume[0] = item.grenade;
            mountInfo.consume[1] = item.painkiller;
            mountInfo.head = item.head;
            mountInfo.face = item.face;
            mountInfo.back = item.back;
            mountInfo.foot = item.foot;
            mountInfo.skin = item.skin;

            UserMountLevel mountLevel = Singleton<DataManager>.Instance.gameMountLevel;
            mountLevel.primary = item.primary_level;
            mountLevel.secondary = item.secondary_level;
            mountLevel.melee = item.melee_level;
            mountLevel.head = item.head_level;
            mountLevel.face = item.face_level;
            mountLevel.back = item.back_level;
            mountLevel.foot = item.foot_level;
            mountLevel.consume[0] = item.grenade_level;
            mountLevel.consume[1] = item.painkiller_level;
        }
    }

    public void SettingItem(PunTeams.Team team)
    {
        // Reads the room's "gm" property, so it must be called while in a room.
        int gamemode = (int)PhotonNetwork.room.customProperties["gm"];
        SettingItem(team, gamemode);
    }

    /// <summary>
    /// 미션 타입 소개 표시 및 사운드 재생 코루틴 실행
    /// </summary>
    public IEnumerator ShowDescFX()
    {
        // Builds the localization key, so mission type 2 gives "MissionType_Desc_2".
        sb.Append("MissionType_Desc_");
        sb.Append(defineStage.missionType);
        panelDesc.desc.key = sb.ToString();
        sb.Length = 0;

        // Waits one second before the panel tween and the start sound.
        yield return new WaitForSeconds(1.0f);

        panelDesc.tween.Play(true);
        audio.PlayOneShot(soundClip.gameStart, Singleton<DataManager>.Instance.gameOption.volumeSFX);

        yield return null;
    }

    /// <summary>
    /// Waits 3 s, then refreshes the leaderboard every 2 s while the team or start picker is open.
    /// It stops when the picker closes or when less than one second of match time remains, using
    /// the same refTime arithmetic as UpdateMissionType.
    /// </summary>
    public IEnumerator RefreshLeaderBoard()
    {
        yield return new WaitForSeconds(3.0f);

        while (panelMultiPlayTeamSelect.panel.activeSelf || panelMultiPlaySelect.panel.activeSelf)
        {
            yield return new WaitForSeconds(2.0f);

            float elapsedTime = (float)PhotonNetwork.time - refTime;
            int roomGameTime = gameTime * 60;

            float remaingTime = roomGameTime - elapsedTime;

            if (roomGameTime - elapsedTime < 1)
            {
                break;
            }

            panelMultiPlayLeaderBoard.leaderBoard.UpdateLeaderBoard(false);
        }
    }
    #endregion

    #region EffectFX, Sound ##########################################
    /// <summary>
    /// 이펙트 표시 및 사운드 재생 실행
    /// </summary>
    public void ShowEffectFX(string name)
    {
        // Starts the matching coroutine by name. Names are case sensitive, and any other name does
        // nothing.
        if (name == "Kill")
        {
            StartCoroutine("FXKill");
        }
        else if (name == "HeadShot")
        {
            StartCoroutine("FXHeahShot");
        }
        else if (name == "Warning")
        {
            StartCoroutine("FXWarning");
        }
        else if (name == "JambaHowl")
        {
            StartCoroutine("FXJambaHowl");
        }
    }

    private IEnumerator FXKill()
    {
        // A 0.3 s delay; the head shot effect waits 0.5 s, so when both are triggered together the
        // kill effect plays first.
        yield return new WaitForSeconds(0.3f);

        // The sprite is switched on the first time; later calls only replay the animation.
        if (!panelEffect.kill_spr.gameObject.activeSelf)
        {
            panelEffect.kill_spr.gameObject.SetActive(true);
        }

        panelEffect.kill_ani.Play();
        audio.PlayOneShot(soundClip.kill, Singleton<DataManager>.Instance.gameOption.volumeSFX);
    }

    private IEnumerator FXHeahShot()
    {
        yield return new WaitForSeconds(0.5f);

        if (!panelEffect.headshot_spr.gameObject.activeSelf)
        {
            panelEffect.headshot_spr.gameObject.SetActive(true);
        }

        panelEffect.headshot_ani.Play();
        audio.PlayOneShot(soundClip.headShot, Singleton<DataManager>.Instance.gameOption.volumeSFX);
    }

    private IEnumerator FXWarning()
    {
        // The sound plays at once; yield return null only makes this an iterator.
        audio.PlayOneShot(soundClip.warning, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        yield return null;
    }

    private IEnumerator FXJambaHowl()
    {
        audio.PlayOneShot(soundClip.jambaHowl, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        yield return null;
    }
    #endregion

    //GameStart-->
    #region Start ##########################################
    private void Start()
    {
        // Offline: team none and the player's own gear (gamemode 0), then an immediate spawn at
        // the player spawn point. The mission intro is skipped when DataManager.startMode is set.
        if (PhotonNetwork.offlineMode)
        {
            TeamExtensions.SetTeam(PhotonNetwork.player, PunTeams.Team.none);

            SettingItem(PunTeams.Team.none, 0);

            SpawnPlayer(SpawnPointPlayer.trans.position, SpawnPointPlayer.trans.rotation);
            if (!Singleton<DataManager>.Instance.startMode)
            {
                StartCoroutine("ShowDescFX");
            }
        }

        else
        {
            // Online the player is not spawned here. It waits on the start picker (mapMode 102) or
            // the team picker, with the leaderboard, chat and system message panels open.
            if (mapMode == 102)
            {
                panelMultiPlaySelect.panel.SetActive(true);
                panelMultiPlayTeamSelect.panel.SetActive(false);
            }
            else
            {
                panelMultiPlaySelect.panel.SetActive(false);
                panelMultiPlayTeamSelect.panel.SetActive(true);
            }

            panelAutoBuy.SetActive(true);

            //BlockNotice
            panelUserInfo.labelGetGold.gameObject.SetActive(false);

            //LeaderBoard
            panelMultiPlayLeaderBoard.leaderBoard.ShowLeaderBoard("GameReady", true, new Vector3(30.0f, 0, 0));

            //Chat
            panelMultiPlayChat.panel.SetActive(true);

            //SystemMessage
            panelMultiPlaySystem.panel.SetActive(true);
        }

        // The exp bar is the fraction of the rank's needExp, so 300 of 1200 gives 0.25; once exp
        // reaches needExp the bar is left unchanged.
        byte rank = (byte)Singleton<DataManager>.Instance.gameDataACT.rank;
        if (infoPlayer.exp != null)
        {
            int exp = (int)Singleton<DataManager>.Instance.gameDataACT.exp;
            RefRankTable ranktable = Singleton<DBTableManager>.Instance.refRankTable[rank];

            if (exp < ranktable.needExp)
            {
                float persent = ((float)exp) / ((float)ranktable.needExp);
                infoPlayer.exp.value = persent;
            }
        }

        if (infoPlayer.userName != null)
        {
            infoPlayer.userName.text = Singleton<DataManager>.Instance.gameData.userGameData.userName;
        }

        if (infoPlayer.rank != null)
        {
            sb.Append("rank_");
            // Sprite name with a two-digit rank, so rank 7 gives "rank_07".
            sb.Append(Singleton<DataManager>.Instance.gameDataACT.rank.ToString("d2"));
            infoPlayer.rank.spriteName = sb.ToString();
            sb.Length = 0;
        }

        // Both rank reward labels come from the same rank row, and each is optional.
        RefRankTable table = Singleton<DBTableManager>.Instance.refRankTable[rank];
        if (rankRewardGoldLabel != null)
        {
            rankRewardGoldLabel.text = table.rewardGold.ToString();
        }

        if (rankRewardCashLabel != null)
        {
            rankRewardCashLabel.text = table.rewardGem.ToString();
        }

        // Ready makes the first offline Update run GameReady.
        state = State.Ready;
    }
    #endregion

    //<--GameStart

    //GameUpdate-->
    #region Update ##########################################
    private void Update()
    {
        /// 오프라인 모드에서 게임 상태 체크
        if (PhotonNetwork.offlineMode)
        {
            // Offline state chain: each handler first sets Wait so a step does not rerun on the
            // next frame, then moves on. Idle and Wait match no case, which leaves
            // UpdateMissionType to move the game to Over.
            switch (state)
            {
                case State.Ready:
                    GameReady();
                    break;

                case State.Start:
                    GameStart();
                    break;

                case State.Over:
                    GameOver();
                    break;

                case State.Clear:
                    GameClear();
                    break;

                case State.Failed:
                    GameFailed();
                    break;
            }
        }

        /// 온라인 모드에서는 게임 상태 체크를 하지 않음.
        else
        {
            // A flagged cheater is sent out of the room, and OnLeftRoom then returns to the main
            // scene without saving.
            if (Singleton<AntiCheatManager>.Instance.cheater != false)
            {
                Debug.Log("Cheater");
                PhotonNetwork.LeaveRoom();
            }

            // The countdown shows two decimals ("F"), e.g. 4.98. At zero, the death-point object
            // holding the old camera is destroyed, the controls come back, and the player spawns
            // at a random point from its team's spawn set. Random.Range with int bounds excludes
            // the upper bound, so idx is always a valid index.
            if (canRespawn)
            {
                panelMultiPlayDie.labelRespawnCounter.text = respawnTime.ToString("F");
                respawnTime -= Time.deltaTime;

                if (respawnTime <= 0)
                {
                    canRespawn = false;

                    Destroy(orignPlayerCam.parent.gameObject);
                    panelMultiPlayDie.panel.SetActive(false);
                    panelUserControl.panel.SetActive(true);

                    PunTeams.Team team = PhotonNetwork.player.GetTeam();

                    switch (team)
                    {
                        case PunTeams.Team.none:
                            {
                                SpawnPointBasic sp = FindObjectOfType<SpawnPointBasic>();
                                int idx = UnityEngine.Random.Range(0, sp.trans.Length);
                                SpawnPlayer(sp.trans[idx].position, sp.trans[idx].rotation);
                                break;
                            }
                        case PunTeams.Team.red:
                            {
                                SpawnPointRedTeam sp = FindObjectOfType<SpawnPointRedTeam>();
                                int idx = UnityEngine.Random.Range(0, sp.trans.Length);
                                SpawnPlayer(sp.trans[idx].position, sp.trans[idx].rotation);
                                break;
                            }
                        case PunTeams.Team.blue:
                            {
                                SpawnPointBlueTeam sp = FindObjectOfType<SpawnPointBlueTeam>();
                                int idx = UnityEngine.Random.Range(0, sp.trans.Length);
                                SpawnPlayer(sp.trans[idx].position, sp.trans[idx].rotation);
                                break;
                            }
                    }
                }
            }
        }

        // Once the game or match has ended, the mission check stops in both modes.
        if (gameOver)
        {
            return;
        }

        UpdateMissionType();
    }

    /// <summary>
    /// Online, pausing the app disconnects from Photon, and OnDisconnectedFromPhoton returns to the
    /// lobby; offline nothing happens.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            /// Offline 에서는 동작이 필요 없음.
            if (PhotonNetwork.offlineMode)
            {
                return;
            }

            PhotonNetwork.Disconnect();
        }
    }

    /// <summary>
    /// Mission type 2 needs defense objects and type 3 the escorted non-player before play starts;
    /// other types spawn nothing here.
    /// </summary>
    private void GameReady()
    {
        state = State.Wait;

        /// DefenseObject나 지키는 대상 Jambaduice 소환
        if (defineStage.missionType == 2)
        {
            SpawnDefenseObject();
        }

        else if (defineStage.missionType == 3)
        {
            SpawnNonPlayer();
        }

        state = State.Start;
    }

    /// <summary>
    /// Ends in Idle, where the state chain waits for UpdateMissionType.
    /// </summary>
    private void GameStart()
    {
        state = State.Wait;
        state = State.Idle;
    }

    /// <summary>
    /// Setting gameOver also stops UpdateMissionType, so the outcome is decided once.
    /// </summary>
    private void GameOver()
    {
        state = State.Wait;
        gameOver = true;

        if (missionSuccess)
        {
            state = State.Clear;
        }
        else
        {
            state = State.Failed;
        }
    }

    private void GameClear()
    {
        state = State.Wait;
        StartCoroutine("GameClearCoroutine");
    }

    /// <summary>
    /// The banner plays for 3 s of scaled time before timeScale goes to 0. Everything after the
    /// wait runs in the same frame, so the frozen time does not block it.
    /// </summary>
    private IEnumerator GameClearCoroutine()
    {
        onPopup = true; ///GAMECLEAR

        GetComponent<AudioSource>().PlayOneShot(panelResult.FX_MissionSuccess, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        panelResult.panel.SetActive(true);
        panelResult.missionClear.SetActive(true);

        yield return new WaitForSeconds(3.0f);

        Time.timeScale = 0;

        // Exp and pickup gold are scaled by DataManager's bonus factors and truncated: 400 gold at
        // 1.25 gives 500, and 401 at 1.1 gives 441. Gems and scrolls are added as collected.
        int nRewardExp = (int)((int)playDataRecord.exp * Singleton<DataManager>.Instance.CaculateAddExpPercent());
        Singleton<DataManager>.Instance.gameDataACT.exp += nRewardExp;

        int nRewardGold = (int)((int)playDataRecord.gold * Singleton<DataManager>.Instance.CaculateAddGoldPercent());
        Singleton<DataManager>.Instance.gameDataACT.gold += nRewardGold;

        Singleton<DataManager>.Instance.gameDataACT.cash += playDataRecord.gem;
        Singleton<DataManager>.Instance.gameDataACT.upgradeScroll += playDataRecord.upgradeScroll;

        /// 스테이지별 GPGS업적 해금.
        string GPGSids = null;
        // Stages 1 to 20 each report their own achievement at full progress; other stage numbers
        // report nothing.
        switch (defineStage.stageNum)
        {
            case 1: GPGSids = "<ACHIEVEMENT_ID_STAGE_1>"; break;
            case 2: GPGSids = "<ACHIEVEMENT_ID_STAGE_2>"; break;
            case 3: GPGSids = "<ACHIEVEMENT_ID_STAGE_3>"; break;
            case 4: GPGSids = "<ACHIEVEMENT_ID_STAGE_4>"; break;
            case 5: GPGSids = "<ACHIEVEMENT_ID_STAGE_5>"; break;
            case 6: GPGSids = "<ACHIEVEMENT_ID_STAGE_6>"; break;
            case 7: GPGSids = "<ACHIEVEMENT_ID_STAGE_7>"; break;
            case 8: GPGSids = "<ACHIEVEMENT_ID_STAGE_8>"; break;
            case 9: GPGSids = "<ACHIEVEMENT_ID_STAGE_9>"; break;
            case 10: GPGSids = "<ACHIEVEMENT_ID_STAGE_10>"; break;
            case 11: GPGSids = "<ACHIEVEMENT_ID_STAGE_11>"; break;
            case 12: GPGSids = "<ACHIEVEMENT_ID_STAGE_12>"; break;
            case 13: GPGSids = "<ACHIEVEMENT_ID_STAGE_13>"; break;
            case 14: GPGSids = "<ACHIEVEMENT_ID_STAGE_14>"; break;
            case 15: GPGSids = "<ACHIEVEMENT_ID_STAGE_15>"; break;
            case 16: GPGSids = "<ACHIEVEMENT_ID_STAGE_16>"; break;
            case 17: GPGSids = "<ACHIEVEMENT_ID_STAGE_17>"; break;
            case 18: GPGSids = "<ACHIEVEMENT_ID_STAGE_18>"; break;
            case 19: GPGSids = "<ACHIEVEMENT_ID_STAGE_19>"; break;
            case 20: GPGSids = "<ACHIEVEMENT_ID_STAGE_20>"; break;
        }
        if (GPGSids != null)
        {
            Singleton<GooglePlayManager>.Instance.ReportAchievement(GPGSids, 100.0);
        }

        /// 캠페인 모드에서 다음 스테이지 오픈!
        if (Singleton<DataManager>.Instance.gameData.userStageInfo.openStageEpisode1 == defineStage.stageNum
            && defineStage.stageNum < 60)
        {
            int openStage = defineStage.stageNum + 1;
            Singleton<DataManager>.Instance.gameData.userStageInfo.openStageEpisode1 = (byte)openStage;
        }

        int nRewardGold2 = 0;
        // The stage's reward1 gets the same gold bonus and is saved together with the rest in one
        // SaveData call.
        nRewardGold2 = (int)(defineStage.reward1 * Singleton<DataManager>.Instance.CaculateAddGoldPercent());
        Singleton<DataManager>.Instance.gameDataACT.gold += nRewardGold2;
        panelResult.getRewardStage.text = nRewardGold2.ToString();
        Singleton<DataManager>.Instance.SaveData();

        //Result
        panelUserControl.panel.SetActive(false);
        controller.enabled = false;
        panelResult.missionClear.SetActive(false);
        panelResult.getGold.text = nRewardGold.ToString();
        panelResult.getGem.text = playDataRecord.gem.ToString();
        panelResult.getScroll.text = "x" + playDataRecord.upgradeScroll.ToString();
        panelResult.getRewardAds.text = "0";
        panelResult.killCnt.text = playDataRecord.kill.ToString();
        panelResult.headshotCnt.text = playDataRecord.actionHeadShotCnt.ToString();

        // Adds the run's kills to the kills leaderboard.
        Singleton<GooglePlayManager>.Instance.IncrementScore("<LEADERBOARD_ID_KILLS>", (byte)playDataRecord.kill);

        //Play Time Calc
        float gameTime = Time.timeSinceLevelLoad;
        int minutes = Mathf.FloorToInt(gameTime / 60.0f);
        int seconds = Mathf.FloorToInt(gameTime - minutes * 60);
        string convertTime = string.Format("{0:00}:{1:00}", minutes, seconds);
        panelResult.liveTime.text = convertTime;

        panelResult.getExp.text = nRewardExp.ToString();

        // The free button appears only when an ad is ready; "200" matches the gold that
        // AdvertisementResult grants.
        if (Advertisement.IsReady())
        {
            panelResult.freeGemButton.SetActive(true);
            panelResult.getRewardAds.text = "200";
        }
        else
        {
            panelResult.freeGemButton.SetActive(false);
        }

        panelResult.resultView.SetActive(true);
    }

    private void GameFailed()
    {
        state = State.Wait;
        StartCoroutine("GameFailedCoroutine");
    }

    /// <summary>
    /// Pays out the same way as a clear, but without the stage reward, the achievement, the stage
    /// opening or the ad button.
    /// </summary>
    private IEnumerator GameFailedCoroutine()
    {
        onPopup = true;

        GetComponent<AudioSource>().PlayOneShot(panelResult.FX_MissionFailed, Singleton<DataManager>.Instance.gameOption.volumeSFX);
        panelResult.panel.SetActive(true);
        panelResult.missionFailed.SetActive(true);

        yield return new WaitForSeconds(3.0f);

        Time.timeScale = 0;

        int nRewardExp = (int)((int)playDataRecord.exp * Singleton<DataManager>.Instance.CaculateAddExpPercent()); // 게임실패
        Singleton<DataManager>.Instance.gameDataACT.exp += nRewardExp;

        int nRewardGold = (int)((int)playDataRecord.gold * Singleton<DataManager>.Instance.CaculateAddGoldPercent()); // 게임실패
        Singleton<DataManager>.Instance.gameDataACT.gold += nRewardGold;

        Singleton<DataManager>.Instance.gameDataACT.cash += playDataRecord.gem;

        Singleton<DataManager>.Instance.gameDataACT.upgradeScroll += playDataRecord.upgradeScroll;
        Singleton<DataManager>.Instance.SaveData();

        //Result
        panelUserControl.panel.SetActive(false);
        controller.enabled = false;
        panelResult.missionFailed.SetActive(false);
        panelResult.getGold.text = nRewardGold.ToString();
        panelResult.getGem.text = playDataRecord.gem.ToString();
        panelResult.getScroll.text = "x" + playDataRecord.upgradeScroll.ToString();
        panelResult.getRewardStage.text = "0";
        panelResult.getRewardAds.text = "0";
        panelResult.killCnt.text = playDataRecord.kill.ToString();
        panelResult.headshotCnt.text = playDataRecord.actionHeadShotCnt.ToString();

        Singleton<GooglePlayManager>.Instance.IncrementScore("<LEADERBOARD_ID_KILLS>", (byte)playDataRecord.kill);

        //Play Time Calc
        float gameTime = Time.timeSinceLevelLoad;
        int minutes = Mathf.FloorToInt(gameTime / 60.0f);
        int seconds = Mathf.FloorToInt(gameTime - minutes * 60);
        string convertTime = string.Format("{0:00}:{1:00}", minutes, seconds);
        panelResult.liveTime.text = convertTime;

        panelResult.getExp.text = nRewardExp.ToString();

        panelResult.freeGemButton.SetActive(false);
        panelResult.resultView.SetActive(true);
    }
    #endregion

    //<--GameUpdate
    #region Ads ##########################################
    public void Show()
    {
        // Plays a rewarded ad from the "rewardedVideoZone" placement, and the outcome arrives in
        // AdvertisementResult.
        Advertisement.Show("rewardedVideoZone", new ShowOptions
        {
            resultCallback = AdvertisementResult
        });
    }

    private void AdvertisementResult(ShowResult result)
    {
        // Only a finished view pays the 200 gold and saves; skipped or failed views are only
        // logged.
        if (result == ShowResult.Finished)
        {
            Singleton<DataManager>.Instance.gameDataACT.gold += 200;
            Singleton<DataManager>.Instance.SaveData();

            StartCoroutine(DelaySound());
        }

        else
        {
            Debug.Log("Ads : " + result.ToString());
        }
    }

    private IEnumerator DelaySound()
    {
        // Hides the button so the ad is not offered twice on the same result screen.
        panelResult.freeGemButton.SetActive(false);
        yield return new WaitForSeconds(0.2f);
    }
    #endregion

    #region Score ##########################################
    /// <summary>
    /// Only gameMode 0 has a kill target. The master closes and hides the room five kills before
    /// the target, so a target of 30 closes it at 25. On reaching the target, refTime moves back by
    /// the whole match length and is published, so every client's remaining time drops to zero or
    /// below and UpdateMissionType ends the match. Example: gameTime 10 turns refTime 1000 into
    /// 400.
    /// </summary>
    private bool CheckGameEnd(int mapMode, int kill)
    {
        if (gameMode != 0)
        {
            return false;
        }

        int map = (int)PhotonNetwork.room.customProperties["map"];
        int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

        if (PhotonNetwork.isMasterClient &&
            PhotonNetwork.room.open &&
            kill >= gameModeKill - 5)
        {
            PhotonNetwork.room.open = false;
            PhotonNetwork.room.visible = false;
        }

        if (kill >= gameModeKill)
        {
            float time = gameTime * 60.0f;
            refTime = refTime - time;
            Hashtable customRoomProperties = new Hashtable();
            customRoomProperties.Add("refTime", refTime);
            PhotonNetwork.room.SetCustomProperties(customRoomProperties);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds one kill or death to this player's Photon properties by reading, incrementing and
    /// writing back. A kill also raises a room counter (totalScore for mapMode 102, otherwise
    /// totalScoreRed or totalScoreBlue by team) and passes the new value to CheckGameEnd. Outside
    /// mapMode 102, a player with no team gains a kill but adds no team score.
    /// </summary>
    public void SetCustomPropertiesKDA(string key)
    {
        if (mapMode == 102)
        {
            if (key == "kill")
            {
                int kill = (int)PhotonNetwork.player.customProperties["kill"];
                kill++;
                Hashtable playerRoomProperties = new Hashtable();
                playerRoomProperties.Add("kill", kill);
                PhotonNetwork.player.SetCustomProperties(playerRoomProperties);

                int score = (int)PhotonNetwork.room.customProperties["totalScore"];
                score++;
                Hashtable customRoomProperties = new Hashtable();
                customRoomProperties.Add("totalScore", score);
                PhotonNetwork.room.SetCustomProperties(customRoomProperties);

                if (gameMode == 0)
                {
                    int map = (int)PhotonNetwork.room.customProperties["map"];
                    int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

                    // In mapMode 102 the label shows this player's kills rather than the room
                    // total, e.g. "12 / 30".
                    panelMultiPlayMissionTeamMatch.labelTotalScore.text = string.Format("{0} / {1}", kill.ToString(), gameModeKill);
                }
                else
                {
                    panelMultiPlayMissionTeamMatch.labelTotalScore.text = kill.ToString();
                }

                // The player's own kill count is checked against the target, so the first player
                // to reach it ends the match.
                CheckGameEnd(mapMode, kill);
            }

            else if (key == "death")
            {
                int death = (int)PhotonNetwork.player.customProperties["death"];
                death++;
                Hashtable playerRoomProperties = new Hashtable();
                playerRoomProperties.Add("death", death);
                PhotonNetwork.player.SetCustomProperties(playerRoomProperties);
            }
        }

        else
        {
            if (key == "kill")
            {
                int kill = (int)PhotonNetwork.player.customProperties["kill"];
                kill++;
                Hashtable playerRoomProperties = new Hashtable();
                playerRoomProperties.Add("kill", kill);
                PhotonNetwork.player.SetCustomProperties(playerRoomProperties);

                if (PhotonNetwork.player.GetTeam() == PunTeams.Team.red)
                {
                    int scoreRed = (int)PhotonNetwork.room.customProperties["totalScoreRed"];
                    scoreRed++;
                    Hashtable customRoomProperties = new Hashtable();
                    customRoomProperties.Add("totalScoreRed", scoreRed);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties);

                    if (gameMode == 0)
                    {
                        int map = (int)PhotonNetwork.room.customProperties["map"];
                        int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

                        panelMultiPlayMissionTeamMatch.labelRedTeamScore.text = string.Format("{0} / {1}", scoreRed.ToString(), gameModeKill);
                    }
                    else
                    {
                        panelMultiPlayMissionTeamMatch.labelRedTeamScore.text = scoreRed.ToString();
                    }

                    CheckGameEnd(mapMode, scoreRed);
                }

                else if (PhotonNetwork.player.GetTeam() == PunTeams.Team.blue)
                {
                    int score = (int)PhotonNetwork.room.customProperties["totalScoreBlue"];
                    score++;
                    Hashtable customRoomProperties = new Hashtable();
                    customRoomProperties.Add("totalScoreBlue", score);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties);

                    if (gameMode == 0)
                    {
                        int map = (int)PhotonNetwork.room.customProperties["map"];
                        int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

                        panelMultiPlayMissionTeamMatch.labelBlueTeamScore.text = string.Format("{0} / {1}", score.ToString(), gameModeKill);
                    }
                    else
                    {
                        panelMultiPlayMissionTeamMatch.labelBlueTeamScore.text = score.ToString();
                    }

                    CheckGameEnd(mapMode, score);
                }
            }

            else if (key == "death")
            {
                int death = (int)PhotonNetwork.player.customProperties["death"];
                death++;
                Hashtable playerRoomProperties = new Hashtable();
                playerRoomProperties.Add("death", death);
                PhotonNetwork.player.SetCustomProperties(playerRoomProperties);
            }
        }
    }

    /// <summary>
    /// Rewrites the personal score label every frame in mapMode 102, the mode that binds
    /// labelTotalScore.
    /// </summary>
    private void UpdateScore()
    {
        if (!PhotonNetwork.inRoom)
        {
            return;
        }

        int kill = (int)PhotonNetwork.player.customProperties["kill"];

        if (gameMode == 0)
        {
            int map = (int)PhotonNetwork.room.customProperties["map"];
            int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

            panelMultiPlayMissionTeamMatch.labelTotalScore.text = string.Format("{0} / {1}", kill.ToString(), gameModeKill);
        }
        else
        {
            panelMultiPlayMissionTeamMatch.labelTotalScore.text = kill.ToString();
        }
    }

    /// <summary>
    /// Fills the team labels from the room's score properties: "7 / 30" with a kill target,
    /// otherwise just "7".
    /// </summary>
    private void UpdateTeamScore()
    {
        if (!PhotonNetwork.inRoom)
        {
            return;
        }

        int scoreBlue = (int)PhotonNetwork.room.customProperties["totalScoreBlue"];
        int scoreRed = (int)PhotonNetwork.room.customProperties["totalScoreRed"];

        if (gameMode == 0)
        {
            int map = (int)PhotonNetwork.room.customProperties["map"];
            int gameModeKill = Singleton<DBTableManager>.Instance.defineMapInfo[map].targetKill;

            panelMultiPlayMissionTeamMatch.labelBlueTeamScore.text = string.Format("{0} / {1}", scoreBlue.ToString(), gameModeKill);
            panelMultiPlayMissionTeamMatch.labelRedTeamScore.text = string.Format("{0} / {1}", scoreRed.ToString(), gameModeKill);
        }
        else
        {
            panelMultiPlayMissionTeamMatch.labelBlueTeamScore.text = scoreBlue.ToString();
            panelMultiPlayMissionTeamMatch.labelRedTeamScore.text = scoreRed.ToString();
        }
    }
    #endregion

    #region Initialize Other method ##########################################
    /// <summary>
    /// Offline stages build their monster source as a child object: generation 1 gets a
    /// MonsterGenerator, and 2 gets a MonsterSpawner plus a FieldItemSpawner; other values build
    /// nothing. Online, only the world camera is looked up.
    /// </summary>
    private void InitGameManager()
    {
        if (PhotonNetwork.offlineMode)
        {
            if (defineStage.generation == 1) // for campaign database data
            {

                GameObject go = new GameObject("_MonsterGenerator");
                go.transform.parent = this.transform;

                monsterGenerator = go.AddComponent<MonsterGenerator>();
                monsterGenerator.Initialize();
            }

            else if (defineStage.generation == 2) //arcade
            {
                GameObject go = new GameObject("_MonsterSpawner");
                go.transform.parent = this.transform;

                monsterSpawner = go.AddComponent<MonsterSpawner>();
                monsterSpawner.Initialize();

                GameObject go2 = new GameObject("_FieldItemSpawner");
                go2.transform.parent = this.transform;

                fieldItemSpawner = go2.AddComponent<FieldItemSpawner>();
                fieldItemSpawner.Initialize();
            }
        }

        else
        {
            worldCam = GameObject.FindWithTag("WorldCamera");
        }
    }

    private void InitMissionType()
    {
        /// 오프라인 모드이면...
        if (PhotonNetwork.offlineMode)
        {
            // selectStage.stageIdx picks the stage row. Types 1 and 2 both show the counter set to
            // spawnLength, and type 3 shows its own object.
            int stage = Singleton<DataManager>.Instance.selectStage.stageIdx;
            defineStage = Singleton<DBTableManager>.Instance.defineStage[stage];

            if (defineStage.missionType == 1)
            {
                panelMissionType.missionType1.SetActive(true);
                panelMissionType.missionType1_Label_ZombieCount.text = defineStage.spawnLength.ToString();
            }

            else if (defineStage.missionType == 2)
            {
                panelMissionType.missionType1.SetActive(true);
                panelMissionType.missionType1_Label_ZombieCount.text = defineStage.spawnLength.ToString();
            }

            else if (defineStage.missionType == 3)
            {
                panelMissionType.missionType3.SetActive(true);
            }
        }

        /// 멀티플레이
        else
        {
            // The room must already carry the map, gm, t and knife properties read here.
            int map = (int)PhotonNetwork.room.customProperties["map"];
            mapMode = Singleton<DBTableManager>.Instance.defineMapInfo[map].gamemode;
            gameMode = (int)PhotonNetwork.room.customProperties["gm"];
            gameTime = (int)PhotonNetwork.room.customProperties["t"];
            knifemode = (bool)PhotonNetwork.room.customProperties["knife"];

            if (mapMode == 101)
            {
                // The master stamps the start with its Photon time and zeroes the score
                // properties. Other clients read refTime, so it must already be published;
                // UpdateMissionType re-reads it every frame anyway.
                if (PhotonNetwork.isMasterClient)
                {
                    refTime = (float)PhotonNetwork.time;

                    Hashtable customRoomProperties = new Hashtable();
                    customRoomProperties.Add("refTime", refTime);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties);

                    Hashtable customRoomProperties1 = new Hashtable();
                    customRoomProperties1.Add("totalScoreRed", 0);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties1);

                    Hashtable customRoomProperties2 = new Hashtable();
                    customRoomProperties2.Add("totalScoreBlue", 0);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties2);
                }
                else
                {
                    refTime = (float)PhotonNetwork.room.customProperties["refTime"];
                }

                panelMissionType.missionType101.SetActive(true);
                // The timer and score labels are bound by child path, so renaming those children
                // breaks the binding.
                GameObject obj = panelMissionType.missionType101.transform.FindChild("Label_Time").gameObject;
                panelMultiPlayMissionTeamMatch.labelTimer = obj.GetComponent<UILabel>();

                obj = panelMissionType.missionType101.transform.Find("Red/Label_KillCnt_Red").gameObject;
                panelMultiPlayMissionTeamMatch.labelRedTeamScore = obj.GetComponent<UILabel>();

                obj = panelMissionType.missionType101.transform.Find("Blue/Label_KillCnt_Blue").gameObject;
                panelMultiPlayMissionTeamMatch.labelBlueTeamScore = obj.GetComponent<UILabel>();

                panelMultiPlayMissionTeamMatch.labelTotalScore = null;
            }
            else if (mapMode == 102)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    refTime = (float)PhotonNetwork.time;

                    Hashtable customRoomProperties = new Hashtable();
                    customRoomProperties.Add("refTime", refTime);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties);

                    Hashtable customRoomProperties1 = new Hashtable();
                    customRoomProperties1.Add("totalScore", 0);
                    PhotonNetwork.room.SetCustomProperties(customRoomProperties1);
                }
                else
                {
                    refTime = (float)PhotonNetwork.room.customProperties["refTime"];
                }

                panelMissionType.missionType102.SetActive(true);
                GameObject obj = panelMissionType.missionType102.transform.FindChild("Label_Time").gameObject;
                panelMultiPlayMissionTeamMatch.labelTimer = obj.GetComponent<UILabel>();

                panelMultiPlayMissionTeamMatch.labelRedTeamScore = null;
                panelMultiPlayMissionTeamMatch.labelBlueTeamScore = null;

                // In mapMode 102 the red kill label serves as the personal score label.
                obj = panelMissionType.missionType102.transform.Find("Red/Label_KillCnt_Red").gameObject;
                panelMultiPlayMissionTeamMatch.labelTotalScore = obj.GetComponent<UILabel>();
            }
        }
        // Shown in every mode once the mode's children are set.
        panelMissionType.panel.SetActive(true);
    }

    /// <summary>
    /// Runs once per match, guarded by gameOver, and cancels any pending respawn. Both branches
    /// hide the play panels, show the result leaderboard and world camera, and destroy the player
    /// through Photon. They then add the leaderboard's reward to gold and exp and save.
    /// </summary>
    private void MultiGameEnd(int mapMode)
    {
        if (gameOver)
        {
            return;
        }

        gameOver = true;

        if (canRespawn)
        {
            canRespawn = false;
        }

        if (mapMode == 101)
        {
            // Die panel
            panelMultiPlayDie.panel.SetActive(false);

            // Pause panel
            panelMultiPlayTeamSelect.panel.SetActive(false);
            panelPause.panel.SetActive(false);
            panelOption.panel.SetActive(false);

            // In game panel
            panelUserInfo.panel.SetActive(false);
            panelUserControl.panel.SetActive(false);
            panelMultiPlayMissionTeamMatch.panel.SetActive(false);

            // Leader board
            panelMultiPlayLeaderBoard.leaderBoard.ShowLeaderBoard("GameResult", true, Vector3.zero);
            worldCam.SetActive(true);

            // Destroy player
            if (player != null)
            {
                PhotonNetwork.Destroy(player);
            }

            // Player coin + score calc.
            Vector2 playerReward = panelMultiPlayLeaderBoard.leaderBoard.PlayerRewardCalc(
                                    (int)PhotonNetwork.room.customProperties["totalScoreRed"],
                                    (int)PhotonNetwork.room.customProperties["totalScoreBlue"],
                                    gameMode,
                                    PhotonNetwork.player);

            // For mapMode 101 the reward comes from both team totals: x is coin and y is exp.
            int playerCoin = (int)playerReward[0];
            int playerExp = (int)playerReward[1];

            // Calc all mode. Only get playername.
            Singleton<DataManager>.Instance.gameDataACT.gold += playerCoin;
            Singleton<DataManager>.Instance.gameDataACT.exp += playerExp;

            // Save
            Singleton<DataManager>.Instance.SaveData();
        }
        else
        {
            // mapMode 102 makes the "Red" child visible again for the result.
            Transform trans = panelMissionType.missionType102.transform.Find("Red");
            trans.gameObject.SetActive(true);

            // Die panel
            panelMultiPlayDie.panel.SetActive(false);

            // Pause panel
            panelMultiPlaySelect.panel.SetActive(false);
            panelAutoBuy.SetActive(false);
            panelPause.panel.SetActive(false);
            panelOption.panel.SetActive(false);

            // In game panel
            panelUserInfo.panel.SetActive(false);
            panelUserControl.panel.SetActive(false);
            panelMultiPlayMissionTeamMatch.panel.SetActive(false);

            // Leader board

            panelMultiPlayLeaderBoard.leaderBoard.ShowLeaderBoard("GameResult", true, Vector3.zero);
            worldCam.SetActive(true);

            // Destroy player
            if (player != null)
            {
                PhotonNetwork.Destroy(player);
            }

            // Rank comes from sorting every room player by the kill property, highest first. kill
            // is parsed from its string form, and rank must be stored as a byte.
            int playerScore = (int)PhotonNetwork.player.customProperties["kill"];

            // player sort, follow the kill score.
            List<MultiPlayLeaderBoard.TempPlayerData> sortedPlayerList = new List<MultiPlayLeaderBoard.TempPlayerData>();
            foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList)
            {
                MultiPlayLeaderBoard.TempPlayerData temp = new MultiPlayLeaderBoard.TempPlayerData();
                temp.name = photonPlayer.name;
                temp.rank = (byte)photonPlayer.customProperties["rank"];
                temp.kill = int.Parse(photonPlayer.customProperties["kill"].ToString());
                temp.death = photonPlayer.customProperties["death"].ToString();
                temp.country = photonPlayer.customProperties["country"].ToString();
                temp.player = photonPlayer;
                sortedPlayerList.Add(temp);
            }

            // List.Sort is not stable, so players with equal kills may come out in either order
            // and can swap ranks.
            sortedPlayerList.Sort((x, y) =>
            {
                if (x.kill > y.kill)
                {
                    return -1;
                }

                if (x.kill < y.kill)
                {
                    return 1;
                }

                return 0;
            });

            // playerRank is this player's 0-based place; if the local player is not in the list,
            // it ends equal to the list count.
            int playerRank = 0;
            for (playerRank = 0; playerRank < sortedPlayerList.Count; playerRank++)
            {
                if (sortedPlayerList[playerRank].player == PhotonNetwork.player)
                {
                    break;
                }
            }

            // Player coin + score calc.
            Vector4 playerReward = panelMultiPlayLeaderBoard.leaderBoard.PlayerRewardCalc(
                                                                                        playerScore,
                                                                                        gameMode,
                                                                                        PhotonNetwork.player,
                                                                                        playerRank);

            // Calc all mode. Only get playername.
            Singleton<DataManager>.Instance.gameDataACT.gold += (int)playerReward.x + (int)playerReward.z;
            // For the 102 reward, the line above adds x and z to gold, and here y and w go to exp.
            Singleton<DataManager>.Instance.gameDataACT.exp += (int)playerReward.y + (int)playerReward.w;

            // Save
            Singleton<DataManager>.Instance.SaveData();
        }
    }

    private void UpdateMissionType()
    {
        /// 오프라인 모드에서 항시 정보 업데이트
        if (PhotonNetwork.offlineMode)
        {
            // Type 1: remaining = spawnLength − kills, so 30 − 28 gives 2. At zero the label is
            // clamped, and either the big boss spawns once while the mission keeps running, or the
            // mission succeeds.
            if (defineStage.missionType == 1)
            {
                int count = defineStage.spawnLength - (byte)playDataRecord.kill;

                panelMissionType.missionType1_Label_ZombieCount.text = count.ToString();

                if (count <= 0)
                {
                    count = 0;
                    panelMissionType.missionType1_Label_ZombieCount.text = count.ToString();

                    /// BigBoss 소환
                    if (defineStage.bigBoss == true)
                    {
                        if (bigBossSpawn == false)
                        {
                            bigBossSpawn = true;
                            // MonsterSpawn goes through monsterGenerator, which only generation 1
                            // stages create.
                            MonsterSpawn(SpawnPointBigBoss.trans, true);
                        }
                    }

                    else
                    {
                        //Ending..
                        missionSuccess = true;
                        state = State.Over;
                    }
                }
            }

            /// 지키기.
            else if (defineStage.missionType == 2)
            {
                // Type 2 succeeds when the counter reaches zero and fails when every defense
                // object is broken; an empty list also counts as all broken.
                int count = defineStage.spawnLength - (byte)playDataRecord.kill;
                panelMissionType.missionType1_Label_ZombieCount.text = count.ToString();

                /// 승리 조건
                if (count <= 0)
                {
                    count = 0;
                    panelMissionType.missionType1_Label_ZombieCount.text = count.ToString();
                    missionSuccess = true;
                    state = State.Over;
                }

                else
                {
                    bool success = true;

                    //DefenseObject
                    for (int i = 0; i < defenseObject.Count; i++)
                    {
                        if (!defenseObject[i].isBroken)
                        {
                            success = false;
                        }
                    }

                    /// 실패 조건
                    if (success == true)
                    {
                        missionSuccess = false;
                        state = State.Over;
                    }
                }
            }
        }

        /// 멀티플레이
        else
        {
            // Gone from the room (a disconnect) while the lobby is loading: nothing to update.
            if (!PhotonNetwork.inRoom)
            {
                return;
            }

            // refTime is re-read every frame, so a change made by CheckGameEnd on any client
            // reaches every timer. Remaining time shows as mm:ss, so 125.4 s gives "02:05".
            refTime = (float)PhotonNetwork.room.customProperties["refTime"];
            if (mapMode == 101)
            {
                float elapsedTime = (float)PhotonNetwork.time - refTime;
                int roomGameTime = gameTime * 60;

                float remaingTime = roomGameTime - elapsedTime;
                int minutes = Mathf.FloorToInt(remaingTime / 60.0f);
                int seconds = Mathf.FloorToInt(remaingTime - minutes * 60);
                string time = string.Format("{0:00}:{1:00}", minutes, seconds);
                panelMultiPlayMissionTeamMatch.labelTimer.text = time;

                UpdateTeamScore();

                // 게임이 10초 이하면 closed
                if ((roomGameTime - elapsedTime) <= 10.0f &&
                    PhotonNetwork.room.open &&
                    PhotonNetwork.isMasterClient)
                {
                    // In the last 10 s the master closes and hides the room so no one can join a
                    // finishing match.
                    PhotonNetwork.room.open = false;
                    PhotonNetwork.room.visible = false;
                }

                // At zero or below the match ends locally, since every client runs its own
                // MultiGameEnd.
                if (remaingTime <= 0)
                {
                    MultiGameEnd(mapMode);
                }
            }

            else if (mapMode == 102)
            {
                float elapsedTime = (float)PhotonNetwork.time - refTime;
                int roomGameTime = gameTime * 60;

                float remaingTime = roomGameTime - elapsedTime;
                int minutes = Mathf.FloorToInt(remaingTime / 60.0f);
                int seconds = Mathf.FloorToInt(remaingTime - minutes * 60);
                string time = string.Format("{0:00}:{1:00}", minutes, seconds);
                panelMultiPlayMissionTeamMatch.labelTimer.text = time;

                UpdateScore();

                if ((roomGameTime - elapsedTime) <= 10.0f &&
                    PhotonNetwork.room.open &&
                    PhotonNetwork.isMasterClient)
                {
                    PhotonNetwork.room.open = false;
                    PhotonNetwork.room.visible = false;
                }

                if (remaingTime <= 0)
                {
                    MultiGameEnd(mapMode);
                }
            }
        }
    }
    #endregion

    //GamePlay-->
    #region Spawn Object or Player ##########################################
    /// <summary>
    /// Spawn our player.
    /// </summary>
    /// <param name="pos"> 스폰시킬 플레이어의 Position</param>
    /// <param name="rot"> 스폰시킬 플레이어의 Rotation</param>
    public void SpawnPlayer(Vector3 pos, Quaternion rot)
    {
        // The gear ids are serialized into a string and sent as instantiation data with the
        // networked Player prefab.
        string json = PlayerPrefsPro.ClassToString(Singleton<DataManager>.Instance.gameMountInfo);
        GameObject go = PhotonNetwork.Instantiate("Player", pos, rot, 0, new object[] { json });

        player = go;
        controller = go.GetComponent<FPSController>();
        onHealth = go.GetComponent<OnHealth>();

        // The option appliers and item UI need controller, so they run after it is taken from the
        // new prefab.
        ApplyOptionControlSensitivity();
        ApplyOptionControlAutoFire();
        ApplyOptionControlLeftControl();
        ApplyOptionControlInvertCam();

        // Limits come before consume info because InitLimitConsumeInfo sets temp_bomb and
        // temp_medical, which the stock counts include.
        InitLimitConsumeInfo();
        UpdateLimitConsumeInfo();

        InitConsumeInfo();
        UpdateConsumeInfo();

        go.GetComponent<MultiPlayPlayer>().Initialize();
        go.GetComponent<MultiPlayUserInfo>().Initialize();

        targets.Add(player.transform);

        panelUserInfo.panel.SetActive(true);
        panelUserControl.panel.SetActive(true);

        // Knife mode forces the melee hand and hides the gun, melee, reload and grenade buttons.
        // The medical button keeps whatever InitConsumeInfo set, since UpdateItemUI is skipped.
        if (knifemode == true)
        {
            controller.SetHandType(FPSController.HandType.Melee);
        }

        bool consume = !knifemode;
        panelUserControl.swapGun.button.gameObject.SetActive(consume);
        panelUserControl.swapMelee.button.gameObject.SetActive(consume);
        panelUserControl.btnReload.gameObject.SetActive(consume);
        panelUserControl.swapConsume[0].button.gameObject.SetActive(consume);

        if (!knifemode)
        {
            UpdateItemUI();
        }

        // The burst button starts in its disabled look on each spawn.
        panelUserControl.btnBurstSprite.spriteName = "UI_Btn_PAMPAS_Disable";
    }

    /// <summary>
    /// Total mission HP is chosen by stage number (up to 20 easy, up to 40 normal, otherwise hard)
    /// and split evenly: 900 hard HP over 3 points gives 300 each.
    /// </summary>
    void SpawnDefenseObject()
    {
        SpawnPointDefenseObject[] sp = FindObjectsOfType<SpawnPointDefenseObject>();

        float healthEach = 0.0f;

        /// 스테이지 난이도에 따라 DefenseObject의 체력을 정해줌.
        if (Singleton<DataManager>.Instance.selectStage.stage <= 20)
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[2].easyHP;
        }
        else if (Singleton<DataManager>.Instance.selectStage.stage <= 40)
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[2].normalHP;
        }
        else
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[2].hardHP;
        }

        healthEach /= (float)sp.Length;

        for (int i = 0; i < sp.Length; i++)
        {
            GameObject go = PhotonNetwork.Instantiate("DefenseObject", sp[i].trans.position, sp[i].trans.rotation, 0);
            // Each object takes a scene view id from AllocateSceneViewID in place of the one it
            // was created with.
            go.GetPhotonView().viewID = PhotonNetwork.AllocateSceneViewID();
            targets.Add(go.transform);
            defenseObject.Add(go.GetComponent<DefenseObject>());
            go.GetComponent<DefenseObject>().health = healthEach;
        }
    }

    /// <summary>
    /// Spawns one escorted non-player at its spawn point with the full tier HP, not a share.
    /// </summary>
    private void SpawnNonPlayer()
    {
        GameObject go = PhotonNetwork.Instantiate("NonPlayer", SpawnPointNonPlayer.trans.position, SpawnPointNonPlayer.trans.rotation, 0);
        go.GetPhotonView().viewID = PhotonNetwork.AllocateSceneViewID();
        targets.Add(go.transform);

        /// 스테이지 난이도에 따라 NonPlayer의 체력을 정해줌.
        float healthEach = 0.0f;
        if (Singleton<DataManager>.Instance.selectStage.stage <= 20)
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[3].easyHP;
        }
        else if (Singleton<DataManager>.Instance.selectStage.stage <= 40)
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[3].normalHP;
        }
        else
        {
            healthEach = Singleton<DBTableManager>.Instance.refMissionType[3].hardHP;
        }

        go.GetComponent<NonPlayerController>().health = healthEach;
    }
    #endregion

    #region Swap Gun, Melee, Consume ##########################################
    /// <summary>
    /// 
    /// HandTypes
    /// 
    /// - Primary
    /// - Secondary
    /// - Melee
    /// - Bomb
    /// - Medical
    /// 
    /// Gun, Melee State
    /// 
    /// 1. 무기를 들고 있는 상태
    ///     Gun -> Melee (conditions)
    ///     Melee -> Gun 
    ///     Gun -> Consume (conditions)
    ///     Consume -> Gun
    /// 2. 중력탄을 던지는 동작
    ///     Throw -> Gun (direct)
    /// 3. 메딕팩을 먹는 동작
    ///     Medical -> Gun (direct)
    /// 
    /// </summary>
    /// <param name="name">Name of condition</param>
    public void UISwapContol(string name)
    {
        // Knife mode ignores every swap, and so does an open bomb or medical action, whose release
        // flag the branches below set.
        if (knifemode)
        {
            return;
        }

        if (controller.FPSTouch.WindowBombBtnRelease
            || controller.FPSTouch.WindowMedicalBtnRelease)
        {
            return;
        }

        /// Melee <-> Gun (Primary, Secondary)
        if (name == "Swap_Gun")
        {
            // Swap_Gun toggles between primary and secondary. From melee it returns to primary
            // when the last gun was secondary, otherwise to the last hand. UpdateSwapGunInfo reads
            // controller.currentWeapon, so it comes after SetHandType.
            if (controller.handType == FPSController.HandType.Primary)
            {
                controller.SetHandType(FPSController.HandType.Secondary);
                UpdateSwapGunInfo(Singleton<DataManager>.Instance.gameMountInfo.secondary);
            }
            else if (controller.handType == FPSController.HandType.Secondary)
            {
                controller.SetHandType(FPSController.HandType.Primary);
                UpdateSwapGunInfo(Singleton<DataManager>.Instance.gameMountInfo.primary);
            }
            else if (controller.handType == FPSController.HandType.Melee)
            {
                if (controller.lastHandType == FPSController.HandType.Secondary)
                {
                    controller.SetHandType(FPSController.HandType.Primary);
                    UpdateSwapGunInfo(Singleton<DataManager>.Instance.gameMountInfo.primary);
                    UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameMountInfo.melee);
                }
                else
                {
                    controller.SetHandType(controller.lastHandType);
                    UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameMountInfo.melee);
                }
            }
        }

        /// Gun <-> Melee
        else if (name == "Swap_Melee")
        {
            // From melee the last hand is restored. When going to melee, the melee button gets the
            // mark of the gun just put away, picked by lastHandType as read after SetHandType.
            if (controller.handType == FPSController.HandType.Melee)
            {
                controller.SetHandType(controller.lastHandType);
                UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameMountInfo.melee);
            }
            else
            {
                controller.SetHandType(FPSController.HandType.Melee);
                if (controller.lastHandType == FPSController.HandType.Primary)
                {
                    UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameMountInfo.primary);
                }
                else if (controller.lastHandType == FPSController.HandType.Secondary)
                {
                    UpdateSwapMeleeInfo(Singleton<DataManager>.Instance.gameMountInfo.secondary);
                }
            }
        }

        /// Gun <-> Bomb
        else if (name == "Swap_Bomb")
        {
            // Stock is the inventory plus the event bonus. The throw is refused while a bomb or
            // medical action is in hand, and while limitCount is zero or less.
            int amount = Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount + (int)temp_bomb;

            if (controller.handType == FPSController.HandType.Bomb
                || controller.handType == FPSController.HandType.Medical) // 심의 문제로 수정.
            {
                return;
            }

            if ((int)panelUserControl.swapConsume[0].limitCount <= 0)
            {
                return;
            }

            // With no stock, a grenade costs 150 gold and is added to the stock the throw uses. The
            // throw is refused when gold is under 150 or AutoGrenadeUse (default 1) is off.
            if (amount <= 0)
            {
                if ((int)Singleton<DataManager>.Instance.gameDataACT.gold < 150 || PlayerPrefs.GetInt("AutoGrenadeUse", 1) != 1)
                {
                    return;
                }
                else
                {
                    Singleton<DataManager>.Instance.gameDataACT.gold -= 150;
                    Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount += 1;
                }
            }

            // The release flag blocks further swaps until it is cleared.
            controller.FPSTouch.WindowBombBtnRelease = true;
            controller.SetHandType(FPSController.HandType.Bomb);
        }

        /// Gun <-> Medical
        else if (name == "Swap_Medical")
        {
            // Same rules as the grenade, using the medical slot, 100 gold and the AutoHealUse
            // setting.
            int amount = Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount + (int)temp_medical;

            if (controller.handType == FPSController.HandType.Bomb
                || controller.handType == FPSController.HandType.Medical) // 심의 문제로 수정.
            {
                return;
            }

            if ((int)panelUserControl.swapConsume[1].limitCount <= 0)
            {
                return;
            }

            if (amount <= 0)
            {
                if ((int)Singleton<DataManager>.Instance.gameDataACT.gold < 100 || PlayerPrefs.GetInt("AutoHealUse", 1) != 1)
                {
                    return;
                }
                else
                {
                    Singleton<DataManager>.Instance.gameDataACT.gold -= 100;
                    Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount += 1;
                }
            }

            controller.FPSTouch.WindowMedicalBtnRelease = true;
            controller.SetHandType(FPSController.HandType.Medical);
        }
    }

    /// <summary>
    /// Hides the buttons of empty slots (id 0). With only one gun mounted, the gun button stays
    /// visible but its collider is off, so it cannot toggle; with no gun at all, both the gun and
    /// melee buttons are hidden.
    /// </summary>
    public void UpdateItemUI()
    {
        UserMountInfo mount = Singleton<DataManager>.Instance.gameMountInfo;


        if (mount.primary == 0 && mount.secondary == 0)
        {
            panelUserControl.swapMelee.button.gameObject.SetActive(false);
            panelUserControl.swapGun.button.gameObject.SetActive(false);
        }

        if (mount.primary == 0 || mount.secondary == 0)
        {
            Collider c1 = panelUserControl.swapGun.button.GetComponent<Collider>();
            if (c1 != null)
            {
                c1.enabled = false;
            }

            Collider2D c2 = panelUserControl.swapGun.button.GetComponent<Collider2D>();
            if (c2 != null)
            {
                c2.enabled = false;
            }
        }

        if (mount.consume[0] == 0)
        {
            panelUserControl.swapConsume[0].button.gameObject.SetActive(false);
        }

        if (mount.consume[1] == 0)
        {
            panelUserControl.swapConsume[1].button.gameObject.SetActive(false);
        }

        if (mount.melee == 0)
        {
            panelUserControl.swapMelee.button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Id 0 is ignored. The sprite name is "Mark_" plus the item's objName, and the slider holds
    /// the magazine fraction, so 18 of 30 rounds gives 0.6.
    /// </summary>
    public void UpdateSwapGunInfo(int idx)
    {
        if (idx == 0)
        {
            return;
        }

        DefineItem define = Singleton<DBTableManager>.Instance.defineItem[idx];
        sb.Append("Mark_");
        sb.Append(define.objName);
        panelUserControl.swapGun.spriteGun.spriteName = sb.ToString();
        sb.Length = 0;
        panelUserControl.swapGun.spriteGun.MakePixelPerfect();

        panelUserControl.swapGun.objName.text = define.objName;

        float bulletPerClip = (int)controller.currentWeapon.bulletPerClip;
        float bulletInMagazine = (int)controller.currentWeapon.bulletInMagazine;
        int bulletLeft = (int)controller.currentWeapon.bulletLeft;

        panelUserControl.swapGun.bulletSlider.value = bulletInMagazine / bulletPerClip;
        panelUserControl.swapGun.bulletInMagazine.text = bulletInMagazine.ToString();
        panelUserControl.swapGun.bulletLeft.text = bulletLeft.ToString();
    }

    /// <summary>
    /// Applies the gun button's sprite rule to the melee button.
    /// </summary>
    public void UpdateSwapMeleeInfo(int idx)
    {
        if (idx == 0)
        {
            return;
        }

        DefineItem define = Singleton<DBTableManager>.Instance.defineItem[idx];
        sb.Append("Mark_");
        sb.Append(define.objName);
        panelUserControl.swapMelee.spriteMelee.spriteName = sb.ToString();
        sb.Length = 0;
        panelUserControl.swapMelee.spriteMelee.MakePixelPerfect();
    }
    #endregion

    #region Update Info UI ##########################################
    public void UpdateGetGoldInfo()
    {
        // Shows the run's gold total so far and replays the pickup animation.
        panelUserInfo.labelGetGold.text = playDataRecord.gold.ToString();
        panelUserInfo.getGold.Play();
    }

    public void UpdateHealthInfo()
    {
        // Each bar is current over max, so 75 of 100 gives 0.75; the labels round to whole numbers
        // ("F0").
        shieldBar.value = onHealth.Shield / onHealth.maxShield;
        shieldLabel.text = onHealth.Shield.ToString("F0");

        healthBar.value = onHealth.Health / onHealth.maxHealth;
        healthLabel.text = onHealth.Health.ToString("F0");
    }

    public void UpdateBulletInfo()
    {
        // Only gun hands update the counters; melee and consumable hands leave them as they are.
        if (controller.handType == FPSController.HandType.Primary)
        {
            float bulletPerClip = (int)controller.currentWeapon.bulletPerClip;
            float bulletInMagazine = (int)controller.currentWeapon.bulletInMagazine;
            int bulletLeft = (int)controller.currentWeapon.bulletLeft;

            panelUserControl.swapGun.bulletSlider.value = bulletInMagazine / bulletPerClip;
            panelUserControl.swapGun.bulletInMagazine.text = bulletInMagazine.ToString();
            panelUserControl.swapGun.bulletLeft.text = bulletLeft.ToString();
        }
        else if (controller.handType == FPSController.HandType.Secondary)
        {
            float bulletPerClip = (int)controller.currentWeapon.bulletPerClip;
            float bulletInMagazine = (int)controller.currentWeapon.bulletInMagazine;
            int bulletLeft = (int)controller.currentWeapon.bulletLeft;

            panelUserControl.swapGun.bulletSlider.value = bulletInMagazine / bulletPerClip;
            panelUserControl.swapGun.bulletInMagazine.text = bulletInMagazine.ToString();
            panelUserControl.swapGun.bulletLeft.text = bulletLeft.ToString();
        }
    }

    /// <summary>
    /// Per slot, an empty slot hides the button. Zero stock with automatic buying on shows the gold
    /// badge instead of the count; otherwise the count shows, including 0 when automatic buying is
    /// off.
    /// </summary>
    public void InitConsumeInfo()
    {
        UserMountInfo mount = Singleton<DataManager>.Instance.gameMountInfo;

        if (mount.consume[0] == 0)
        {
            panelUserControl.swapConsume[0].button.gameObject.SetActive(false);
        }
        else
        {
            int Auto_grenadeCheck = PlayerPrefs.GetInt("AutoGrenadeUse", 1);

            if (Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount + (int)temp_bomb <= 0 && Auto_grenadeCheck == 1)
            {
                if (panelUserControl.swapConsume[0].Gold != null)
                    panelUserControl.swapConsume[0].Gold.SetActive(true);
                panelUserControl.swapConsume[0].amount.gameObject.SetActive(false);
            }
            else
            {
                if (panelUserControl.swapConsume[0].Gold != null)
                    panelUserControl.swapConsume[0].Gold.SetActive(false);
                panelUserControl.swapConsume[0].amount.gameObject.SetActive(true);

                panelUserControl.swapConsume[0].amount.text = (Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount + (int)temp_bomb).ToString();
            }
        }

        if (mount.consume[1] == 0)
        {
            panelUserControl.swapConsume[1].button.gameObject.SetActive(false);
        }
        else
        {
            int Auto_painkillerCheck = PlayerPrefs.GetInt("AutoHealUse", 1);

            if (Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount + (int)temp_medical <= 0 && Auto_painkillerCheck == 1)
            {
                if (panelUserControl.swapConsume[1].Gold != null)
                    panelUserControl.swapConsume[1].Gold.SetActive(true);
                panelUserControl.swapConsume[1].amount.gameObject.SetActive(false);

            }
            else
            {
                if (panelUserControl.swapConsume[1].Gold != null)
                    panelUserControl.swapConsume[1].Gold.SetActive(false);
                panelUserControl.swapConsume[1].amount.gameObject.SetActive(true);

                panelUserControl.swapConsume[1].amount.text = (Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount + (int)temp_medical).ToString();
            }
        }
    }

    /// <summary>
    /// Positive stock only rewrites the count text. Zero stock shows the gold badge and hides the
    /// count whatever the automatic buying setting.
    /// </summary>
    public void UpdateConsumeInfo()
    {
        if (Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount + (int)temp_bomb > 0)
        {
            panelUserControl.swapConsume[0].amount.text = (Singleton<DataManager>.Instance.gameData.userInventory.bomb[0].amount + (int)temp_bomb).ToString();
        }
        else
        {
            if (panelUserControl.swapConsume[0].Gold != null)
                panelUserControl.swapConsume[0].Gold.SetActive(true);
            panelUserControl.swapConsume[0].amount.gameObject.SetActive(false);

        }

        if (Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount + (int)temp_medical > 0)
        {
            panelUserControl.swapConsume[1].amount.text = (Singleton<DataManager>.Instance.gameData.userInventory.medical[0].amount + (int)temp_medical).ToString();
        }
        else
        {
            if (panelUserControl.swapConsume[1].Gold != null)
                panelUserControl.swapConsume[1].Gold.SetActive(true);
            panelUserControl.swapConsume[1].amount.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Runs on each spawn, so caps and bonuses reset with every respawn. Event item 0 raises both
    /// caps, so a +2 grenade option gives limitCount 3; item 1 adds painkillers; item 2 adds
    /// grenades and sets both bullet bonus flags to 1.
    /// </summary>
    private void InitLimitConsumeInfo()
    {
        if (Singleton<DataManager>.Instance.gameData.userInventory.eventItem[0].isHave == true)
        {
            panelUserControl.swapConsume[0].limitCount = 1 + Singleton<DataManager>.Instance.eventItemOption.eventItem1_grenade_plus_limit;
            panelUserControl.swapConsume[1].limitCount = 1 + Singleton<DataManager>.Instance.eventItemOption.eventItem1_painkiller_plus_limit;
        }
        else
        {
            panelUserControl.swapConsume[0].limitCount = 1;
            panelUserControl.swapConsume[1].limitCount = 1;
        }

        if (Singleton<DataManager>.Instance.gameData.userInventory.eventItem[1].isHave == true)
        {
            temp_medical = Singleton<DataManager>.Instance.eventItemOption.eventItem2_painkiller_plus;
        }
        else
        {
            temp_medical = 0;
        }

        if (Singleton<DataManager>.Instance.gameData.userInventory.eventItem[2].isHave == true)
        {
            temp_bomb = Singleton<DataManager>.Instance.eventItemOption.eventItem3_grenade_plus;
            temp_primary_bullet_plus = 1;
            temp_secondery_bullet_plus = 1;

        }
        else
        {
            temp_bomb = 0;
            temp_primary_bullet_plus = 0;
            temp_secondery_bullet_plus = 0;
        }
    }

    /// <summary>
    /// Copies the caps into the limit labels.
    /// </summary>
    public void UpdateLimitConsumeInfo()
    {
        panelUserControl.swapConsume[0].limit.text = panelUserControl.swapConsume[0].limitCount.ToString();
        panelUserControl.swapConsume[1].limit.text = panelUserControl.swapConsume[1].limitCount.ToString();
    }

    /// <summary>
    /// Looked up from the controller on first use and cached; the arrow is oriented from the player
    /// toward target.
    /// </summary>
    public void OnInteractionHitArrow(Transform target)
    {
        if (interactionHitArrow == null)
        {
            interactionHitArrow = controller.GetComponent<InteractionHitArrow>();
        }
        interactionHitArrow.ShowHitArrow(player.transform, target);
    }

    public void OnInteractionHitScreen()
    {
        if (interactionHitScreen == null)
        {
            interactionHitScreen = controller.GetComponent<InteractionHitScreen>();
        }
        interactionHitScreen.ShowHitScreen();
    }

    /// <summary>
    /// Fire None hides both the fire and zoom buttons, Normal shows fire unless autoFire is on, and
    /// Sniper swaps fire for zoom. The burst button follows ultimate.
    /// </summary>
    public void UpdateUserControl(FireType fire, UltimateType ultimate)
    {
        /// Normal Fire
        if (fire == FireType.None)
        {
            panelUserControl.btnFire.gameObject.SetActive(false);
            panelUserControl.btnSniperZoom.gameObject.SetActive(false);
        }
        else if (fire == FireType.Normal)
        {
            bool autoFire = Singleton<DataManager>.Instance.gameOption.autoFire;
            panelUserControl.btnFire.gameObject.SetActive(!autoFire);
            panelUserControl.btnSniperZoom.gameObject.SetActive(false);
        }

        else if (fire == FireType.Sniper)
        {
            panelUserControl.btnFire.gameObject.SetActive(false);
            panelUserControl.btnSniperZoom.gameObject.SetActive(true);
        }

        /// Burst Mode
        if (ultimate == UltimateType.None)
        {
            panelUserControl.btnBurstMode.gameObject.SetActive(false);
        }
        else if (ultimate == UltimateType.BurstMode)
        {
            panelUserControl.btnBurstMode.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Needs monsterGenerator, which only generation 1 stages create.
    /// </summary>
    public void MonsterSpawn(Transform trans, bool bigBoss)
    {
        monsterGenerator.Spawn(trans, bigBoss);
    }

    public void FieldItemSpawn(GameObject prefab, Transform trans)
    {
        // Gets an instance from RSC by the prefab's name and moves it to trans; the rotation is
        // not set.
        GameObject go = RSC.Instance(prefab.name);
        go.transform.position = trans.position;
    }
    #endregion

    //<--GamePlay
    #region UI Interaction ##########################################
    public void UIInteraction(string buttonName)
    {
        // Pause is refused once the game has ended. Offline it freezes time, while online the
        // match keeps running; the gameplay panels hide and onPopup is raised.
        if (buttonName == "Button_Pause")
        {
            if (gameOver)
            {
                return;
            }

            if (PhotonNetwork.offlineMode)
            {
                Time.timeScale = 0;
            }

            panelMultiPlayMissionTeamMatch.panel.SetActive(false);
            panelUserControl.panel.SetActive(false);
            panelUserCrossHair.panel.SetActive(false);

            panelPause.panel.SetActive(true);
            onPopup = true;
        }

        else if (buttonName == "Button_Option")
        {
            panelPause.panel.SetActive(false);
            panelOption.panel.SetActive(true);
            GetComponent<OptionManager>().InitializeOption(OptionSetting.All);
        }

        else if (buttonName == "Button_Resume")
        {
            // Resume restores time offline and reopens the panels that Pause hid.
            if (PhotonNetwork.offlineMode)
            {
                Time.timeScale = 1;
            }

            panelMultiPlayMissionTeamMatch.panel.SetActive(true);
            panelUserControl.panel.SetActive(true);
            panelUserCrossHair.panel.SetActive(true);
            panelPause.panel.SetActive(false);
            onPopup = false;
        }

        else if (buttonName == "Button_Back")
        {
            panelOption.panel.SetActive(false);
            panelPause.panel.SetActive(true);
        }

        else if (buttonName == "Button_Exit")
        {
            // The time scale goes back to 1 before leaving so the next scene does not start
            // frozen.
            if (PhotonNetwork.offlineMode)
            {
                Time.timeScale = 1;
            }

            gameOver = true;

            // Counts exits per stage in PlayerPrefs and sends the running count as an analytics
            // event. OnLeftRoom then saves and changes the scene.
            int stageNum = Singleton<DataManager>.Instance.selectStage.stage;

            int getScore = PlayerPrefs.GetInt("ClearCampaine Stage" + stageNum + "Count", 0);
            getScore++;
            Analytics.CustomEvent("Clear Campain Stage" + stageNum.ToString(), new Dictionary<string, object> { { "count", getScore } });
            PlayerPrefs.SetInt("ClearCampaine Stage" + stageNum + "Count", getScore);

            PhotonNetwork.LeaveRoom();

            // The exit ad shows on every third exit, and the counter then resets.
            exitAdsCount--;
            if (exitAdsCount <= 0)
            {
                ShowOptions options = new ShowOptions();
                Advertisement.Show("exitad", options);
                exitAdsCount = 3;
            }
        }

        else if (buttonName == "Button_Leave")
        {
            if (PhotonNetwork.offlineMode)
            {
                Time.timeScale = 1;
            }

            gameOver = true;
            // Leave

            PhotonNetwork.LeaveRoom();
            // Leave resets the exit counter, logs a give-up count per stage and shows the exit ad
            // each time.
            exitAdsCount = 3;
            int stageNum = Singleton<DataManager>.Instance.selectStage.stage;

            int getScore = PlayerPrefs.GetInt("DrawCampaine Stage" + stageNum + "Count", 0);
            getScore++;
            Analytics.CustomEvent("Give up Campain Stage" + stageNum.ToString(), new Dictionary<string, object> { { "count", getScore } });
            PlayerPrefs.SetInt("DrawCampaine Stage" + stageNum + "Count", getScore);
            ShowOptions options = new ShowOptions();
            Advertisement.Show("exitad", options);
        }
    }
    #endregion

    //Init Function-->
    #region Etc Function ##########################################
    private void InitTransform(Transform target)
    {
        // Resets the local position, rotation and scale to identity values.
        target.localPosition = Vector3.zero;
        target.localEulerAngles = Vector3.zero;
        target.localScale = Vector3.one;
    }
    #endregion

    //<--Init Function
    #region Photon CallBack ##########################################
    public void OnMasterClientSwitched(PhotonPlayer player)
    {
    }

    /// <summary>
    /// Disconnect from photon, get out from maingamemodel.
    /// </summary>
    public void DisconnectFromRoom()
    {
        // Returns to the lobby through the loading scene, which reads nextScene.
        Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_GameMain); // same BGM
        Singleton<DataManager>.Instance.nextScene = "MultiPlay_Lobby";
        Singleton<DataManager>.Instance.joinRoom = false;
        Application.LoadLevel("LoadScene");
    }

    public void OnJoinedRoom()
    {
        // Picks the map's music by BGMIdx and sets the map's scene as next; a null map row leaves
        // both unchanged.
        int map = (int)PhotonNetwork.room.customProperties["map"];
        DefineMapInfo defineMap = Singleton<DBTableManager>.Instance.defineMapInfo[map];

        if (defineMap == null)
        {
            return;
        }

        Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_Multi[defineMap.BGMIdx]);
        Singleton<DataManager>.Instance.nextScene = defineMap.name;
    }

    public void OnLeftRoom()
    {
        // A flagged cheater returns to the main scene without saving.
        if (Singleton<AntiCheatManager>.Instance.cheater != false)
        {
            Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_GameMain);
            Singleton<DataManager>.Instance.nextScene = "GameMain";
            Application.LoadLevel("LoadScene");
            return;
        }

        Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_GameMain);

        // Saves before leaving, offline or online.
        Singleton<DataManager>.Instance.SaveData();

        if (PhotonNetwork.offlineMode)
        {
            Singleton<DataManager>.Instance.nextScene = "GameMain";
            Application.LoadLevel("LoadScene");
        }

        /// Online 일 때는 ... 
        else
        {
            // Online, the player's name, team and its rank, kill, death and country properties are
            // reset before returning to the lobby. Later code casts kill, death and rank from
            // these properties, so each must be present.
            PhotonNetwork.player.name = Singleton<DataManager>.Instance.gameData.userGameData.userName;
            PhotonNetwork.player.SetTeam(PunTeams.Team.none);

            Hashtable playerRoomProperties = new Hashtable();
            playerRoomProperties.Add("rank", (byte)Singleton<DataManager>.Instance.gameDataACT.rank);
            PhotonNetwork.player.SetCustomProperties(playerRoomProperties);

            Hashtable playerRoomProperties1 = new Hashtable();
            playerRoomProperties1.Add("kill", 0);
            PhotonNetwork.player.SetCustomProperties(playerRoomProperties1);

            Hashtable playerRoomProperties2 = new Hashtable();
            playerRoomProperties2.Add("death", 0);
            PhotonNetwork.player.SetCustomProperties(playerRoomProperties2);

            //country
            Hashtable playerRoomProperties3 = new Hashtable();
            playerRoomProperties3.Add("country", Singleton<DataManager>.Instance.GetCountryCode());
            PhotonNetwork.player.SetCustomProperties(playerRoomProperties3);

            Singleton<DataManager>.Instance.joinRoom = false;
            Singleton<DataManager>.Instance.nextScene = "MultiPlay_Lobby";
            Application.LoadLevel("LoadScene");
        }
    }

    public void OnDisconnectedFromPhoton()
    {
        // A disconnect returns straight to the lobby scene, and so does a failed connection below.
        Application.LoadLevel("MultiPlay_Lobby");
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
    }

    //플레이어가 join 했을때 Line
    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        // 1 marks a join and 0 a departure.
        panelMultiPlaySystem.systemMessage.SysMessageServer(player.name, 1);
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        panelMultiPlaySystem.systemMessage.SysMessageServer(player.name, 0);

        // Only the master removes a departed player's networked objects.
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.DestroyPlayerObjects(player);
        }
    }

    public void OnFailedToConnectToPhoton()
    {
        Application.LoadLevel("MultiPlay_Lobby");
    }
    #endregion

    #region DefenseObject and Player Camera Action ##########################################
    /// <summary>
    /// Disables the controls and the second camera, then moves the player camera onto a
    /// "PlayerDeathPoint" object at the player's pose, apart from the player itself; the respawn
    /// countdown destroys that object.
    /// </summary>
    public void CameraActionPlayerDeath()
    {
        panelUserControl.panel.SetActive(false);
        controller.enabled = false;

        GameObject killGO2 = controller.kickGO2.gameObject;
        Camera kickCam2 = killGO2.GetComponent<Camera>();
        kickCam2.enabled = false;

        orignPlayerCam = controller.PlayerCam;

        GameObject dummyGO = new GameObject("PlayerDeathPoint");
        dummyGO.transform.position = player.transform.position;
        dummyGO.transform.eulerAngles = player.transform.eulerAngles;
        orignPlayerCam.parent = dummyGO.transform;

        Camera cam = orignPlayerCam.GetComponent<Camera>();
        // Limits the culling mask to the listed layers, one bit per layer index.
        cam.cullingMask = 1 << LayerMask.NameToLayer("Default") |
                          1 << LayerMask.NameToLayer("TransparentFX") |
                          1 << LayerMask.NameToLayer("Ignore Raycast") |
                          1 << LayerMask.NameToLayer("Water") |
                          1 << LayerMask.NameToLayer("UI") |
                          1 << LayerMask.NameToLayer("MineFPS") |
                          1 << LayerMask.NameToLayer("MineObject") |
                          1 << LayerMask.NameToLayer("Others");

        // Plays the camera's death animation.
        orignPlayerCam.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Opens the death panel and starts the countdown that Update runs, from respawnTimer seconds
    /// (5 by default).
    /// </summary>
    public void RespawnPlayer()
    {
        panelMultiPlayDie.panel.SetActive(true);

        canRespawn = true;
        respawnTime = respawnTimer;
    }
    #endregion
}
