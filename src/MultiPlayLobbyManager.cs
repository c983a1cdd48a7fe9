/*
 * Runs the Photon multiplayer lobby screen. It connects, publishes the local player's name, team
 * and stats once the lobby is joined, and lists rooms as clickable rows filtered by the selected
 * game mode. The shared roomProperties table gathers the mode, map, size, time, knife and
 * password-hash choices from the create-room panel and the map carousel. That table is then sent
 * either as a new room's custom properties or as the filter for a random join. Creating or joining
 * a room moves the client to the loading scene, with the target scene stored in DataManager, and
 * LobbyButton dispatches UI clicks by button name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class MultiPlayLobbyManager : MonoBehaviour
{
	[Serializable]
	public class PanelLobby
	{
		public GameObject panel;

		public UIButton all;

		public UIButton elite;
	}

	[Serializable]
	public class PanelCreateRoom
	{
		public GameObject panel;

		public GameObject buttonCreateRoom;

		public UIInput roomName;

		public UIInput password;

		public UIPopupList gameMode;

		public UILocalize currentGameMode;

		public UIPopupList maxPlayer;

		public UIPopupList gameTime;

		public GameObject knife_option;

		public UIToggle knife_toggle;

		public UILocalize gamemode_desc_title;

		public UILocalize gamemode_desc;

		public UILabel gameMode_desc;
	}

	[Serializable]
	public class PanelCustom
	{
		public GameObject panel;

		public Transform rootGO;

		public GameObject prefab;

		public UIInput searchRoom;

		public UIButton buttonJoinRoom;

		public UILabel labelJoinRoom;

		public GameObject selectRoom;
	}

	[Serializable]
	public class PanelInputPassword
	{
		public GameObject panel;

		public UIInput inputPassword;

		public UIButton buttonJoinRoomPrivate;

		public UILabel labelJoinRoom;
	}

	[Serializable]
	public class PanelMapList
	{
		public GameObject panel;

		public GameObject scroll_grid;

		public GameObject newmapobject;

		public GameObject newmapobject_temp;
	}

	private const int BEGINNER_RANK = 1000;

	public GameObject panelLoading;

	public UILabel labelLoading;

	public MultiPlayLobbyManager.PanelLobby panelLobby;

	public MultiPlayLobbyManager.PanelCreateRoom panelCreateRoom;

	public MultiPlayLobbyManager.PanelCustom panelCustom;

	public MultiPlayLobbyManager.PanelInputPassword panelInputPassword;

	public MultiPlayLobbyManager.PanelMapList panelMapList;

	public UICenterOnChild root;

	public GameObject notice;

	/// <summary>
	/// Row objects built by EventRefresh and EventSearchRoom; every rebuild and HideObject destroys
	/// and clears them so rows never pile up.
	/// </summary>
	private List<GameObject> roomInfoPrefab = new List<GameObject>();

	/// <summary>
	/// Shared between the mode filter, the map carousel and the create and join paths; keys used
	/// are "gm", "map", "rs", "t", "knife" and "pw", and the whole table goes to CreateRoom or
	/// JoinRandomRoom.
	/// </summary>
	private Hashtable roomProperties = new Hashtable();

	/// <summary>
	/// Set when a join request goes out and cleared when a join fails; OnLeftLobby changes scene
	/// only while it is true.
	/// </summary>
	private bool join;

	private Transform CurSelectGamemode;

	/// <summary>
	/// -1 means no mode filter, while 0 and 1 match the rooms' "gm" property and the gameMode popup
	/// data; Start sets it to -1 through the "all" button.
	/// </summary>
	private int nCurSelectGamemode;

	/// <summary>
	/// Map preview objects keyed by the map table key, built once by CreateMapList and reparented
	/// by RefreshMapList.
	/// </summary>
	private Dictionary<int, GameObject> map_list = new Dictionary<int, GameObject>();

	/// <summary>
	/// Maps a mode index to its localization key; it is filled only in CreateMapList, so
	/// Open_Panel_CreateRoom builds the map list before reading it.
	/// </summary>
	private Dictionary<int, string> gamemode_list = new Dictionary<int, string>();

	private GameObject start_temp;

	private GameObject end_temp;

	/// <summary>
	/// Map key last handled by UpdateSelectWorld, so the per-frame work past the highlight runs
	/// only when the carousel settles on a different map.
	/// </summary>
	private int lastMapIdx;

	/// <summary>
	/// Carousel item currently enlarged to 1.2; it is set back to scale 1 when another item becomes
	/// centered.
	/// </summary>
	private GameObject lastselectedmap;

	private void Awake()
	{
		this.Initialize();
	}

	private void Start()
	{
		if (!PhotonNetwork.connected)
		{
			this.Connect();
		}
		// Selecting the "all" button sets the filter to -1 and builds a first room list, which may
		// be empty until the lobby poll in OnJoinedLobby finishes.
		this.OnSelectGameMode(this.panelLobby.all.transform);
	}

	private void Update()
	{
		if (this.panelLoading.activeSelf)
		{
			this.labelLoading.text = PhotonNetwork.connectionState.ToString() + "...";
		}
		// The join button is recomputed every frame from whether a room row is selected.
		if (this.panelCustom.panel.activeSelf)
		{
			if (this.panelCustom.selectRoom != null)
			{
				this.panelCustom.buttonJoinRoom.isEnabled = true;
				this.panelCustom.labelJoinRoom.color = Color.white;
			}
			else
			{
				this.panelCustom.buttonJoinRoom.isEnabled = false;
				this.panelCustom.labelJoinRoom.color = Color.gray;
			}
		}
		this.UpdateSelectWorld();
	}

	private void Initialize()
	{
		// Lets clients inside a room follow the master client's PhotonNetwork.LoadLevel calls,
		// which OnCreatedRoom relies on.
		PhotonNetwork.automaticallySyncScene = true;
	}

	private void Connect()
	{
		this.panelLoading.SetActive(true);
		// Photon only matches clients that connect with the same game version string.
		PhotonNetwork.ConnectUsingSettings("1.2.6");
	}

	/// <summary>
	/// Photon callback after the lobby is joined: hides the loading panel, shows the lobby,
	/// publishes the player's name, no team, rank, zeroed kill and death counts and country, then
	/// starts polling for the room list.
	/// </summary>
	private void OnJoinedLobby()
	{
		this.panelLoading.SetActive(false);
		this.panelLobby.panel.SetActive(true);
		PhotonNetwork.player.name = Singleton<DataManager>.Instance.gameData.userGameData.userName;
		TeamExtensions.SetTeam(PhotonNetwork.player, PunTeams.Team.none);
		PhotonNetwork.player.SetCustomProperties(new Hashtable
		{
			{
				"rank",
				(byte)Singleton<DataManager>.Instance.gameDataACT.rank
			}
		});
		PhotonNetwork.player.SetCustomProperties(new Hashtable
		{
			{
				"kill",
				0
			}
		});
		PhotonNetwork.player.SetCustomProperties(new Hashtable
		{
			{
				"death",
				0
			}
		});
		PhotonNetwork.player.SetCustomProperties(new Hashtable
		{
			{
				"country",
				Singleton<DataManager>.Instance.GetCountryCode()
			}
		});
		base.StartCoroutine(this.CoroutineRefreshRoom());
	}

	/// <summary>
	/// Waits for the lobby room list in steps of 0.1 s and stops as soon as a room appears or after
	/// 30 waits, about 3 s; the count is raised before it is checked, so the 31st pass exits
	/// without waiting. The list is built once either way.
	/// </summary>
	private IEnumerator CoroutineRefreshRoom()
	{
		int count = 0;
		while (true)
		{
			count++;
			if (count > 30)
			{
				break;
			}
			yield return new WaitForSeconds(0.1f);
			if (PhotonNetwork.GetRoomList().Length != 0)
			{
				break;
			}
		}
		this.EventRefresh();
	}

	/// <summary>
	/// With join set, records that a room is being joined, stores the scene to come back to and
	/// loads the loading scene.
	/// </summary>
	private void OnLeftLobby()
	{
		if (this.join)
		{
			Singleton<DataManager>.Instance.joinRoom = true;
			Singleton<DataManager>.Instance.nextScene = "MultiPlay_Lobby";
			PhotonNetwork.LoadLevel("LoadScene");
		}
	}

	private void OnConnectedToPhoton()
	{
	}

	private void OnConnectedToMaster()
	{
	}

	private void OnDisconnectedFromPhoton()
	{
	}

	private void OnConnectionFail()
	{
	}

	/// <summary>
	/// A failed connection sends the player back to the GameMain scene.
	/// </summary>
	private void OnFailedToConnectToPhoton()
	{
		Application.LoadLevel("GameMain");
	}

	/// <summary>
	/// Refills the mode popup with ThemeMode as data 1 and EliteMode as data 0, then selects the
	/// mode matching the current filter; with the "all" filter (-1) it falls back to index 0,
	/// EliteMode. RefreshMapList then lays out the carousel for that mode.
	/// </summary>
	public void Open_Panel_CreateRoom()
	{
		this.CreateMapList();
		this.panelCreateRoom.gameMode.Clear();
		string key = "ThemeMode";
		this.panelCreateRoom.gameMode.AddItem("ThemeMode", 1);
		this.panelCreateRoom.gameMode.AddItem("EliteMode", 0);
		int num = 0;
		if (this.nCurSelectGamemode != -1)
		{
			num = this.nCurSelectGamemode;
		}
		key = this.gamemode_list[num];
		this.panelCreateRoom.gameMode.value = key;
		this.panelCreateRoom.currentGameMode.key = key;
		this.panelCreateRoom.knife_option.SetActive(true);
		this.RefreshMapList();
	}

	/// <summary>
	/// Runs once, guarded by map_list being non-empty. Each map gets an inactive preview with its
	/// texture from Resources "MapPreview/&lt;name&gt;", its localized title and a "Sprite_New"
	/// badge shown when refNewMap holds its mapidx.
	/// </summary>
	private void CreateMapList()
	{
		if (this.map_list.Count != 0)
		{
			return;
		}
		foreach (KeyValuePair<int, DefineMapInfo> current in Singleton<DBTableManager>.Instance.defineMapInfo)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.panelMapList.newmapobject) as GameObject;
			// Later code parses this name and looks up defineMapInfo with it, so a map's mapidx
			// has to equal its table key.
			gameObject.name = current.Value.mapidx.ToString();
			gameObject.transform.parent = this.panelMapList.panel.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.rotation = Quaternion.identity;
			UITexture componentInChildren = gameObject.GetComponentInChildren<UITexture>();
			componentInChildren.mainTexture = (Resources.Load("MapPreview/" + current.Value.mappreview_name) as Texture);
			UILocalize componentInChildren2 = gameObject.GetComponentInChildren<UILocalize>();
			componentInChildren2.key = current.Value.name;
			GameObject gameObject2 = gameObject.transform.Find("Sprite_New").gameObject;
			gameObject2.SetActive(Singleton<DBTableManager>.Instance.refNewMap.ContainsKey(current.Value.mapidx));
			this.map_list.Add(current.Key, gameObject);
			gameObject.SetActive(false);
		}
		this.start_temp = (UnityEngine.Object.Instantiate(this.panelMapList.newmapobject_temp) as GameObject);
		this.start_temp.name = "Scroll_MapDataTemp";
		this.start_temp.transform.parent = null;
		this.start_temp.transform.localPosition = new Vector3(-270f, 0f, 0f);
		this.start_temp.transform.localScale = Vector3.one;
		this.start_temp.transform.rotation = Quaternion.identity;
		this.start_temp.SetActive(false);
		this.end_temp = (UnityEngine.Object.Instantiate(this.panelMapList.newmapobject_temp) as GameObject);
		this.end_temp.name = "Scroll_MapDataTemp";
		this.end_temp.transform.parent = null;
		this.end_temp.transform.localPosition = new Vector3(-270f, 0f, 0f);
		this.end_temp.transform.localScale = Vector3.one;
		this.end_temp.transform.rotation = Quaternion.identity;
		this.end_temp.SetActive(false);
		// Added after the one-time guard, so Dictionary.Add never sees a duplicate key here.
		this.gamemode_list.Add(0, "EliteMode");
		this.gamemode_list.Add(1, "ThemeMode");
	}

	/// <summary>
	/// Mode 1 shows the theme description and hides the knife option. Mode 0 shows the elite
	/// description, and the knife option follows the centered map's knife flag, or stays shown when
	/// nothing is centered. The description key is "ModeResult_Info_{mode}_{map}", with 20001 when
	/// no map is centered, so mode 0 gives "ModeResult_Info_0_20001". RefreshMapList then replaces
	/// it with the first map's key.
	/// </summary>
	public void RefreshGameModeDesc()
	{
		int num = (int)this.panelCreateRoom.gameMode.data;
		int num2 = num;
		if (num2 != 0)
		{
			if (num2 == 1)
			{
				this.panelCreateRoom.gameMode_desc.text = Localization.Get("ThemeMode_Desc");
				this.panelCreateRoom.knife_option.SetActive(false);
			}
		}
		else
		{
			this.panelCreateRoom.gameMode_desc.text = Localization.Get("EliteMode_Desc");
			if (this.root.centeredObject == null)
			{
				this.panelCreateRoom.knife_option.SetActive(true);
			}
			else
			{
				int key = int.Parse(this.root.centeredObject.name);
				DefineMapInfo defineMapInfo = Singleton<DBTableManager>.Instance.defineMapInfo[key];
				this.panelCreateRoom.knife_option.SetActive(defineMapInfo.knife != 0);
			}
		}
		int mapidx = 20001;
		if (this.root.centeredObject != null)
		{
			mapidx = int.Parse(this.root.centeredObject.name);
		}
		this.panelCreateRoom.gamemode_desc.key = string.Format("ModeResult_Info_{0}_{1}", num, mapidx);
		this.panelCreateRoom.gamemode_desc.value = Localization.Get(this.panelCreateRoom.gamemode_desc.key);
		this.RefreshMapList();
	}

	/// <summary>
	/// Returns when the popup has no item data. The chosen mode also becomes the list filter. Every
	/// map is detached and then reparented under the scroll grid in table order, labelled by name
	/// for mode 0 or by noItem_desc for mode 1. The first map becomes the description target and
	/// the carousel centers on it.
	/// </summary>
	public void RefreshMapList()
	{
		if (this.panelCreateRoom.gameMode.data == null)
		{
			return;
		}
		int num = (int)this.panelCreateRoom.gameMode.data;
		this.nCurSelectGamemode = num;
		foreach (KeyValuePair<int, GameObject> current in this.map_list)
		{
			current.Value.transform.parent = null;
			current.Value.SetActive(false);
		}
		this.start_temp.transform.parent = null;
		this.end_temp.transform.parent = null;
		GameObject gameObject = null;
		Transform transform = null;
		bool flag = true;
		foreach (KeyValuePair<int, DefineMapInfo> current2 in Singleton<DBTableManager>.Instance.defineMapInfo)
		{
			gameObject = this.map_list[current2.Key];
			gameObject.transform.parent = this.panelMapList.scroll_grid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.rotation = Quaternion.identity;
			UILocalize componentInChildren = gameObject.GetComponentInChildren<UILocalize>();
			if (num == 0)
			{
				componentInChildren.key = current2.Value.name;
			}
			else if (num == 1)
			{
				componentInChildren.key = current2.Value.noItem_desc;
			}
			gameObject.SetActive(true);
			if (flag)
			{
				flag = false;
				transform = gameObject.transform;
			}
		}
		this.panelMapList.scroll_grid.GetComponent<UIGrid>().Reposition();
		this.panelMapList.scroll_grid.GetComponentInParent<UIScrollView>().ResetPosition();
		// Relies on the map table holding at least one entry; otherwise no first map has been
		// recorded.
		int key = int.Parse(transform.name);
		this.panelCreateRoom.gamemode_desc.key = string.Format("ModeResult_Info_{0}_{1}", num, key);
		this.panelCreateRoom.gamemode_desc.value = Localization.Get(this.panelCreateRoom.gamemode_desc.key);
		this.root.Recenter();
		this.root.CenterOn(transform);
	}

	/// <summary>
	/// Keeps the current filter, or for -1 picks 0 or 1 at random, because the int overload of
	/// Random.Range excludes its maximum.
	/// </summary>
	private int GetRandomGameMode()
	{
		int num = this.nCurSelectGamemode;
		if (num == -1)
		{
			num = UnityEngine.Random.Range(0, 2);
		}
		return num;
	}

	/// <summary>
	/// Picks a table key uniformly at random, and Random.Range(0, Count) never returns Count; an
	/// empty table yields 20001.
	/// </summary>
	private int GetRandomMapIdx()
	{
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, DefineMapInfo> current in Singleton<DBTableManager>.Instance.defineMapInfo)
		{
			list.Add(current.Key);
		}
		if (list.Count == 0)
		{
			return 20001;
		}
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}

	/// <summary>
	/// Photon callback on the creating client. It uses the stored map, or picks and stores a random
	/// one, cross-fades to that map's BGM, names the map scene as nextScene and loads the loading
	/// scene, which the room's other clients follow through automaticallySyncScene.
	/// </summary>
	private void OnCreatedRoom()
	{
		int num;
		if (this.roomProperties.ContainsKey("map"))
		{
			num = (int)this.roomProperties["map"];
		}
		else
		{
			num = this.GetRandomMapIdx();
			this.roomProperties["map"] = num;
		}
		DefineMapInfo defineMapInfo = Singleton<DBTableManager>.Instance.defineMapInfo[num];
		if (defineMapInfo == null)
		{
			return;
		}
		Singleton<BGMManager>.Instance.CrossInOut(null, Singleton<BGMManager>.Instance.BGM_Multi[defineMapInfo.BGMIdx]);
		Singleton<DataManager>.Instance.nextScene = defineMapInfo.name;
		PhotonNetwork.LoadLevel("LoadScene");
	}

	private void OnPhotonCreateRoomFailed(object[] codeAndMsg)
	{
		Debug.Log("Code : " + codeAndMsg[0].ToString() + " / Message : " + codeAndMsg[1].ToString());
	}

	/// <summary>
	/// Clearing join keeps a later lobby exit from being treated as a successful join.
	/// </summary>
	private void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{
		Debug.Log("Code : " + codeAndMsg[0].ToString() + " / Meesage : " + codeAndMsg[1].ToString());
		this.join = false;
	}

	/// <summary>
	/// No open room matched, so one is created. "gm" from the random join survives because
	/// EventCreateRoom overwrites it only while the create panel is open, and with "map" removed a
	/// random map is picked.
	/// </summary>
	private void OnPhotonRandomJoinFailed()
	{
		this.join = false;
		this.EventCreateRoom();
	}

	/// <summary>
	/// Rebuilds the rows with only the rooms whose name equals the text exactly, under the same
	/// mode filter, and without EventRefresh's 50-row cap. Each listed room has to carry "rs",
	/// "gm", "map", "pw" and "knife" of the types cast here, as EventCreateRoom publishes them.
	/// </summary>
	public void EventSearchRoom(string text)
	{
		foreach (GameObject current in this.roomInfoPrefab)
		{
			UnityEngine.Object.Destroy(current);
		}
		this.roomInfoPrefab.Clear();
		RoomInfo[] roomList = PhotonNetwork.GetRoomList();
		for (int i = 0; i < roomList.Length; i++)
		{
			RoomInfo roomInfo = roomList[i];
			if (roomInfo.name == text)
			{
				if (this.nCurSelectGamemode == -1 || (int)roomInfo.customProperties["gm"] == this.nCurSelectGamemode)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.panelCustom.prefab) as GameObject;
					gameObject.transform.parent = this.panelCustom.rootGO;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.transform.localScale = Vector3.one;
					int num = (int)roomInfo.customProperties["map"];
					// The row receives the "rs" flag, the room name, its mode, the map's gamemode
					// value from the table, the map key as text, "players / max" such as "3 / 8",
					// the password hash and the knife flag.
					base.StartCoroutine(gameObject.GetComponent<RoomPrefab>().TurnOn(roomInfo.customProperties["rs"].ToString(), roomInfo.name, (int)roomInfo.customProperties["gm"], Singleton<DBTableManager>.Instance.defineMapInfo[num].gamemode, num.ToString(), roomInfo.playerCount.ToString() + " / " + roomInfo.maxPlayers.ToString(), roomInfo.customProperties["pw"].ToString(), (bool)roomInfo.customProperties["knife"]));
					// The delegate calls OnSelectRoom by name, with the row itself as its
					// argument, so clicking a row selects it.
					EventDelegate eventDelegate = new EventDelegate(this, "OnSelectRoom");
					eventDelegate.parameters[0].obj = gameObject.gameObject;
					gameObject.GetComponent<UIEventTrigger>().onClick.Add(eventDelegate);
					this.roomInfoPrefab.Add(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the list from the lobby's room list under the mode filter, with at most 50 rows: b
	/// starts at 50, drops after each added row, and the loop stops when it reaches 0.
	/// </summary>
	private void EventRefresh()
	{
		foreach (GameObject current in this.roomInfoPrefab)
		{
			UnityEngine.Object.Destroy(current);
		}
		this.roomInfoPrefab.Clear();
		byte b = 50;
		RoomInfo[] roomList = PhotonNetwork.GetRoomList();
		for (int i = 0; i < roomList.Length; i++)
		{
			RoomInfo roomInfo = roomList[i];
			if (this.nCurSelectGamemode == -1 || (int)roomInfo.customProperties["gm"] == this.nCurSelectGamemode)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.panelCustom.prefab) as GameObject;
				gameObject.transform.parent = this.panelCustom.rootGO;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				int num = (int)roomInfo.customProperties["map"];
				base.StartCoroutine(gameObject.GetComponent<RoomPrefab>().TurnOn(roomInfo.customProperties["rs"].ToString(), roomInfo.name, (int)roomInfo.customProperties["gm"], Singleton<DBTableManager>.Instance.defineMapInfo[num].gamemode, num.ToString(), roomInfo.playerCount.ToString() + " / " + roomInfo.maxPlayers.ToString(), roomInfo.customProperties["pw"].ToString(), (bool)roomInfo.customProperties["knife"]));
				EventDelegate eventDelegate = new EventDelegate(this, "OnSelectRoom");
				eventDelegate.parameters[0].obj = gameObject.gameObject;
				gameObject.GetComponent<UIEventTrigger>().onClick.Add(eventDelegate);
				this.roomInfoPrefab.Add(gameObject);
				b -= 1;
				if (b <= 0)
				{
					break;
				}
			}
		}
		// Enabling the grid lets it lay out the newly added rows.
		this.panelCustom.rootGO.GetComponent<UIGrid>().enabled = true;
	}

	/// <summary>
	/// A repeat click on the current button is ignored. Otherwise the highlight sprite moves to the
	/// new button, and the text after the first 7 characters of its name sets the filter:
	/// "Button_elite" gives "elite" and mode 0. Other suffixes leave the filter unchanged. The
	/// filter is then copied into "gm" and the list rebuilt.
	/// </summary>
	public void OnSelectGameMode(Transform button)
	{
		if (this.CurSelectGamemode == button)
		{
			return;
		}
		if (this.CurSelectGamemode != null)
		{
			this.CurSelectGamemode.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_bar";
		}
		button.FindChild("Background").GetComponent<UISprite>().spriteName = "Popup_btn10_overay";
		this.CurSelectGamemode = button;
		string text = button.name.Substring(7);
		Debug.Log("GameMode Name: " + text);
		switch (text)
		{
		case "all":
			this.nCurSelectGamemode = -1;
			break;
		case "elite":
			this.nCurSelectGamemode = 0;
			break;
		}
		this.UpdateSelectMode();
		this.EventRefresh();
	}

	/// <summary>
	/// Only one row stays highlighted; the previous selection gets the plain sprite back.
	/// </summary>
	public void OnSelectRoom(GameObject target)
	{
		if (this.panelCustom.selectRoom != null)
		{
			this.panelCustom.selectRoom.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_bar";
		}
		this.panelCustom.selectRoom = target;
		this.panelCustom.selectRoom.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "btn_bar_h";
	}

	/// <summary>
	/// Builds roomProperties from the create panel. An empty name sends a null room name, which
	/// Photon replaces with a generated one, and marks "rs" as 1. Only the five lobby keys are
	/// visible in the room list, so "t" stays inside the room. The knife choice counts only while
	/// its toggle is shown, and an empty "pw" is what EventJoinRoom treats as no password.
	/// </summary>
	private void EventCreateRoom()
	{
		this.panelLoading.SetActive(true);
		string[] lobbyProperties = new string[]
		{
			"rs",
			"gm",
			"map",
			"pw",
			"knife"
		};
		string text = null;
		bool isVisible = true;
		bool isOpen = true;
		byte maxPlayers = 8;
		if (string.IsNullOrEmpty(this.panelCreateRoom.roomName.value))
		{
			this.roomProperties["rs"] = 1;
		}
		else
		{
			this.roomProperties["rs"] = 0;
			text = this.panelCreateRoom.roomName.value;
		}
		if (this.panelCreateRoom.panel.activeSelf)
		{
			this.roomProperties["gm"] = this.panelCreateRoom.gameMode.data;
		}
		maxPlayers = byte.Parse(this.panelCreateRoom.maxPlayer.value);
		this.roomProperties["t"] = int.Parse(this.panelCreateRoom.gameTime.value);
		// A map chosen in the carousel or copied from a room row is kept; otherwise a random one
		// is used.
		if (!this.roomProperties.ContainsKey("map"))
		{
			int num = this.GetRandomMapIdx();
			this.roomProperties["map"] = num;
		}
		if (this.panelCreateRoom.knife_toggle.gameObject.activeSelf)
		{
			this.roomProperties["knife"] = this.panelCreateRoom.knife_toggle.value;
		}
		else
		{
			this.roomProperties["knife"] = false;
		}
		if (string.IsNullOrEmpty(this.panelCreateRoom.password.value))
		{
			this.roomProperties["pw"] = string.Empty;
		}
		else
		{
			this.roomProperties["pw"] = MultiPlayLobbyManager.PasswordHash(this.panelCreateRoom.password.value);
		}
		RoomOptions options = new RoomOptions
		{
			isVisible = isVisible,
			isOpen = isOpen,
			maxPlayers = maxPlayers,
			customRoomProperties = this.roomProperties,
			customRoomPropertiesForLobby = lobbyProperties
		};
		PhotonNetwork.CreateRoom(text, options, TypedLobby.Default);
	}

	/// <summary>
	/// Needs a selected row. A room without a password is joined at once; otherwise the password
	/// panel opens, and CheckRoomPassword sets the button for whatever is already typed. Both paths
	/// copy the row's map into roomProperties.
	/// </summary>
	private void EventJoinRoom()
	{
		if (this.panelCustom.selectRoom == null)
		{
			return;
		}
		int gamemode = (int)this.roomProperties["gm"];
		string roomKey = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().RoomKey;
		string roomPassword = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().RoomPassword;
		if (string.IsNullOrEmpty(roomPassword))
		{
			this.join = true;
			this.roomProperties["map"] = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().mapidx;
			PhotonNetwork.JoinRoom(roomKey);
		}
		else
		{
			this.panelInputPassword.panel.SetActive(true);
			this.roomProperties["map"] = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().mapidx;
			this.CheckRoomPassword();
		}
	}

	/// <summary>
	/// The typed text is hashed and compared with the room's stored hash; on a mismatch nothing
	/// happens.
	/// </summary>
	private void EventJoinRoomPrivate()
	{
		int gamemode = (int)this.roomProperties["gm"];
		string roomKey = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().RoomKey;
		string roomPassword = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().RoomPassword;
		string value = this.panelInputPassword.inputPassword.value;
		if (roomPassword == MultiPlayLobbyManager.PasswordHash(value))
		{
			this.join = true;
			PhotonNetwork.JoinRoom(roomKey);
		}
	}

	/// <summary>
	/// Reduces the filter to a mode and an empty "pw", so only rooms without a password and in that
	/// mode match; a maxPlayers of 0 accepts any room size.
	/// </summary>
	private void EventJoinRoomRandom()
	{
		this.roomProperties["gm"] = this.GetRandomGameMode();
		this.roomProperties.Remove("map");
		this.roomProperties.Remove("rs");
		this.roomProperties.Remove("t");
		this.roomProperties.Remove("knife");
		this.roomProperties["pw"] = string.Empty;
		PhotonNetwork.JoinRandomRoom(this.roomProperties, 0, MatchmakingMode.RandomMatching, TypedLobby.Default, null);
		this.join = true;
	}

	private void EventDisconnectLobby()
	{
		PhotonNetwork.Disconnect();
		Application.LoadLevel("GameMain");
	}

	/// <summary>
	/// Panels are recognized by name; showing "Panel_Custom" rebuilds its room list.
	/// </summary>
	public void ShowObject(GameObject obj)
	{
		obj.SetActive(true);
		if (obj.name == "Panel_Custom")
		{
			this.EventRefresh();
		}
	}

	/// <summary>
	/// Hiding "Panel_Custom" drops the selection and destroys its rows.
	/// </summary>
	public void HideObject(GameObject obj)
	{
		obj.SetActive(false);
		if (obj.name == "Panel_Custom")
		{
			this.panelCustom.selectRoom = null;
			foreach (GameObject current in this.roomInfoPrefab)
			{
				UnityEngine.Object.Destroy(current);
			}
			this.roomInfoPrefab.Clear();
		}
	}

	/// <summary>
	/// The private join button is enabled only while the hash of the input equals the stored hash
	/// exactly.
	/// </summary>
	public void CheckRoomPassword()
	{
		string roomPassword = this.panelCustom.selectRoom.GetComponent<RoomPrefab>().RoomPassword;
		string value = this.panelInputPassword.inputPassword.value;
		if (roomPassword == MultiPlayLobbyManager.PasswordHash(value))
		{
			this.panelInputPassword.buttonJoinRoomPrivate.isEnabled = true;
			this.panelInputPassword.labelJoinRoom.color = Color.white;
		}
		else
		{
			this.panelInputPassword.buttonJoinRoomPrivate.isEnabled = false;
			this.panelInputPassword.labelJoinRoom.color = Color.gray;
		}
	}

	/// <summary>
	/// The lobby lists a room's password only as this hash, so other players can check what they
	/// type without reading it.
	/// </summary>
	public static string PasswordHash(string password)
	{
		byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(password));
		// BitConverter writes bytes as dash-separated uppercase pairs, so removing the dashes
		// leaves 64 hex characters for SHA-256's 32 bytes.
		return BitConverter.ToString(hash).Replace("-", string.Empty);
	}

	/// <summary>
	/// With the "all" filter this stores -1, which EventCreateRoom replaces only while the create
	/// panel is open.
	/// </summary>
	public void UpdateSelectMode()
	{
		this.roomProperties["gm"] = this.nCurSelectGamemode;
	}

	/// <summary>
	/// Runs every frame while the create panel is open and the carousel has a centered map. The
	/// centered map is enlarged, and the rest runs only when that map changes: the description key
	/// is rebuilt, the player-count choices are reset for the map's gamemode, the knife option
	/// follows the map for mode 0, and the map is stored in roomProperties.
	/// </summary>
	public void UpdateSelectWorld()
	{
		if (!this.panelCreateRoom.panel.activeSelf)
		{
			return;
		}
		if (this.root.centeredObject == null)
		{
			return;
		}
		if (this.lastselectedmap != null)
		{
			this.lastselectedmap.transform.localScale = Vector3.one;
		}
		this.lastselectedmap = this.root.centeredObject;
		this.lastselectedmap.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		int num = int.Parse(this.root.centeredObject.name);
		if (this.lastMapIdx == num)
		{
			return;
		}
		this.lastMapIdx = num;
		this.panelCreateRoom.gamemode_desc.key = string.Format("ModeResult_Info_{0}_{1}", this.panelCreateRoom.gameMode.data, num);
		this.panelCreateRoom.gamemode_desc.value = Localization.Get(this.panelCreateRoom.gamemode_desc.key);
		DefineMapInfo defineMapInfo = Singleton<DBTableManager>.Instance.defineMapInfo[num];
		if (defineMapInfo == null)
		{
			return;
		}
		this.panelCreateRoom.maxPlayer.Clear();
		if (defineMapInfo.gamemode == 101)
		{
			this.panelCreateRoom.maxPlayer.AddItem("4");
			this.panelCreateRoom.maxPlayer.AddItem("6");
			this.panelCreateRoom.maxPlayer.AddItem("8");
			int num2 = 0;
			// Linear search for the current value among the new items; reaching Count means it is
			// absent, so a value of "5" becomes "6".
			while (num2 < this.panelCreateRoom.maxPlayer.items.Count && string.Compare(this.panelCreateRoom.maxPlayer.value, this.panelCreateRoom.maxPlayer.items[num2], false) != 0)
			{
				num2++;
			}
			if (num2 == this.panelCreateRoom.maxPlayer.items.Count)
			{
				this.panelCreateRoom.maxPlayer.value = "6";
			}
		}
		else
		{
			this.panelCreateRoom.maxPlayer.AddItem("4");
			this.panelCreateRoom.maxPlayer.AddItem("5");
			this.panelCreateRoom.maxPlayer.AddItem("6");
			this.panelCreateRoom.maxPlayer.AddItem("7");
			this.panelCreateRoom.maxPlayer.AddItem("8");
		}
		int num3 = (int)this.panelCreateRoom.gameMode.data;
		if (num3 == 0)
		{
			this.panelCreateRoom.knife_option.SetActive(defineMapInfo.knife != 0);
		}
		this.roomProperties["map"] = defineMapInfo.mapidx;
	}

	/// <summary>
	/// Back and Cancel both disconnect, and names that are not listed are ignored.
	/// </summary>
	public void LobbyButton(string buttonName)
	{
		switch (buttonName)
		{
		case "Button_Refresh":
			this.EventRefresh();
			break;
		case "Button_CreateRoom":
			this.EventCreateRoom();
			break;
		case "Button_FastJoin":
			this.EventJoinRoomRandom();
			break;
		case "Button_Join":
			this.EventJoinRoom();
			break;
		case "Button_JoinRoomPrivate":
			this.EventJoinRoomPrivate();
			break;
		case "Button_Back":
			this.EventDisconnectLobby();
			break;
		case "Button_Cancel":
			this.EventDisconnectLobby();
			break;
		}
	}
}
