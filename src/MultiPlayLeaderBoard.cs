/*
 * Builds the in-room scoreboard from Photon room and player custom properties and, in result mode,
 * also works out and shows gold and experience rewards. ShowLeaderBoard reads the map and game
 * mode from the room, picks the ungrouped or the red/blue layout, sets the title and calls
 * UpdateLeaderBoard. UpdateLeaderBoard destroys the old rows, then instantiates and fills new
 * ones. The two PlayerRewardCalc overloads turn kills, plus placement or team outcome, into reward
 * amounts from static tables. Show and Hide toggle the panel together with GameManager's onPopup
 * flag.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MultiPlayLeaderBoard : Photon.MonoBehaviour
{
    public GameObject leaderBoardPanel;
    public GameObject prefab;
    public GameObject prefab2;
    public Transform root;
    public Transform rootteam;
    public GameObject exitbutton;

    public Transform rootNotTeam;
    public Transform rootRedTeam;
    public Transform rootBlueTeam;

    public UILabel totalScore;
    public UILabel totalScoreRed;
    public UILabel totalScoreBlue;

    public UILocalize title;

    public int redTeamCnt;
    public int blueTeamCnt;

    /// <summary>
    /// Holds every row created by the last UpdateLeaderBoard call, so the next call can destroy
    /// them before building fresh ones.
    /// </summary>
    List<GameObject> userDataPrefab = new List<GameObject>();
    /// <summary>
    /// Shared buffer for the rank sprite name, "rank_" plus the two-digit rank (rank 7 gives
    /// "rank_07"). Each row must reset it, or the names would pile up.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    int mapIdx;
    /// <summary>
    /// Starts at 101 and is overwritten by ShowLeaderBoard from the map table. If UpdateLeaderBoard
    /// runs before any ShowLeaderBoard, it takes the team branch with mapIdx and gameMode still 0.
    /// </summary>
    int mapMode = 101;
    int gameMode;

    /// <summary>
    /// Per-player snapshot of the custom properties, so the ungrouped list can be sorted by kills
    /// before rows are built.
    /// </summary>
    public class TempPlayerData
    {
        public string name;
        public byte rank;
        public int kill;
        public string death;
        public string country;
        public PhotonPlayer player;
    }
    List<TempPlayerData> temp_playerdata = new List<TempPlayerData>();

    //흑백전 보상
    static int[] GoldResult = new int[2]{45,15};
    /// <summary>
    /// Per-kill rewards for the ungrouped mode, indexed by gameMode. With gameMode 0, each kill is
    /// worth 45 gold and 60 experience.
    /// </summary>
    static int[] ExpResult = new int[2] { 60, 20 };
    /// <summary>
    /// Bonus multiplier by 0-based placement: 1.5, 1.2 and 1.1 for the first three places, 1 for
    /// the rest.
    /// </summary>
    static float[] RankResult = new float[8] { 1.5f, 1.2f,1.1f,1,1,1,1,1 };

    //팀매치 보상
    static int[][] GoldTeamResult = new int[2][] {
            new int[3]{ 30, 90, 30 },
            new int[3]{ 10, 30, 10 }
    };
    /// <summary>
    /// Per-kill team rewards, indexed as [gameMode][myrank]. myrank comes from the team
    /// PlayerRewardCalc: 1 is the leading team, 2 the trailing team, 0 a non-zero tie. In mode 0
    /// that is 90, 30 and 30 gold.
    /// </summary>
    static int[][] ExpTeamResult = new int[2][] {
            new int[3] {15, 45, 15},
            new int[3]{ 5, 15, 5 }
    };
    void Awake()
    {
        
    }

    public void Show()
    {
        ShowLeaderBoard("PlayerList", false,Vector3.zero);
    }

    public void ShowLeaderBoard(string titleMsg, bool bexitButton, Vector3 localPos)
    {
        // Outside a room there are no properties to read, so nothing is shown. The casts below
        // expect the room's "map" and "gm" properties to hold ints.
        if (!PhotonNetwork.inRoom) return;

        mapIdx = (int)PhotonNetwork.room.customProperties["map"];
        mapMode = Singleton<DBTableManager>.Instance.defineMapInfo[mapIdx].gamemode;
        gameMode = (int)PhotonNetwork.room.customProperties["gm"];

        // Map game mode 102 uses the ungrouped root. Any other value uses the team root, matching
        // the branch in UpdateLeaderBoard.
        if(mapMode == 102) {
            root.gameObject.SetActive(true);
            rootteam.gameObject.SetActive(false);
        }
        else {
            root.gameObject.SetActive(false);
            rootteam.gameObject.SetActive(true);
        }
        

        title.key = titleMsg;
        title.value =  Localization.Get(titleMsg);
        // The position applies only to root, not to rootteam.
        root.localPosition = localPos;

        // Only the "GameResult" title switches rows into reward mode. Every other title lists
        // stats only.
        if (titleMsg == "GameResult") 
            UpdateLeaderBoard(true);
        else
            UpdateLeaderBoard(false);

        leaderBoardPanel.SetActive(true);
        exitbutton.SetActive(bexitButton);
        // Marks a popup as open; Hide clears it again.
        Singleton<GameManager>.Instance.onPopup = true;
    }

    public void Hide()
    {
        leaderBoardPanel.SetActive(false);
        Singleton<GameManager>.Instance.onPopup = false;
    }

    public void UpdateLeaderBoard(bool result = false) {

        //기존 데이터 삭제
        for (int i = 0; i < userDataPrefab.Count; i++)
            Destroy(userDataPrefab[i]);
        // Both lists are cleared so rows and snapshots from an earlier call never mix with the new
        // ones.
        userDataPrefab.Clear();
        temp_playerdata.Clear();

        if (mapMode == 102)
        {
            int myScore = (int)PhotonNetwork.player.customProperties["kill"];

            // Maps the top three 0-based positions to the bonus sprite names shown beside those
            // rows.
            Dictionary<int, string> indexer = new Dictionary<int, string>();
            indexer.Add(0, "In_1.5");
            indexer.Add(1, "In_1.2");
            indexer.Add(2, "In_1.1");

            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                TempPlayerData temp = new TempPlayerData();
                temp.name = player.name;
                temp.rank = (byte)player.customProperties["rank"];
                temp.kill = int.Parse(player.customProperties["kill"].ToString());
                temp.death = player.customProperties["death"].ToString();
                temp.country = player.customProperties["country"].ToString();
                temp.player = player;
                temp_playerdata.Add(temp);
            }

            // Sorts by kills, highest first. List.Sort is not stable, so players with equal kills
            // keep no fixed order.
            temp_playerdata.Sort(delegate (TempPlayerData x, TempPlayerData y)
            {
                if (x.kill > y.kill) return -1;
                else if (x.kill < y.kill) return 1;
                else return 0;
            });

            // i is the 0-based placement. It indexes the bonus table and RankResult, and i + 1 is
            // the displayed place.
            for (int i = 0; i < temp_playerdata.Count; i++)
            {
                TempPlayerData temp = temp_playerdata[i];
                GameObject obj = Instantiate(prefab2) as GameObject;
                userDataPrefab.Add(obj);
                obj.transform.SetParent(rootNotTeam);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                sb.Append("rank_");
                sb.Append(temp.rank.ToString("D2"));
                if (!result) 
                    obj.GetComponent<LeaderUserData>().Initialize(i + 1, sb.ToString(), temp.name, temp.kill.ToString(), temp.death, temp.country);
                else if (indexer.ContainsKey(i))
                {
                    // Only the top three rows turn on the Sprite_Bonus child and set the sprite of
                    // its Sprite_Bonus2 child.
                    Transform _tf = obj.transform.Find("Sprite_Bonus");
                    _tf.gameObject.SetActive(true);
                    _tf = _tf.Find("Sprite_Bonus2");
                    _tf.GetComponent<UISprite>().spriteName = indexer[i];

                    // x and y are the base gold and experience; z and w are the bonus amounts that
                    // UITextAni animates next to them.
                    Vector4 GoldnExp = PlayerRewardCalc(temp.kill, gameMode, temp.player, i);
                    int goldAmount = (int)GoldnExp.x;
                    int expAmount = (int)GoldnExp.y;
                    int goldAmount_bonus = (int)GoldnExp.z;
                    int expAmount_bonus = (int)GoldnExp.w;
                    // Only the local player's own kills are reported to the leaderboard, once per
                    // row build.
                    if(PhotonNetwork.player.ID == temp.player.ID)
                        Singleton<GooglePlayManager>.Instance.IncrementScore("YOUR_LEADERBOARD_ID",temp.kill);
                    
                    obj.GetComponent<LeaderUserData>().getGold.GetComponent<UITextAni>().Set(goldAmount, goldAmount_bonus);
                    obj.GetComponent<LeaderUserData>().getExp.GetComponent<UITextAni>().Set(expAmount, expAmount_bonus);
                    obj.GetComponent<LeaderUserData>().Initialize(i + 1, sb.ToString(), temp.name, temp.kill.ToString(), temp.death, temp.country, goldAmount.ToString(), expAmount.ToString());
                    obj.GetComponent<LeaderUserData>().StartUIAnimation();
                }
                else
                {
                    // Below third place, the bonus parts z and w are computed but not displayed.
                    Vector4 GoldnExp = PlayerRewardCalc(temp.kill,gameMode,temp.player,i);
                    int goldAmount = (int)GoldnExp.x;
                    int expAmount = (int)GoldnExp.y;
                    if (PhotonNetwork.player.ID == temp.player.ID)
                        Singleton<GooglePlayManager>.Instance.IncrementScore("YOUR_LEADERBOARD_ID", temp.kill);
                    obj.GetComponent<LeaderUserData>().Initialize(i + 1, sb.ToString(), temp.name, temp.kill.ToString(), temp.death, temp.country, goldAmount.ToString(), expAmount.ToString());
                    obj.GetComponent<LeaderUserData>().StartUIAnimation();
                }

                if (PhotonNetwork.player.ID == temp.player.ID)
                    obj.GetComponent<LeaderUserData>().highlight.gameObject.SetActive(true);
                else
                    obj.GetComponent<LeaderUserData>().highlight.gameObject.SetActive(false);

                // Clears the shared rank-name buffer for the next row.
                sb.Length = 0;
            }
            rootNotTeam.GetComponent<UIGrid>().enabled = true;
            // With gameMode 0 the local score is shown against the map's targetKill, for example
            // "12 / 30". Otherwise the bare score is shown.
            if (gameMode == 0)
            {
                var mapdata = Singleton<DBTableManager>.Instance.defineMapInfo[mapIdx];
                totalScore.text = string.Format("{0} / {1}", myScore.ToString(), mapdata.targetKill);
            }
            else
                totalScore.text = myScore.ToString();
        }
        else
        {
            // The team totals come from room properties and decide which team gets the winner's
            // reward.
            int redTotal = (int)PhotonNetwork.room.customProperties["totalScoreRed"];
            int blueTotal = (int)PhotonNetwork.room.customProperties["totalScoreBlue"];
            foreach (PhotonPlayer player in PhotonNetwork.playerList)
            {
                // Players with team value 0 (no team) get no row at all.
                if ((byte)player.GetTeam() == 0)
                    continue;

                GameObject obj = Instantiate(prefab) as GameObject;
                userDataPrefab.Add(obj);
                if (player.GetTeam() == PunTeams.Team.red)
                {
                    obj.transform.SetParent(rootRedTeam);
                    
                }
                else if (player.GetTeam() == PunTeams.Team.blue)
                {
                    obj.transform.SetParent(rootBlueTeam);
                }
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                byte rank = (byte)player.customProperties["rank"];

                sb.Append("rank_");
                sb.Append(rank.ToString("D2"));

                string name1 = player.name;
                string kill = player.customProperties["kill"].ToString();
                string death = player.customProperties["death"].ToString();
                string country = player.customProperties["country"].ToString();
                // Team rows pass no placement number, unlike the ungrouped rows.
                if (!result)
                    obj.GetComponent<LeaderUserData>().Initialize(sb.ToString(), name1, kill, death, country);
                else 
                {
                    // Each player's reward depends on both team totals and on that player's own
                    // team and kills.
                    Vector2 GoldnExp = PlayerRewardCalc(redTotal,blueTotal,gameMode,player);
                    int goldAmount = 0;
                    int expAmount = 0;
                    if (PhotonNetwork.player.ID == player.ID)
                        Singleton<GooglePlayManager>.Instance.IncrementScore("YOUR_LEADERBOARD_ID", int.Parse(kill));
                    goldAmount = (int)GoldnExp[0];
                    expAmount = (int)GoldnExp[1];
                    obj.GetComponent<LeaderUserData>().Initialize(sb.ToString(), name1, kill, death, country, goldAmount.ToString(), expAmount.ToString());
                }
                
                sb.Length = 0;
            }
            // The grids are enabled only after all rows are parented under them.
            rootRedTeam.GetComponent<UIGrid>().enabled = true;
            rootBlueTeam.GetComponent<UIGrid>().enabled = true;
            if(gameMode == 0)
            {
                var mapdata = Singleton<DBTableManager>.Instance.defineMapInfo[mapIdx];
                totalScoreRed.text = string.Format("{0} / {1}", PhotonNetwork.room.customProperties["totalScoreRed"].ToString(), mapdata.targetKill);
                totalScoreBlue.text = string.Format("{0} / {1}", PhotonNetwork.room.customProperties["totalScoreBlue"].ToString(), mapdata.targetKill);
            }
            else
            {
                totalScoreRed.text = PhotonNetwork.room.customProperties["totalScoreRed"].ToString();
                totalScoreBlue.text = PhotonNetwork.room.customProperties["totalScoreBlue"].ToString();
            }
            
        }
    }

    //매치정보, 킬, 등수 >> 자원, 경험치
    public Vector4 PlayerRewardCalc(int score,int gameMode, PhotonPlayer player, int ranking)
    {
        // score is the kill count, gameMode picks the table column and ranking is the 0-based
        // placement. For example, 4 kills in mode 0 give 180 gold and 240 experience. At placement
        // 0, z is 180 × 1.5 × the DataManager gold factor.
        int goldAmount= 0;
        int expAmount = 0;

        goldAmount = (int)(score * GoldResult[gameMode]);
        expAmount = (int)(score * ExpResult[gameMode]);

        Vector4 reward = new Vector4(goldAmount,expAmount,0,0);
        reward.z = reward.x * RankResult[ranking] * Singleton<DataManager>.Instance.CaculateAddGoldPercent();
        reward.w = reward.y * RankResult[ranking] * Singleton<DataManager>.Instance.CaculateAddExpPercent();

        return reward;
    }

    public Vector2 PlayerRewardCalc(int redScore ,int blueScore, int gameMode, PhotonPlayer player)
    {
        // Reads the player's kills as an int and their team; both scale the reward.
        int myScore = (int)player.customProperties["kill"];
        PunTeams.Team myTeam = player.GetTeam();
        int myrank = 0;
        // If both totals are 0, myrank becomes -1 and the reward is zero. Equal non-zero totals,
        // or a player on neither team, leave myrank at 0 and use the first table column.
        if (redScore == 0 && blueScore == 0) myrank = -1;
        else if (redScore > blueScore)
        {
            if (myTeam == PunTeams.Team.red) myrank = 1;
            else if (myTeam == PunTeams.Team.blue) myrank = 2;
        }
        else if (redScore < blueScore)
        {
            if (myTeam == PunTeams.Team.red) myrank = 2;
            else if (myTeam == PunTeams.Team.blue) myrank = 1;
        }
        if (myrank < 0) return new Vector2(0, 0);
        // For example, a player on red with 5 kills, red 20 and blue 10, in mode 0, gets myrank 1.
        // That is 5 × 90 = 450 gold and 5 × 45 = 225 experience, each times the DataManager
        // factor.
        return new Vector2(myScore * GoldTeamResult[gameMode][myrank] * Singleton<DataManager>.Instance.CaculateAddGoldPercent(), myScore * ExpTeamResult[gameMode][myrank] * Singleton<DataManager>.Instance.CaculateAddExpPercent());
    }
}
