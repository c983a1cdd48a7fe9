/*
 * Runs the multiplayer join screen. Start reads the room's "map" property to choose the game mode.
 * Update then turns the single start button, or the red and blue buttons, on or off from other
 * players' teams, and disables itself once the panel is hidden. A button click calls TeamSelect,
 * which sets the local Photon team and sends SendTeamSelect through the server. Only the sender's
 * own client acts on that RPC: it spawns the player at a random point of the matching spawn group,
 * swaps panels and clears waitReceive.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiPlayTeamSelect : Photon.MonoBehaviour
{
    [System.Serializable]
    public class PanelMultiPlayTeamSelect
    {
        public GameObject panel;
        public UIButton btnRed;
        public UILabel btnRedLabel;
        public UIButton btnBlue;
        public UILabel btnBlueLabel;
    }
    [System.Serializable]
    public class PanelMultiPlaySelect
    {
        public GameObject panel;
        public UIButton btnStart;
        public UILabel btnStartLabel;
    }

    /// <summary>
    /// Tallies of other players only, since the local player is not in otherPlayers; both are reset
    /// and recounted in Update and in SendTeamSelect.
    /// </summary>
    public int redTeamCnt;
    public int blueTeamCnt;

    public PanelMultiPlayTeamSelect panelMultiPlayTeamSelect;
    public PanelMultiPlaySelect panelMultiPlaySelect;

    /// <summary>
    /// Mode code from the map table: 102 takes the start-button path, and every other value takes
    /// the red/blue path.
    /// </summary>
    int              mapMode = 101;
    /// <summary>
    /// Set when a selection is sent and cleared when its RPC returns to this client, so repeat
    /// clicks are ignored while the request is in flight.
    /// </summary>
    bool             waitReceive;

    static Dictionary<string, int> tq;

    void Start() 
    {
        if (PhotonNetwork.room.customProperties.ContainsKey("map"))
        {
            // The cast only succeeds if the property was stored as an int; it is used as an index
            // into defineMapInfo.
            int mapIdx = (int)PhotonNetwork.room.customProperties["map"];

            mapMode = Singleton<DBTableManager>.Instance.defineMapInfo[mapIdx].gamemode;
        }
        else
        {
            mapMode = 101; //tdm
        }
    }

    void Update()
    {
        // Outside a room there is no room object to read maxPlayers or properties from, so nothing
        // is updated.
        if (PhotonNetwork.inRoom == false) return;

        if (mapMode == 102)
        {
            // When the panel is hidden, polling stops by disabling this component; Unity calls
            // Update again only after enabled is set back to true.
            if (panelMultiPlaySelect.panel.activeSelf == false)
            {
                this.enabled = false;
                return;
            }

                // 팀데스가 아닐때
            if (PhotonNetwork.otherPlayers.Length >= PhotonNetwork.room.maxPlayers)
            {
                panelMultiPlaySelect.btnStart.isEnabled = false;
                panelMultiPlaySelect.btnStartLabel.color = Color.gray;
            }
            else
            {
                panelMultiPlaySelect.btnStart.isEnabled = true;
                panelMultiPlaySelect.btnStartLabel.color = Color.white;
            }
        }
        else
        {
            if (panelMultiPlayTeamSelect.panel.activeSelf == false)
            {
                this.enabled = false;
                return;
            }

                // 팀데스 일때
            redTeamCnt = 0;
            // Players who have not picked a team yet fall into neither count.
            blueTeamCnt = 0;            
            foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
            {
                // 팀이 선택됬는지 확인
                if (player.GetTeam() == PunTeams.Team.red) redTeamCnt++;
                else if (player.GetTeam() == PunTeams.Team.blue) blueTeamCnt++;
            }
            // Integer division rounds down, e.g. maxPlayers 9 gives 4 per team.
            int halfMaxPlayers = (PhotonNetwork.room.maxPlayers / 2);
            // With equal teams, each button stays open while that team is under half. With unequal
            // teams, only the smaller team's button is open, whatever the cap. E.g. max 8: red 2,
            // blue 1 opens blue only; red 4, blue 4 closes both.
            if (redTeamCnt == blueTeamCnt)
            {
                if (redTeamCnt < halfMaxPlayers)
                {
                    panelMultiPlayTeamSelect.btnRed.isEnabled = true;
                    panelMultiPlayTeamSelect.btnRedLabel.color = Color.white;
                }
                else
                {
                    panelMultiPlayTeamSelect.btnRed.isEnabled = false;
                    panelMultiPlayTeamSelect.btnRedLabel.color = Color.gray;
                }

                if (blueTeamCnt < halfMaxPlayers)
                {
                    panelMultiPlayTeamSelect.btnBlue.isEnabled = true;
                    panelMultiPlayTeamSelect.btnBlueLabel.color = Color.white;
                }
                else
                {
                    panelMultiPlayTeamSelect.btnBlue.isEnabled = false;
                    panelMultiPlayTeamSelect.btnBlueLabel.color = Color.gray;
                }
            }
            else if (redTeamCnt > blueTeamCnt)
            {
                panelMultiPlayTeamSelect.btnRed.isEnabled = false;
                panelMultiPlayTeamSelect.btnRedLabel.color = Color.gray;
                panelMultiPlayTeamSelect.btnBlue.isEnabled = true;
                panelMultiPlayTeamSelect.btnBlueLabel.color = Color.white;
            }
            else if (redTeamCnt < blueTeamCnt)
            {
                panelMultiPlayTeamSelect.btnBlue.isEnabled = false;
                panelMultiPlayTeamSelect.btnBlueLabel.color = Color.gray;
                panelMultiPlayTeamSelect.btnRed.isEnabled = true;
                panelMultiPlayTeamSelect.btnRedLabel.color = Color.white;
            }
        }
    }


    [PunRPC]
    public void SendTeamSelect(PhotonPlayer sender, byte team)
    {
        // The RPC reaches every client with the selecting player as argument, and only that
        // player's client continues past here.
        if (sender.isLocal == false) return;

        if (mapMode == 102)
        {
            SpawnPointBasic spawnPoint = GameObject.FindObjectOfType<SpawnPointBasic>();
            // Random.Range with int arguments excludes the upper bound, so the index is 0 to
            // Length-1.
            int trans = Random.Range(0, spawnPoint.trans.Length);
            Singleton<GameManager>.Instance.SpawnPlayer(spawnPoint.trans[trans].position, spawnPoint.trans[trans].rotation);
            Singleton<GameManager>.Instance.panelMultiPlayLeaderBoard.leaderBoard.Hide();
            panelMultiPlaySelect.panel.SetActive(false);
            Singleton<GameManager>.Instance.panelMissionType.missionType102.transform.localPosition = Vector3.zero;
            Singleton<GameManager>.Instance.panelMultiPlayMissionTeamMatch.panel.SetActive(true);
            Singleton<GameManager>.Instance.worldCam.SetActive(false);
        }
        else
        {
            // Teams are counted again on receipt, since others may have joined a team between the
            // click and the server echo.
            redTeamCnt = 0;
            blueTeamCnt = 0;
            foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
            {
                // 팀이 선택됬는지 확인
                if (player.GetTeam() == PunTeams.Team.red) redTeamCnt++;
                else if (player.GetTeam() == PunTeams.Team.blue) blueTeamCnt++;
            }

            int halfMaxPlayers = (PhotonNetwork.room.maxPlayers / 2);

            // 1 and 2 are the byte values of red and blue as cast in TeamSelect; none matches
            // neither branch and only clears waitReceive.
            if (team == 1)
            {
                if (redTeamCnt < halfMaxPlayers)
                {
                    SpawnPointRedTeam spawnPoint = GameObject.FindObjectOfType<SpawnPointRedTeam>();
                    int trans = Random.Range(0, spawnPoint.trans.Length);
                    Singleton<GameManager>.Instance.SpawnPlayer(spawnPoint.trans[trans].position, spawnPoint.trans[trans].rotation);
                    Singleton<GameManager>.Instance.panelMultiPlayLeaderBoard.leaderBoard.Hide();
                    panelMultiPlayTeamSelect.panel.SetActive(false);
                    Singleton<GameManager>.Instance.panelMultiPlayMissionTeamMatch.panel.SetActive(true);
                    Singleton<GameManager>.Instance.worldCam.SetActive(false);
                }
                else
                {
                    // A full team resets the local team to none and leaves the selection panel up
                    // so the player can choose again.
                    PhotonNetwork.player.SetTeam(PunTeams.Team.none);
                }
            }
            else if (team == 2)
            {
                if (blueTeamCnt < halfMaxPlayers)
                {
                    SpawnPointBlueTeam spawnPoint = GameObject.FindObjectOfType<SpawnPointBlueTeam>();
                    int trans = Random.Range(0, spawnPoint.trans.Length);
                    Singleton<GameManager>.Instance.SpawnPlayer(spawnPoint.trans[trans].position, spawnPoint.trans[trans].rotation);
                    Singleton<GameManager>.Instance.panelMultiPlayLeaderBoard.leaderBoard.Hide();
                    panelMultiPlayTeamSelect.panel.SetActive(false);
                    Singleton<GameManager>.Instance.panelMultiPlayMissionTeamMatch.panel.SetActive(true);
                    Singleton<GameManager>.Instance.worldCam.SetActive(false);
                }
                else
                {
                    PhotonNetwork.player.SetTeam(PunTeams.Team.none);
                }
            }
        }

        // Reached on both spawn and refusal, so the local player can always make another selection
        // after the echo.
        waitReceive = false;
    }

    /// <summary>
    /// team is the clicked button's name; any name not in the switch leaves t as none.
    /// </summary>
    public void TeamSelect(string team)
    {
        if (waitReceive)
        {
            Debug.Log("TeamSelect : " + team + " // waitReceive!");
            return;
        }

        PunTeams.Team t = PunTeams.Team.none;

        this.GetComponent<GameManager>().panelMissionType.btn_info.SetActive(true);

        Transform teamSet = null;
        this.GetComponent<GameManager>().panelAutoBuy.SetActive(false);
        switch (team)
        {
            case "Button_Start":
                t = PunTeams.Team.none;
                // Find only searches direct children, so "Red" must be an immediate child of
                // missionType102.
                teamSet = this.GetComponent<GameManager>().panelMissionType.missionType102.transform.Find("Red");
                teamSet.gameObject.SetActive(true);
                break;
            case "Button_Red":
                t = PunTeams.Team.red;
                break;
            case "Button_Blue":
                t = PunTeams.Team.blue;
                break;
        }
        // 팀 셋팅에 따른 아이템 설정
        Singleton<GameManager>.Instance.SettingItem(t);
        // The team property is set before the RPC so the counts on other clients can already
        // include this player.
        PhotonNetwork.player.SetTeam(t);
        // AllViaServer makes even the sender receive the call only after the server relays it,
        // which is what clears waitReceive.
        photonView.RPC("SendTeamSelect", PhotonTargets.AllViaServer, PhotonNetwork.player, (byte)t);        

        // Set after the send; only the local SendTeamSelect resets it.
        waitReceive = true;
    }
}
