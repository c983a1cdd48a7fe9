// The multiplayer scenes: the lobby (MultiPlay_Lobby) and one match scene per Define_MapInfo name.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers three layouts: the lobby and two match maps built by Match.
	/// </summary>
	static partial void RegisterMulti()
	{
		// Only Panel_Lobby starts active. MapItem sits under the inactive Templates object.
		// List_GameTime offers 5, 10 and 15 and starts on 10, so Program's "input List_GameTime
		// 15" picks an item and any other value throws. List_MaxPlayer has no items line here.
		Engine.Scenes["MultiPlay_Lobby"] = @"
_LobbyManager: MultiPlayLobbyManager
  MultiPlayLobbyManager.panelLoading = Panel_Loading
  MultiPlayLobbyManager.labelLoading = Label_Loading
  MultiPlayLobbyManager.root = Grid_Map
  MultiPlayLobbyManager.panelLobby.panel = Panel_Lobby
  MultiPlayLobbyManager.panelLobby.all = Button_all
  MultiPlayLobbyManager.panelLobby.elite = Button_elite
  MultiPlayLobbyManager.panelCreateRoom.panel = Panel_CreateRoom
  MultiPlayLobbyManager.panelCreateRoom.buttonCreateRoom = Button_CreateRoom
  MultiPlayLobbyManager.panelCreateRoom.roomName = Input_RoomName
  MultiPlayLobbyManager.panelCreateRoom.password = Input_Password
  MultiPlayLobbyManager.panelCreateRoom.gameMode = List_GameMode
  MultiPlayLobbyManager.panelCreateRoom.currentGameMode = List_GameMode
  MultiPlayLobbyManager.panelCreateRoom.maxPlayer = List_MaxPlayer
  MultiPlayLobbyManager.panelCreateRoom.gameTime = List_GameTime
  MultiPlayLobbyManager.panelCreateRoom.knife_option = Knife
  MultiPlayLobbyManager.panelCreateRoom.knife_toggle = Toggle_Knife
  MultiPlayLobbyManager.panelCreateRoom.gamemode_desc_title = Label_ModeTitle
  MultiPlayLobbyManager.panelCreateRoom.gamemode_desc = Label_ModeInfo
  MultiPlayLobbyManager.panelCreateRoom.gameMode_desc = Label_ModeDesc
  MultiPlayLobbyManager.panelCustom.panel = Panel_Custom
  MultiPlayLobbyManager.panelCustom.rootGO = RoomList
  MultiPlayLobbyManager.panelCustom.prefab = prefab RoomPrefab
  MultiPlayLobbyManager.panelCustom.searchRoom = Input_SearchRoom
  MultiPlayLobbyManager.panelCustom.buttonJoinRoom = Button_Join
  MultiPlayLobbyManager.panelCustom.labelJoinRoom = Button_Join
  MultiPlayLobbyManager.panelCustom.selectRoom = null
  MultiPlayLobbyManager.panelInputPassword.panel = Panel_InputPassword
  MultiPlayLobbyManager.panelInputPassword.inputPassword = Input_RoomPassword
  MultiPlayLobbyManager.panelInputPassword.buttonJoinRoomPrivate = Button_JoinRoomPrivate
  MultiPlayLobbyManager.panelInputPassword.labelJoinRoom = Button_JoinRoomPrivate
  MultiPlayLobbyManager.panelMapList.panel = Panel_MapList
  MultiPlayLobbyManager.panelMapList.scroll_grid = Grid_Map
  MultiPlayLobbyManager.panelMapList.newmapobject = MapItem
  MultiPlayLobbyManager.panelMapList.newmapobject_temp = MapItem
Panel_Loading [off]:
  Label_Loading: UILabel
Panel_Lobby:
  Button_all: UIButton
    UIButton.onClick = MultiPlayLobbyManager.OnSelectGameMode(Button_all)
    Background: UISprite
  Button_elite: UIButton
    UIButton.onClick = MultiPlayLobbyManager.OnSelectGameMode(Button_elite)
    Background: UISprite
  Button_FastJoin: UIButton
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_FastJoin.name)
  Button_Custom: UIButton
    UIButton.onClick = MultiPlayLobbyManager.ShowObject(Panel_Custom)
  Button_Create: UIButton
    UIButton.onClick = MultiPlayLobbyManager.ShowObject(Panel_CreateRoom); MultiPlayLobbyManager.Open_Panel_CreateRoom()
  Button_Back: UIButton
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_Back.name)
Panel_Custom [off]:
  Input_SearchRoom: UIInput
  RoomList: UIGrid
  Button_Refresh: UIButton
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_Refresh.name)
  Button_Join: UIButton UILabel
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_Join.name)
  Button_CloseCustom: UIButton
    UIButton.onClick = MultiPlayLobbyManager.HideObject(Panel_Custom)
