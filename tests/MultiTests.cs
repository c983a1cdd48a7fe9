using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Object = UnityEngine.Object;

public class MultiTests : GameTest, IDisposable
{
	readonly List<string> exceptions = new List<string>();
	static MultiPlayLobbyManager Lobby { get { return Object.FindObjectOfType<MultiPlayLobbyManager>(); } }
	static GameManager Game { get { return Object.FindObjectOfType<GameManager>(); } }
	static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(o); }

	void Watch(string line) { if (line.StartsWith("Exception:")) exceptions.Add(line); }
	void IDisposable.Dispose() { Debug.Logged -= Watch; Dispose(); }

	/// <summary>A saved game of rank 3 goes from the menu into the lobby, connected.</summary>
	void ToLobby()
	{
		SaveGame(d => { d.gameDataACT.rank = 3; d.gameData.userGameData.userName = "Tester"; });
		Boot();
		Object.FindObjectOfType<MainManager>().MultiPlayStart();
		Engine.Run(3.5f);
		Debug.Logged += Watch;
	}

	/// <summary>A room another client made, with the properties its master's lobby and GameManager set.</summary>
	static Room RemoteRoom(string name, int map, int gm, string pw = "", byte max = 8, int minutes = 10)
	{
		var props = new Hashtable { { "rs", 0 }, { "gm", gm }, { "map", map }, { "pw", pw }, { "knife", false }, { "t", minutes },
			{ "curScn", Singleton<DBTableManager>.Instance.defineMapInfo[map].name }, { "refTime", (float)PhotonNetwork.time },
			{ "totalScore", 0 }, { "totalScoreRed", 0 }, { "totalScoreBlue", 0 } };
		return PhotonNetwork.CreateRemoteRoom(name, new RoomOptions { maxPlayers = max, customRoomProperties = props,
			customRoomPropertiesForLobby = new[] { "rs", "gm", "map", "pw", "knife" } }, "Host");
	}

	static PhotonPlayer Remote(Room room, string name, PunTeams.Team team)
	{
		PhotonPlayer p = room.AddPlayer(name);
		p.SetCustomProperties(new Hashtable { { "rank", (byte)4 }, { "kill", 0 }, { "death", 0 }, { "country", "KR" }, { "team", (byte)team } });
		return p;
	}

	static RoomPrefab[] Rows() { return Object.FindObjectsOfType<RoomPrefab>(); }

	/// <summary>Selects the listed room and presses Join, as the room list's row and button do.</summary>
	static void Join(string name)
	{
		Lobby.ShowObject(Lobby.panelCustom.panel);
		Engine.Step(0.05f);
		Lobby.OnSelectRoom(Rows().First(r => r.RoomKey == name).gameObject);
		Lobby.LobbyButton("Button_Join");
		InRoom();
	}

	static void InRoom()
	{
		while (!PhotonNetwork.inRoom && Time.time < 300f) Engine.Step(0.05f);
		// The other clients came through the lobby, which gave them these properties.
		foreach (PhotonPlayer p in PhotonNetwork.otherPlayers)
			if (p.customProperties["rank"] == null) p.SetCustomProperties(new Hashtable { { "rank", (byte)4 }, { "kill", 0 }, { "death", 0 }, { "country", "KR" } });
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

		RemoteRoom("EliteRoom", 20001, 0);
		RemoteRoom("ThemeRoom", 20002, 1);
		Lobby.ShowObject(Lobby.panelCustom.panel);
		Engine.Step(0.05f);
		Assert.Equal(new[] { "EliteRoom", "ThemeRoom" }, Rows().Select(r => r.RoomKey).OrderBy(n => n));
		Assert.Equal("Factory", Rows().First(r => r.RoomKey == "EliteRoom").map.text);

		Lobby.OnSelectGameMode(GameObject.Find("Button_elite").transform);
		Engine.Step(0.05f);
		Assert.Equal(new[] { "EliteRoom" }, Rows().Select(r => r.RoomKey));
		Lobby.EventSearchRoom("ThemeRoom");
		Engine.Step(0.05f);
		Assert.Empty(Rows());
		Lobby.OnSelectGameMode(GameObject.Find("Button_all").transform);
		Lobby.EventSearchRoom("ThemeRoom");
		Engine.Step(0.05f);
		Assert.Equal(new[] { "ThemeRoom" }, Rows().Select(r => r.RoomKey));
		Lobby.OnSelectRoom(Rows()[0].gameObject);
		Assert.Same(Rows()[0].gameObject, Lobby.panelCustom.selectRoom);

		for (int i = 0; i < 55; i++) RemoteRoom("Room" + i, 20001, 0);
		Lobby.LobbyButton("Button_Refresh");
		Engine.Step(0.05f);
		Assert.Equal(50, Rows().Length);

		Lobby.LobbyButton("Button_Back");
		Engine.Run(0.5f);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.False(PhotonNetwork.connected);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}

	[Fact]
	public void CreateRoomSetsTheRoomPropertiesAndLoadsTheMapScene()
	{
		ToLobby();
		MultiPlayLobbyManager.PanelCreateRoom panel = Lobby.panelCreateRoom;
		Lobby.ShowObject(panel.panel);
		Lobby.Open_Panel_CreateRoom();
		Engine.Step(0.05f);
		GameObject factory = GameObject.Find("20001"), rooftop = GameObject.Find("20002");
		Assert.Equal("Factory", factory.GetComponent<UILabel>().text);
		Assert.False(factory.transform.Find("Sprite_New").gameObject.activeSelf);
		Assert.True(rooftop.transform.Find("Sprite_New").gameObject.activeSelf);
		Assert.Same(factory, Lobby.root.centeredObject);
		Assert.Equal(new[] { "4", "6", "8" }, panel.maxPlayer.items);

		Lobby.root.CenterOn(rooftop.transform);
		Engine.Step(0.05f);
		Assert.Equal(new[] { "4", "5", "6", "7", "8" }, panel.maxPlayer.items);
		Assert.False(panel.knife_option.activeSelf);
		Lobby.root.CenterOn(factory.transform);
		Engine.Step(0.05f);
		panel.roomName.value = "MyRoom";
		panel.password.value = "secret";
		panel.maxPlayer.value = "6";
		panel.gameTime.value = "5";
		panel.knife_toggle.value = true;
		Lobby.LobbyButton("Button_CreateRoom");
		Engine.Step(0.05f);
		Engine.Step(0.05f);

		Room room = PhotonNetwork.room;
		Assert.Equal("MyRoom", room.name);
		Assert.Equal(6, room.maxPlayers);
		Hashtable p = room.customProperties;
		Assert.Equal(new object[] { 0, 0, 20001, "secret", true, 5 }, new[] { p["rs"], p["gm"], p["map"], p["pw"], p["knife"], p["t"] });
		Assert.True(PhotonNetwork.isMasterClient);
		Engine.Run(12f);
		Assert.Equal("MultiMap_Factory", Application.loadedLevelName);
		Assert.Equal(101, Game.mapMode);
		Assert.Equal(5, Game.gameTime);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}

	[Fact]
	public void JoinRoomLeavesTheLobbyForTheRoomsMapScene()
	{
		ToLobby();
		RemoteRoom("Open", 20002, 1);
		Join("Open");
		Assert.Equal("Open", PhotonNetwork.room.name);
		Assert.False(PhotonNetwork.insideLobby);
		Assert.True(Data.joinRoom);
		Assert.Equal("MultiMap_Rooftop", Application.loadedLevelName);
		Assert.Equal(102, Game.mapMode);
		Assert.True(Game.panelMultiPlaySelect.panel.activeSelf);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}

	[Fact]
	public void APrivateRoomAsksItsPasswordAndRefusesAWrongOne()
	{
		ToLobby();
		RemoteRoom("Locked", 20001, 0, "1234");
		Join("Locked");
		Assert.Null(PhotonNetwork.room);
		Assert.True(Lobby.panelInputPassword.panel.activeSelf);
		Lobby.panelInputPassword.inputPassword.value = "9999";
		Lobby.CheckRoomPassword();
		Assert.False(Lobby.panelInputPassword.buttonJoinRoomPrivate.isEnabled);
		Lobby.LobbyButton("Button_JoinRoomPrivate");
		Engine.Run(1f);
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);

		Lobby.panelInputPassword.inputPassword.value = "1234";
		Lobby.CheckRoomPassword();
		Assert.True(Lobby.panelInputPassword.buttonJoinRoomPrivate.isEnabled);
		Lobby.LobbyButton("Button_JoinRoomPrivate");
		Engine.Run(1f);
		Assert.Equal("Locked", PhotonNetwork.room.name);
		Assert.Equal("MultiMap_Factory", Application.loadedLevelName);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}

	[Fact]
	public void FastJoinTakesAFittingRoomOrCreatesOne()
	{
		ToLobby();
		Lobby.OnSelectGameMode(GameObject.Find("Button_elite").transform);
		RemoteRoom("Theme", 20001, 1);
		RemoteRoom("Private", 20001, 0, "pw");
		Lobby.LobbyButton("Button_FastJoin");
		Engine.Run(0.5f);
		Room made = PhotonNetwork.room;
		Assert.NotEqual("Theme", made.name);
		Assert.NotEqual("Private", made.name);
		Assert.Equal(1, made.customProperties["rs"]);
		Assert.Equal(0, made.customProperties["gm"]);
		Assert.True(PhotonNetwork.isMasterClient);
		Engine.Run(12f);
		Assert.Equal(Singleton<DBTableManager>.Instance.defineMapInfo[(int)made.customProperties["map"]].name, Application.loadedLevelName);

		Game.UIInteraction("Button_Exit");
		Engine.Run(12f);
		Assert.Equal("MultiPlay_Lobby", Application.loadedLevelName);
		Lobby.OnSelectGameMode(GameObject.Find("Button_elite").transform);
		RemoteRoom("Elite", 20002, 0);
		Engine.Step(0.05f);
		Lobby.LobbyButton("Button_FastJoin");
		InRoom();
		Assert.Equal("Elite", PhotonNetwork.room.name);
		Assert.Equal("MultiMap_Rooftop", Application.loadedLevelName);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
	}
}
