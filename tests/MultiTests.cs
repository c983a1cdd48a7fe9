/*
 * Drives the multiplayer flow end to end over a simulated Photon network: a saved game boots into
 * the lobby, other clients' rooms and players are faked, and buttons are pressed by sending NGUI's
 * OnClick to named objects. ToLobby must run first in each test. RemoteRoom and Remote then stand
 * up the other side, and Join or InRoom step the engine until this client sits in a room and its
 * map scene has loaded. From ToLobby on, every log line is passed to Watch, and each test ends
 * with NoExceptions so any logged exception fails it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Object = UnityEngine.Object;

public class MultiTests : GameTest, IDisposable
{
	/// <summary>
	/// Fills only after ToLobby hooks Watch, so exceptions logged while booting are not collected;
	/// NoExceptions reports them all joined by newlines.
	/// </summary>
	readonly List<string> exceptions = new List<string>();
	/// <summary>
	/// Both lookups run afresh on every read, so each read finds the object of the scene loaded at
	/// that moment, or null when that scene has none.
	/// </summary>
	static MultiPlayLobbyManager Lobby { get { return Object.FindObjectOfType<MultiPlayLobbyManager>(); } }
	static GameManager Game { get { return Object.FindObjectOfType<GameManager>(); } }
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }

	/// <summary>
	/// Only lines that begin exactly with "Exception:" count; other log lines pass through.
	/// </summary>
	void Watch(string line) { if (line.StartsWith("Exception:")) exceptions.Add(line); }
	void NoExceptions() { Assert.True(exceptions.Count == 0, string.Join("\n", exceptions)); }
	/// <summary>What a client's lobby sets on its player.</summary>
	static Hashtable LobbyProps() { return new Hashtable { { "rank", (byte)4 }, { "kill", 0 }, { "death", 0 }, { "country", "KR" } }; }
	/// <summary>
	/// Unhooks Watch so Debug.Logged stops calling into this finished test's list, then runs the
	/// inherited Dispose.
	/// </summary>
	void IDisposable.Dispose() { Debug.Logged -= Watch; Dispose(); }

	/// <summary>A saved game of rank 3 goes from the menu into the lobby, connected.</summary>
	void ToLobby()
	{
		// Rank 3 is read back as the player's "rank" property in the lobby test, and the user name
		// becomes the Photon player name.
		SaveGame(d => { d.gameDataACT.rank = 3; d.gameData.userGameData.userName = "Tester"; });
		Boot();
		Object.FindObjectOfType<MainManager>().MultiPlayStart();
		// The 3.5 seconds of game time cover the scene load and the connection to the lobby, which
		// the first test asserts right after.
		Engine.Run(3.5f);
		Debug.Logged += Watch;
	}

	/// <summary>A room another client made, with the properties its master's lobby and GameManager set.</summary>
	static Room RemoteRoom(string name, int map, int gm, string pw = "", byte max = 8, int minutes = 10)
	{
		// Only "rs" 0 or 1 and "gm" are used as filters by the tests, and "pw" holds whatever is
		// passed, so a private room is made by passing PasswordHash of its password. "curScn" is
		// the map table's scene name, the same name the fast-join test expects as the loaded
		// level.
		var props = new Hashtable { { "rs", 0 }, { "gm", gm }, { "map", map }, { "pw", pw }, { "knife", false }, { "t", minutes },
			{ "curScn", Singleton<DBTableManager>.Instance.defineMapInfo[map].name }, { "refTime", (float)PhotonNetwork.time },
			{ "totalScore", 0 }, { "totalScoreRed", 0 }, { "totalScoreBlue", 0 } };
		// Only the five listed keys are visible to clients still in the lobby, which is what the
		// list filters and fast join can test; the rest is read after joining.
		return PhotonNetwork.CreateRemoteRoom(name, new RoomOptions { maxPlayers = max, customRoomProperties = props,
			customRoomPropertiesForLobby = new[] { "rs", "gm", "map", "pw", "knife" } }, "Host");
	}

	/// <summary>
	/// The team goes in as its byte value under "team", next to the lobby properties, matching what
	/// a joined client reads to count each team.
	/// </summary>
	static PhotonPlayer Remote(Room room, string name, PunTeams.Team team)
	{
		PhotonPlayer p = room.AddPlayer(name);
		Hashtable props = LobbyProps();
		props["team"] = (byte)team;
		p.SetCustomProperties(props);
		return p;
	}

	/// <summary>
	/// One RoomPrefab per listed row, in no defined order, so the tests sort or search by RoomKey.
	/// </summary>
	static RoomPrefab[] Rows() { return Object.FindObjectsOfType<RoomPrefab>(); }
	/// <summary>NGUI's tap on an active object (a button or a room row).</summary>
	static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

	/// <summary>Selects the listed room and presses Join, as the room list's row and button do.</summary>
	static void Join(string name)
	{
		// The custom list is opened first so the rows exist; First throws if no row has this key.
		Click("Button_Custom");
		Engine.Step(0.05f);
		Rows().First(r => r.RoomKey == name).SendMessage("OnClick");
		Engine.Step(0.05f);
		Click("Button_Join");
		InRoom();
	}

	static void InRoom()
	{
		// At most 20 steps of 0.05 s, one second in all; a refused join, such as into a full room,
		// just ends the loop at the cap without failing.
		for (int i = 0; i < 20 && !PhotonNetwork.inRoom; i++) Engine.Step(0.05f);
		// The other clients came through the lobby, which gave them these properties.
		foreach (PhotonPlayer p in PhotonNetwork.otherPlayers)
			if (p.customProperties["rank"] == null) p.SetCustomProperties(LobbyProps());
		// One more second of game time for the map scene load that follows a join.
		Engine.Run(1f);
	}

	[Fact]
	public void LobbyConnectsListsFiltersSearchesAndGoesBack()
	{
		ToLobby();
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Assert.True(PhotonNetwork.insideLobby);
		Assert.False(Lobby.panelLoading.activeSelf);
		Hashtable me = PhotonNetwork.player.customProperties;
		Assert.Equal("Tester", PhotonNetwork.player.name);
		Assert.Equal((byte)3, me["rank"]);
		Assert.Equal(0, me["kill"]);
		Assert.Equal(Data.GetCountryCode(), me["country"]);

		// Map 20001 in mode 0 passes the elite filter and 20002 in mode 1 does not, as the filter
		// asserts below show; 20001 is listed as Factory.
		RemoteRoom("EliteRoom", 20001, 0);
		RemoteRoom("ThemeRoom", 20002, 1);
		Click("Button_Custom");
		Engine.Step(0.05f);
		Assert.Equal(new[] { "EliteRoom", "ThemeRoom" }, Rows().Select(r => r.RoomKey).OrderBy(n => n));
		Assert.Equal("Factory", Rows().First(r => r.RoomKey == "EliteRoom").map.text);

		Click("Button_elite");
		Engine.Step(0.05f);
		Assert.Equal(new[] { "EliteRoom" }, Rows().Select(r => r.RoomKey));
		// While the elite filter is on, the search finds nothing because ThemeRoom falls outside
		// it; switching to all first makes the same search return it.
		Lobby.EventSearchRoom("ThemeRoom");
		Engine.Step(0.05f);
		Assert.Empty(Rows());
		Click("Button_all");
		Lobby.EventSearchRoom("ThemeRoom");
		Engine.Step(0.05f);
		Assert.Equal(new[] { "ThemeRoom" }, Rows().Select(r => r.RoomKey));
		Rows()[0].SendMessage("OnClick");
		// Clicking a row makes its GameObject the custom panel's selected room.
		Assert.Same(Rows()[0].gameObject, Lobby.panelCustom.selectRoom);

		// These 55 rooms plus the two earlier make 57, yet the refreshed list holds 50 rows.
		for (int i = 0; i < 55; i++) RemoteRoom("Room" + i, 20001, 0);
		Click("Button_Refresh");
		Engine.Step(0.05f);
		Assert.Equal(50, Rows().Length);

		// Back leaves the lobby for GameMain and disconnects from Photon.
		Click("Button_Back");
		Engine.Run(0.5f);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(PhotonNetwork.connected);
		NoExceptions();
	}

	[Fact]
	public void CreateRoomSetsTheRoomPropertiesAndLoadsTheMapScene()
	{
		ToLobby();
		MultiPlayLobbyManager.PanelCreateRoom panel = Lobby.panelCreateRoom;
		Click("Button_Create");
		Engine.Step(0.05f);
		GameObject factory = GameObject.Find("20001"), rooftop = GameObject.Find("20002");
		Assert.Equal("Factory", factory.GetComponent<UILabel>().text);
		// On this save Factory carries no "new" mark and Rooftop carries one.
		Assert.False(factory.transform.Find("Sprite_New").gameObject.activeSelf);
		Assert.True(rooftop.transform.Find("Sprite_New").gameObject.activeSelf);
		Assert.Same(factory, Lobby.root.centeredObject);
		// The offered player counts follow the centred map: Factory offers 4, 6 and 8, Rooftop
		// each count from 4 to 8 and hides the knife option.
		Assert.Equal(new[] { "4", "6", "8" }, panel.maxPlayer.items);

		Lobby.root.CenterOn(rooftop.transform);
		Engine.Step(0.05f);
		Assert.Equal(new[] { "4", "5", "6", "7", "8" }, panel.maxPlayer.items);
		Assert.False(panel.knife_option.activeSelf);
		// Recentres on Factory before filling the form so the room is made on map 20001, the value
		// the property check expects.
		Lobby.root.CenterOn(factory.transform);
		Engine.Step(0.05f);
		panel.roomName.value = "MyRoom";
		panel.password.value = "secret";
		panel.maxPlayer.value = "6";
		panel.gameTime.value = "5";
		panel.knife_toggle.value = true;
		Click("Button_CreateRoom");
		Engine.Step(0.05f);

		Room room = PhotonNetwork.room;
		Assert.Equal("MyRoom", room.name);
		Assert.Equal(6, room.maxPlayers);
		Hashtable p = room.customProperties;
		// The lobby lists the password only as its hash.
		Assert.Equal(new object[] { 0, 0, 20001, MultiPlayLobbyManager.PasswordHash("secret"), true, 5 }, new[] { p["rs"], p["gm"], p["map"], p["pw"], p["knife"], p["t"] });
		Assert.True(PhotonNetwork.isMasterClient);
		// The creator is master; 12 seconds cover the move to MultiMap_Factory, and gameTime takes
		// the 5 minutes picked in the form.
		Engine.Run(12f);
		Assert.Equal("MultiMap_Factory", Application.loadedLevelName);
		Assert.Equal(101, Game.mapMode);
		Assert.Equal(5, Game.gameTime);
		NoExceptions();
	}

	[Fact]
	public void JoinRoomLeavesTheLobbyForTheRoomsMapScene()
	{
		ToLobby();
		// Full allows a single player, and the join below is refused, so the room stays null and
		// the lobby scene stays loaded.
		RemoteRoom("Full", 20002, 1, max: 1);
		RemoteRoom("Open", 20002, 1);
		Join("Full");
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Join("Open");
		Assert.Equal("Open", PhotonNetwork.room.name);
		Assert.False(PhotonNetwork.insideLobby);
		// joinRoom is set when an existing room was joined, and the Rooftop scene then opens the
		// select panel.
		Assert.True(Data.joinRoom);
		Assert.Equal("MultiMap_Rooftop", Application.loadedLevelName);
		Assert.Equal(102, Game.mapMode);
		Assert.True(Game.panelMultiPlaySelect.panel.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void APrivateRoomAsksItsPasswordAndRefusesAWrongOne()
	{
		ToLobby();
		// The room stores the hash of "1234", and the typed password must hash to it before the
		// join goes through.
		RemoteRoom("Locked", 20001, 0, MultiPlayLobbyManager.PasswordHash("1234"));
		Join("Locked");
		Assert.Null(PhotonNetwork.room);
		Assert.True(Lobby.panelInputPassword.panel.activeSelf);
		Lobby.panelInputPassword.inputPassword.value = "9999";
		// A wrong password keeps the join button disabled, and calling LobbyButton directly past
		// the disabled button still joins nothing.
		Assert.False(Lobby.panelInputPassword.buttonJoinRoomPrivate.isEnabled);
		Lobby.LobbyButton("Button_JoinRoomPrivate");
		Engine.Run(1f);
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);

		Lobby.panelInputPassword.inputPassword.value = "1234";
		Assert.True(Lobby.panelInputPassword.buttonJoinRoomPrivate.isEnabled);
		Click("Button_JoinRoomPrivate");
		Engine.Run(1f);
		Assert.Equal("Locked", PhotonNetwork.room.name);
		Assert.Equal("MultiMap_Factory", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void FastJoinTakesAFittingRoomOrCreatesOne()
	{
		ToLobby();
		// With the elite filter on, the mode-1 room and the one with a password both fail to fit,
		// so fast join creates a room with "rs" 1 and "gm" 0 and this client becomes master.
		Click("Button_elite");
		RemoteRoom("Theme", 20001, 1);
		RemoteRoom("Private", 20001, 0, "pw");
		Click("Button_FastJoin");
		Engine.Run(0.5f);
		Room made = PhotonNetwork.room;
		Assert.NotEqual("Theme", made.name);
		Assert.NotEqual("Private", made.name);
		Assert.Equal(1, made.customProperties["rs"]);
		Assert.Equal(0, made.customProperties["gm"]);
		Assert.True(PhotonNetwork.isMasterClient);
		Engine.Run(12f);
		Assert.Equal(Singleton<DBTableManager>.Instance.defineMapInfo[(int)made.customProperties["map"]].name, Application.loadedLevelName);

		// Exit from the match goes back to the lobby within 12 seconds of game time.
		Game.UIInteraction("Button_Exit");
		Engine.Run(12f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Click("Button_elite");
		RemoteRoom("Elite", 20002, 0);
		Engine.Step(0.05f);
		// An open elite room is now listed, so fast join enters it instead of making a new one.
		Click("Button_FastJoin");
		InRoom();
		Assert.Equal("Elite", PhotonNetwork.room.name);
		Assert.Equal("MultiMap_Rooftop", Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void TeamSelectKeepsTheTeamsBalancedAndSpawnsAtTheTeamsPoint()
	{
		ToLobby();
		Room room = RemoteRoom("Team", 20001, 0, max: 4);
		Join("Team");
		Assert.True(Game.panelMultiPlayTeamSelect.panel.activeSelf);
		Assert.True(Game.panelAutoBuy.activeSelf);
		Assert.Equal("Get Ready", Game.panelMultiPlayLeaderBoard.leaderBoard.title.GetComponent<UILabel>().text);

		// Two red players fill red (4 players: 2 a team) while this client's choice is on its way.
		Click("Button_Red");
		Remote(room, "Red1", PunTeams.Team.red);
		Remote(room, "Red2", PunTeams.Team.red);
		Engine.Run(0.5f);
		// The red choice is refused because red is already full: nothing spawns, the team stays
		// none, the panel stays up and the red button turns off.
		Assert.Empty(Object.FindObjectsOfType<MultiPlayPlayer>());
		Assert.Equal(PunTeams.Team.none, PhotonNetwork.player.GetTeam());
		Assert.True(Game.panelMultiPlayTeamSelect.panel.activeSelf);
		Assert.False(Game.panelMultiPlayTeamSelect.btnRed.isEnabled);
		// Pressing the disabled red button again still spawns nothing.
		Click("Button_Red");
		Engine.Run(0.5f);
		Assert.Empty(Object.FindObjectsOfType<MultiPlayPlayer>());

		Click("Button_Blue");
		Engine.Run(0.5f);
		MultiPlayPlayer me = Object.FindObjectOfType<MultiPlayPlayer>();
		Assert.Equal(PunTeams.Team.blue, PhotonNetwork.player.GetTeam());
		// The spawn lands on one of the two blue points, and the player, panels and world camera
		// switch to the match view.
		Assert.Contains(me.transform.position, new[] { GameObject.Find("Blue_1").transform.position, GameObject.Find("Blue_2").transform.position });
		Assert.Same(me.gameObject, Game.player);
		Assert.False(Game.panelMultiPlayTeamSelect.panel.activeSelf);
		Assert.False(Game.panelAutoBuy.activeSelf);
		Assert.True(Game.panelMultiPlayMissionTeamMatch.panel.activeSelf);
		Assert.False(Game.worldCam.activeSelf);
		CountryInfo plate = Object.FindObjectOfType<CountryInfo>();
		Assert.Equal("Rookie", plate.GetComponent<TextMesh>().text);
		// A flag at x 32, y 64 (from the top), 32 × 16 px of a 256 px atlas: the quad's top corners
		// take the flag's top edge and the bottom corners its bottom edge.
		plate.countryAtlas.texture.width = plate.countryAtlas.texture.height = 256;
		plate.countryAtlas.spriteList.Add(new UISpriteData { name = "KR", x = 32, y = 64, width = 32, height = 16 });
		plate.SetCountryIcon("KR");
		// Worked: u runs from 32/256 = 0.125 to 64/256 = 0.25, and v counts from the bottom, so
		// the top edge is 1 − 64/256 = 0.75 and the bottom edge 1 − 80/256 = 0.6875. The corners
		// come top-left, top-right, bottom-right, then bottom-left.
		Assert.Equal(new[] { new Vector2(0.125f, 0.75f), new Vector2(0.25f, 0.75f), new Vector2(0.25f, 0.6875f), new Vector2(0.125f, 0.6875f) },
			plate.countryIcon.GetComponent<MeshFilter>().mesh.uv);
		NoExceptions();
	}

	[Fact]
	public void TheInfoButtonOpensThePlayersBoardMidMatchAndItsCloseHidesIt()
	{
		ToLobby();
		RemoteRoom("Team", 20001, 0, max: 4);
		Join("Team");
		// The info button stays hidden until a team is chosen.
		Assert.False(Game.panelMissionType.btn_info.activeSelf);
		Click("Button_Red");
		Engine.Run(0.5f);
		Assert.False(Game.panelMultiPlayLeaderBoard.panel.activeSelf);

		// Info opens the board titled by the "PlayerList" key and sets onPopup; Close clears both.
		Click("Button_Info");
		Assert.True(Game.panelMultiPlayLeaderBoard.panel.activeSelf);
		Assert.Equal("PlayerList", Game.panelMultiPlayLeaderBoard.leaderBoard.title.key);
		Assert.True(Game.onPopup);
		Click("Button_Close");
		Assert.False(Game.panelMultiPlayLeaderBoard.panel.activeSelf);
		Assert.False(Game.onPopup);
		NoExceptions();
	}

	/// <summary>Another client's player object, as its Instantiate reaches this client.</summary>
	static GameObject RemotePlayer(PhotonPlayer owner, Vector3 at)
	{
		// The instantiation data is this client's own gameMountInfo serialized by PlayerPrefsPro,
		// so the remote player carries the same mount info as the local one.
		return PhotonNetwork.InstantiateRemote(owner, "Player", at, Quaternion.identity, new object[] { PlayerPrefsPro.ClassToString(Data.gameMountInfo) });
	}

	[Fact]
	public void KillsAndDeathsGoToThePlayerAndRoomWithAKillFeedAndARespawn()
	{
		ToLobby();
		Room room = RemoteRoom("Fight", 20001, 0);
		PhotonPlayer mate = Remote(room, "Mate", PunTeams.Team.red), enemy = Remote(room, "Enemy", PunTeams.Team.blue);
		Join("Fight");
		Click("Button_Red");
		Engine.Run(0.5f);
		RemotePlayer(mate, Vector3.zero);
		GameObject foe = RemotePlayer(enemy, Vector3.one);
		Engine.Run(0.5f);
		// The teammate's tag shows its name, and its rank byte 4 from LobbyProps as the sprite
		// rank_04.
		HUDPlayerName tag = HUDRootPlayerName.go.GetComponentInChildren<HUDPlayerName>();
		Assert.Equal("Mate", tag.name.text);
		Assert.Equal("rank_04", tag.rank.spriteName);

		// The enemy's client finds its player dead by this client's shot and tells everyone.
		foe.GetPhotonView().RPC("Die", PhotonTargets.All, false, PhotonNetwork.player.ID, "M100");
		Engine.Run(0.5f);
		// One kill raises this player's "kill" property, the red room score and the local record;
		// the score label reads the red score over 30.
		Assert.Equal(1, PhotonNetwork.player.customProperties["kill"]);
		Assert.Equal(1, room.customProperties["totalScoreRed"]);
		Assert.Equal(1, (int)(byte)Game.playDataRecord.multiPlayKill);
		Assert.Equal("1 / 30", Game.panelMultiPlayMissionTeamMatch.labelRedTeamScore.text);
		SystemMessageKill line = Object.FindObjectOfType<SystemMessageKill>();
		Assert.Equal(new[] { "Tester", "Enemy", "Mark_M100" }, new[] { line.from.text, line.to.text, line.weapon.spriteName });
		// The kill line is gone again within 3.5 seconds.
		Engine.Run(3.5f);
		Assert.Null(Object.FindObjectOfType<SystemMessageKill>());

		// The enemy's gun hits this client's player for more than its health.
		GameObject me = Game.player;
		// 1000 damage is more than the player's health: "death" goes up, the object is destroyed
		// (Unity's == null), the die panel shows, and after five seconds the player respawns on a
		// red point.
		me.GetPhotonView().RPC("TakeDamage", PhotonNetwork.player, 1000f, true, 2f, enemy.ID, "M100");
		Engine.Run(0.5f);
		Assert.Equal(1, PhotonNetwork.player.customProperties["death"]);
		Assert.True(me == null);
		Assert.True(Game.panelMultiPlayDie.panel.activeSelf);
		Assert.Equal(new[] { "Enemy", "Tester" }, new[] { Object.FindObjectOfType<SystemMessageKill>().from.text, Object.FindObjectOfType<SystemMessageKill>().to.text });
		Engine.Run(5f);
		Assert.False(Game.panelMultiPlayDie.panel.activeSelf);
		Assert.True(Game.player != null);
		Assert.Contains(Game.player.transform.position, new[] { GameObject.Find("Red_1").transform.position, GameObject.Find("Red_2").transform.position });
		NoExceptions();
	}

	[Fact]
	public void ATeamMatchEndsAtTheTargetKillsAndPaysTheTeamReward()
	{
		ToLobby();
		Room room = RemoteRoom("Team", 20001, 0);
		PhotonPlayer enemy = Remote(room, "Enemy", PunTeams.Team.blue);
		Join("Team");
		Click("Button_Red");
		Engine.Run(0.5f);
		GameObject foe = RemotePlayer(enemy, Vector3.one);
		// Red starts at 28, so the two kills below reach 30 and end the match.
		room.SetCustomProperties(new Hashtable { { "totalScoreRed", 28 }, { "totalScoreBlue", 5 } });
		int gold = Data.gameDataACT.gold, exp = Data.gameDataACT.exp;
		for (int i = 0; i < 2; i++) foe.GetPhotonView().RPC("Die", PhotonTargets.All, false, PhotonNetwork.player.ID, "M100");
		Engine.Run(0.5f);

		// Winning team: 90 gold and 45 exp a kill in the elite mode (gear adds no bonus here).
		Assert.True(Game.gameOver);
		Assert.Equal(30, room.customProperties["totalScoreRed"]);
		// Worked: 2 kills × 90 = 180 gold and 2 × 45 = 90 exp, the same figures the result row
		// shows.
		Assert.Equal(gold + 2 * 90, (int)Data.gameDataACT.gold);
		Assert.Equal(exp + 2 * 45, (int)Data.gameDataACT.exp);
		Assert.Equal("Result", Game.panelMultiPlayLeaderBoard.leaderBoard.title.GetComponent<UILabel>().text);
		LeaderUserData row = Object.FindObjectsOfType<LeaderUserData>().Single(r => r.userName.text == "Tester");
		Assert.Equal(new[] { "2", "180", "90" }, new[] { row.kill.text, row.getGold.text, row.getExp.text });
		Assert.True(Game.player == null);
		Assert.True(Game.worldCam.activeSelf);
		NoExceptions();

		// Quitting and booting again shows the reward was saved.
		Quit();
		Boot();
		Assert.Equal(gold + 180, (int)Data.gameDataACT.gold);
	}

	[Fact]
	public void AFreeForAllEndsWhenTheTimeRunsOutAndPaysThePlacementBonus()
	{
		ToLobby();
		// minutes: 1 sets "t", so the match ends once the Run below passes a minute.
		Room room = RemoteRoom("Free", 20002, 0, minutes: 1);
		PhotonPlayer other = Remote(room, "Other", PunTeams.Team.none);
		Join("Free");
		Click("Button_Start");
		Engine.Run(0.5f);
		Assert.Single(Object.FindObjectsOfType<MultiPlayPlayer>());
		Assert.False(Game.panelMultiPlaySelect.panel.activeSelf);
		GameObject foe = RemotePlayer(other, Vector3.one);
		int gold = Data.gameDataACT.gold, exp = Data.gameDataACT.exp;
		for (int i = 0; i < 2; i++) foe.GetPhotonView().RPC("Die", PhotonTargets.All, false, PhotonNetwork.player.ID, "M100");
		Engine.Run(0.5f);
		Assert.Equal("2", Game.panelMultiPlayMissionTeamMatch.labelTotalScore.text.Split(' ')[0]);
		Assert.Equal(2, room.customProperties["totalScore"]);
		Assert.False(Game.gameOver);
		Assert.StartsWith("00:", Game.panelMultiPlayMissionTeamMatch.labelTimer.text);

		// Sixty seconds of game time cover the one-minute match.
		Engine.Run(60f, 0.25f);
		// First place: 45 gold and 60 exp a kill, and the same again times 1.5 as the placement bonus.
		Assert.True(Game.gameOver);
		// Worked: 2 × 45 = 90 gold plus 90 × 1.5 = 135, and 2 × 60 = 120 exp plus 120 × 1.5 = 180,
		// which the row shows as "90 (+135)" and "120 (+180)".
		Assert.Equal(gold + 90 + 135, (int)Data.gameDataACT.gold);
		Assert.Equal(exp + 120 + 180, (int)Data.gameDataACT.exp);
		LeaderUserData row = Object.FindObjectsOfType<LeaderUserData>().Single(r => r.userName.text == "Tester");
		Assert.Equal(new[] { "Crown_Gold", "90 (+135)", "120 (+180)" }, new[] { row.ranking_spr.spriteName, row.getGold.text, row.getExp.text });
		NoExceptions();
	}

	[Fact]
	public void ChatGoesThroughTheKeyboardAndJoinAndLeaveLinesShow()
	{
		ToLobby();
		Room room = RemoteRoom("Chat", 20002, 1);
		Join("Chat");
		MultiPlayChat chat = Object.FindObjectOfType<MultiPlayChat>();
		Click("Button_Chat");
		// The typed text goes through the keyboard that Button_Chat opened and is posted as "name
		// : text".
		TouchScreenKeyboard.Type("hello");
		Engine.Step(0.05f);
		Assert.Equal("Tester : hello", chat.textList.textLabel.text);

		// A remote player joining and leaving posts system lines that clear within 3.5 seconds.
		PhotonPlayer bob = room.AddPlayer("Bob");
		Engine.Step(0.05f);
		Assert.Equal("Bob Connected", Object.FindObjectOfType<SystemMessageServer>().message.text);
		room.RemovePlayer(bob);
		Engine.Step(0.05f);
		Assert.Contains("Bob Left Room", Object.FindObjectsOfType<SystemMessageServer>().Select(m => m.message.text));
		Engine.Run(3.5f);
		Assert.Empty(Object.FindObjectsOfType<SystemMessageServer>());
		NoExceptions();
	}

	[Fact]
	public void LeavingOrLosingTheConnectionReturnsToTheLobby()
	{
		ToLobby();
		RemoteRoom("Stay", 20001, 0, max: 4);
		Join("Stay");
		Click("Button_Blue");
		Engine.Run(0.5f);
		Game.UIInteraction("Button_Pause");
		// Leaving drops the room, clears the team and goes through LoadScene back to the lobby.
		Game.UIInteraction("Button_Leave");
		Engine.Run(0.5f);
		Assert.False(PhotonNetwork.inRoom);
		Assert.Equal("LoadScene", Application.loadedLevelName);
		Assert.Equal(PunTeams.Team.none, PhotonNetwork.player.GetTeam());
		Engine.Run(12f, 0.25f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Assert.True(PhotonNetwork.insideLobby);

		Join("Stay");
		Assert.Equal("MultiMap_Factory", Application.loadedLevelName);
		// Pausing the application while in a room also returns this client to the lobby.
		Game.SendMessage("OnApplicationPause", true);
		Engine.Run(0.5f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Assert.True(PhotonNetwork.insideLobby);
		NoExceptions();
	}
}