Panel_InputPassword [off]:
  Input_RoomPassword: UIInput
    UIInput.onChange = MultiPlayLobbyManager.CheckRoomPassword()
  Button_JoinRoomPrivate: UIButton UILabel
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_JoinRoomPrivate.name)
Panel_CreateRoom [off]:
  Input_RoomName: UIInput
  Input_Password: UIInput
  List_GameMode: UIPopupList UILabel UILocalize
    UIPopupList.onChange = MultiPlayLobbyManager.RefreshGameModeDesc()
  List_MaxPlayer: UIPopupList
    UIPopupList.mSelectedItem = 8
  List_GameTime: UIPopupList
    UIPopupList.items = 5, 10, 15
    UIPopupList.mSelectedItem = 10
  Knife:
    Toggle_Knife: UIToggle
  Label_ModeTitle: UILabel UILocalize
  Label_ModeInfo: UILabel UILocalize
  Label_ModeDesc: UILabel
  Button_CreateRoom: UIButton
    UIButton.onClick = MultiPlayLobbyManager.LobbyButton(Button_CreateRoom.name)
  Panel_MapList:
    Scroll_Map: UIScrollView
      Grid_Map: UIGrid UICenterOnChild
Templates [off]:
  MapItem: UILabel UILocalize
    Texture_Preview: UITexture
    Sprite_New [off]: UISprite
