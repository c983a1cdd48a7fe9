/*
 * Handles the start and team-choice panel inside a room. It greys out the start button while the
 * other players alone fill the room. TeamSelect stores the local team and sends an RPC through the
 * server to all clients. SendTeamSelect acts only on the sending client, spawning it at a random
 * spawn point and swapping panels while there is space, or resetting its team otherwise. It then
 * clears waitReceive so another choice is accepted.
 */
using System;
using UnityEngine;

public class MultiPlayNotTeamSelect : Photon.MonoBehaviour
{
	[Serializable]
	public class PanelMultiPlayNotTeamSelect
	{
		public GameObject panel;

		public UIButton btnStart;

		public UILabel btnStartLabel;
	}

	public int redTeamCnt;

	public int blueTeamCnt;

	public MultiPlayNotTeamSelect.PanelMultiPlayNotTeamSelect panelMultiPlayNotTeamSelect;

	private bool waitReceive;

	/// <summary>
	/// otherPlayers excludes the local player; once the panel is hidden, this component disables
	/// itself.
	/// </summary>
	private void Update()
	{
		if (!PhotonNetwork.inRoom)
		{
			return;
		}
		if (!this.panelMultiPlayNotTeamSelect.panel.activeSelf)
		{
			base.enabled = false;
			return;
		}
		if (PhotonNetwork.otherPlayers.Length >= PhotonNetwork.room.maxPlayers)
		{
			this.panelMultiPlayNotTeamSelect.btnStart.isEnabled = false;
			this.panelMultiPlayNotTeamSelect.btnStartLabel.color = Color.gray;
		}
		else
		{
			this.panelMultiPlayNotTeamSelect.btnStart.isEnabled = true;
			this.panelMultiPlayNotTeamSelect.btnStartLabel.color = Color.white;
		}
	}

	[PunRPC]
	public void SendTeamSelect(PhotonPlayer sender, byte team)
	{
		// AllViaServer delivers the call to every client, so only the sender's own copy spawns
		// anyone.
		if (!sender.isLocal)
		{
			return;
		}
		if (PhotonNetwork.otherPlayers.Length < PhotonNetwork.room.maxPlayers)
		{
			SpawnPointBasic spawnPointBasic = UnityEngine.Object.FindObjectOfType<SpawnPointBasic>();
			int num = UnityEngine.Random.Range(0, spawnPointBasic.trans.Length);
			Singleton<GameManager>.Instance.SpawnPlayer(spawnPointBasic.trans[num].position, spawnPointBasic.trans[num].rotation);
			Singleton<GameManager>.Instance.panelMultiPlayLeaderBoard.leaderBoard.Hide();
			this.panelMultiPlayNotTeamSelect.panel.SetActive(false);
			Singleton<GameManager>.Instance.panelMultiPlayMissionTeamMatch.panel.SetActive(true);
			Singleton<GameManager>.Instance.worldCam.SetActive(false);
		}
		else
		{
			TeamExtensions.SetTeam(PhotonNetwork.player, PunTeams.Team.none);
		}
		this.waitReceive = false;
	}

	public void TeamSelect(string team)
	{
		if (this.waitReceive)
		{
			Debug.Log("TeamSelect : " + team + " // waitReceive!");
			return;
		}
		PunTeams.Team team2 = PunTeams.Team.none;
		switch (team)
		{
		case "Button_Start":
			team2 = PunTeams.Team.none;
			break;
		case "Button_Red":
			team2 = PunTeams.Team.red;
			break;
		case "Button_Blue":
			team2 = PunTeams.Team.blue;
			break;
		}
		Singleton<GameManager>.Instance.SettingItem(team2);
		TeamExtensions.SetTeam(PhotonNetwork.player, team2);
		base.photonView.RPC("SendTeamSelect", PhotonTargets.AllViaServer, new object[]
		{
			PhotonNetwork.player,
			(byte)team2
		});
		// Blocks further clicks until the RPC comes back.
		this.waitReceive = true;
	}
}