";
		// One match scene per Define_MapInfo name: the team map uses MultiPlayTeamSelect, the free-for-all
		// map MultiPlayNotTeamSelect, each on the GameManager's view (the one view that answers SendTeamSelect).
		Engine.Scenes["MultiMap_Factory"] = Match("MultiPlayTeamSelect");
		// Both maps share one layout, and only the selector component passed to Match differs.
		Engine.Scenes["MultiMap_Rooftop"] = Match("MultiPlayNotTeamSelect");
	}

	/// <summary>The offline stage layout (Stage) with the GameManager online: its view, team select and match panels.</summary>
	static string Match(string select)
	{
		// The text handed to Stage holds the online-only panels. Its result must contain a
		// "_GameManager:" line, and it may hold "SELECT." placeholders that are filled in below.
		string s = Stage(@"
Panel_AutoBuy [off]:
  Button_AutoGrenade: AutoUseGrenadeButton
  Button_AutoHeal: AutoUserHealButton
Panel_TeamSelect [off]:
  Button_Red: UIButton
    UIButton.onClick = SELECT.TeamSelect(Button_Red.name)
  Button_Blue: UIButton
    UIButton.onClick = SELECT.TeamSelect(Button_Blue.name)
Panel_MultiPlaySelect [off]:
  Button_Start: UIButton
    UIButton.onClick = SELECT.TeamSelect(Button_Start.name)
Panel_TeamMatch [off]:
Panel_Die [off]:
Panel_LeaderBoard [off]: MultiPlayLeaderBoard
  MultiPlayLeaderBoard.leaderBoardPanel = Panel_LeaderBoard
  MultiPlayLeaderBoard.prefab = prefab LeaderUserData
  MultiPlayLeaderBoard.prefab2 = prefab LeaderUserData
  MultiPlayLeaderBoard.exitbutton = Button_Exit
  Button_Exit [off]: UIButton
    UIButton.onClick = GameManager.UIInteraction(Button_Exit.name)
  Button_Close: UIButton
    UIButton.onClick = MultiPlayLeaderBoard.Hide()
Panel_Chat [off]: MultiPlayChat
  Button_Chat: UIButton
    UIButton.onClick = MultiPlayChat.ShowKeyboard()
Panel_System [off]: MultiPlaySystemMessage
  MultiPlaySystemMessage.prefabServer = prefab SystemMessageServer
  MultiPlaySystemMessage.prefabKill = prefab SystemMessageKill
WorldCamera: Camera
  GameObject.tag = WorldCamera
CountryInfo: CountryInfo TextMesh
  CountryInfo.nickName = Rookie
  CountryInfo.countryAtlas = CountryAtlas
  CountryInfo.countryIcon = CountryIcon
  CountryIcon: MeshFilter MeshRenderer
CountryAtlas: UIAtlas
  UIAtlas.material = @Atlas/Country
  UIAtlas.material.mainTexture = @Atlas/Country
  UIAtlas.mSprites = [1]
SpawnPointBasic: SpawnPointBasic
  SpawnPointBasic.trans = Spot_1, Spot_2
  Spot_1:
    Transform.localPosition = 0 0 10
  Spot_2:
    Transform.localPosition = 0 0 -10
SpawnPointRedTeam: SpawnPointRedTeam
  SpawnPointRedTeam.trans = Red_1, Red_2
  Red_1:
    Transform.localPosition = -20 0 0
  Red_2:
    Transform.localPosition = -20 0 5
SpawnPointBlueTeam: SpawnPointBlueTeam
  SpawnPointBlueTeam.trans = Blue_1, Blue_2
  Blue_1:
    Transform.localPosition = 20 0 0
  Blue_2:
    Transform.localPosition = 20 0 5
");
		// Adds an inactive Button_Info, whose click shows the leader board, under
		// Panel_MissionType. The match needs the exact line ending "\n". Without a match, Replace
		// leaves s unchanged.
		s = s.Replace("Panel_MissionType [off]:\n", "Panel_MissionType [off]:\n  Button_Info [off]: UIButton\n    UIButton.onClick = MultiPlayLeaderBoard.Show()\n");
		// The index is the end of the "_GameManager:" line. If that marker is missing, IndexOf
		// gives -1 and IndexOf('\n', -1) throws ArgumentOutOfRangeException.
		int at = s.IndexOf('\n', s.IndexOf("_GameManager:"));
		// The header line gains " PhotonView " plus the selector, e.g. "... PhotonView
		// MultiPlayNotTeamSelect". The verbatim block starts with its own newline and two-space
		// indent, so the field lines nest under _GameManager. Substring(at + 1) skips the original
		// newline. The team selector also gets the Red and Blue buttons, while the other gets only
		// Button_Start. "SELECT.TeamSelect(...)" becomes "MultiPlayTeamSelect.TeamSelect(...)" or
		// the NotTeamSelect form.
		return s.Substring(0, at) + " PhotonView " + select + @"
  GameManager.panelAutoBuy = Panel_AutoBuy
  GameManager.panelMissionType.btn_info = Panel_MissionType/Button_Info
  GameManager.panelMultiPlaySelect.panel = Panel_MultiPlaySelect
  GameManager.panelMultiPlaySelect.btnStart = Button_Start
  GameManager.panelMultiPlayTeamSelect.panel = Panel_TeamSelect
  GameManager.panelMultiPlayTeamSelect.btnRed = Button_Red
  GameManager.panelMultiPlayTeamSelect.btnBlue = Button_Blue
  GameManager.panelMultiPlayLeaderBoard.panel = Panel_LeaderBoard
  GameManager.panelMultiPlayLeaderBoard.leaderBoard = Panel_LeaderBoard
  GameManager.panelMultiPlayChat.panel = Panel_Chat
  GameManager.panelMultiPlaySystem.panel = Panel_System
  GameManager.panelMultiPlaySystem.systemMessage = Panel_System
  GameManager.panelMultiPlayMissionTeamMatch.panel = Panel_TeamMatch
  GameManager.panelMultiPlayDie.panel = Panel_Die
" + (select == "MultiPlayTeamSelect" ? @"  MultiPlayTeamSelect.panelMultiPlayTeamSelect.panel = Panel_TeamSelect
  MultiPlayTeamSelect.panelMultiPlayTeamSelect.btnRed = Button_Red
  MultiPlayTeamSelect.panelMultiPlayTeamSelect.btnBlue = Button_Blue
  MultiPlayTeamSelect.panelMultiPlaySelect.panel = Panel_MultiPlaySelect
  MultiPlayTeamSelect.panelMultiPlaySelect.btnStart = Button_Start
" : @"  MultiPlayNotTeamSelect.panelMultiPlayNotTeamSelect.panel = Panel_MultiPlaySelect
  MultiPlayNotTeamSelect.panelMultiPlayNotTeamSelect.btnStart = Button_Start
") + s.Substring(at + 1).Replace("SELECT.", select + ".");
	}
}
