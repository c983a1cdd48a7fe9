// Stand-in for Photon PUN (networking plug-in, not available here). A game's server is not rebuilt:
// one local client; rooms live in this process. Callbacks go by name to every active MonoBehaviour,
// next frame, as PUN does; offline mode works as PUN's does.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Object = UnityEngine.Object;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public static class PhotonNetwork
{
	public const int MAX_VIEW_IDS = 1000;
	const string CurrentSceneProperty = "curScn";
	const float SerializeInterval = 0.1f;

	public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();
	public static bool UsePrefabCache = true;
	public static bool automaticallySyncScene;
	public static bool autoJoinLobby = true;
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, "");

	static bool offline, lobby, listPending;
	static ConnectionState state;
	static Room current;
	static float nextSerialize;
	static PhotonHandler handler;
	static readonly List<Action> queue = new List<Action>();
	/// <summary>The rooms of this process (other clients' rooms and the local client's online room).</summary>
	internal static readonly List<Room> rooms = new List<Room>();
	internal static readonly List<PhotonView> views = new List<PhotonView>();

	/// <summary>A fresh, disconnected client: no rooms, views, queued callbacks or cached prefabs; offline mode off.</summary>
	public static void Reset()
	{
		rooms.Clear(); views.Clear(); queue.Clear(); PrefabCache.Clear();
		UsePrefabCache = true; automaticallySyncScene = false; autoJoinLobby = true;
		offline = lobby = listPending = false;
		state = ConnectionState.Disconnected;
		current = null;
		nextSerialize = 0f;
		player = new PhotonPlayer(true, -1, "");
	}

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value == offline) return;
			if (value && connected) { Debug.LogError("Can't start OFFLINE mode while connected!"); return; }
			offline = value;
			current = null;
			player.ID = -1;
			if (value) Later(() => Send("OnConnectedToMaster"));
		}
	}
	public static bool connected { get { return offline || state == ConnectionState.Connected; } }
	public static ConnectionState connectionState { get { return offline ? ConnectionState.Connected : state; } }
	public static bool insideLobby { get { return lobby && !offline; } }
	public static Room room { get { return current; } }
	public static bool inRoom { get { return current != null; } }
	public static bool isMasterClient { get { return offline || current != null && current.masterClientId == player.ID; } }
	public static PhotonPlayer masterClient { get { return offline ? player : current == null ? null : PhotonPlayer.Find(current.masterClientId); } }
	public static PhotonPlayer[] playerList { get { return current == null ? new[] { player } : current.players.ToArray(); } }
	public static PhotonPlayer[] otherPlayers { get { return current == null ? new PhotonPlayer[0] : current.players.Where(p => !p.isLocal).ToArray(); } }
	/// <summary>The shared room clock in seconds: game time offline, unscaled time online.</summary>
	public static double time { get { return offline ? Time.time : Time.realtimeSinceStartup; } }

	// ---------- connection ----------
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (offline) { offline = false; current = null; Debug.LogWarning("ConnectUsingSettings() disabled the offline mode. No longer offline."); }
		if (state != ConnectionState.Disconnected)
		{
			Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
			return false;
		}
		state = ConnectionState.Connecting;
		// The gameVersion is ignored and no server is contacted, so connecting always succeeds one
		// frame later. PUN instead uses the saved server settings and can fail to connect.
		Later(() =>
		{
			if (state != ConnectionState.Connecting) return;
			state = ConnectionState.Connected;
			Send("OnConnectedToPhoton");
			BackOnMaster();
		});
		return true;
	}

	/// <summary>On the master server: OnConnectedToMaster, and the lobby next frame when autoJoinLobby.</summary>
	static void BackOnMaster()
	{
		Send("OnConnectedToMaster");
		if (autoJoinLobby) Later(() =>
		{
			if (state != ConnectionState.Connected || current != null || lobby) return;
			lobby = true;
			Send("OnJoinedLobby");
			Send("OnReceivedRoomListUpdate");
		});
	}

	public static void Disconnect()
	{
		if (offline)
		{
			offline = false; current = null; player.ID = -1;
			Later(() => Send("OnDisconnectedFromPhoton"));
			return;
		}
		if (state == ConnectionState.Disconnected) return;
		state = ConnectionState.Disconnecting;
		Later(() =>
		{
			if (current != null) LeaveNow();
			lobby = false;
			state = ConnectionState.Disconnected;
			Send("OnDisconnectedFromPhoton");
		});
	}

	// ---------- matchmaking ----------
	public static RoomInfo[] GetRoomList()
	{
		if (!insideLobby) return new RoomInfo[0];
		return rooms.Where(r => r.visible).Select(r => r.Listed()).ToArray();
	}

	/// <summary>For tests: a room made by another client (its master client), listed in the lobby.</summary>
	public static Room CreateRemoteRoom(string roomName, RoomOptions roomOptions, string hostName)
	{
		Room r = new Room(roomName, roomOptions ?? new RoomOptions());
		rooms.Add(r);
		r.AddPlayer(hostName);
		return r;
	}

	public static bool CreateRoom(string roomName) { return CreateRoom(roomName, null, null); }
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (offline) return EnterOffline("CreateRoom", roomName, roomOptions, true);
		if (!ReadyForMatchmaking("CreateRoom")) return false;
		// typedLobby is ignored here; PUN creates the room in that lobby.
		string name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
		RoomOptions options = roomOptions ?? new RoomOptions();
		Later(() =>
		{
			if (rooms.Any(r => r.name == name)) { Send("OnPhotonCreateRoomFailed", (object)new object[] { 32766, "A game with the specified id already exist." }); return; }
			Room r2 = new Room(name, options);
			rooms.Add(r2);
			Enter(r2, true);
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (offline) return EnterOffline("JoinRoom", roomName, null, false);
		if (!ReadyForMatchmaking("JoinRoom")) return false;
		if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?"); return false; }
		Later(() =>
		{
			Room r = rooms.FirstOrDefault(x => x.name == roomName);
			object[] fail = r == null ? new object[] { 32758, "Game does not exist" }
				: !r.open ? new object[] { 32764, "Game closed" }
				: r.full ? new object[] { 32765, "Game full" } : null;
			if (fail != null) Send("OnPhotonJoinRoomFailed", (object)fail);
			else Enter(r, false);
		});
		return true;
	}

	/// <summary>Joins a visible, open, not full room whose lobby-listed properties hold the expected values.</summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
	{
		if (offline) return EnterOffline("JoinRandomRoom", "offline room", null, false);
		if (!ReadyForMatchmaking("JoinRandomRoom")) return false;
		// typedLobby and sqlLobbyFilter are ignored here. PUN searches the given lobby and, for
		// SQL lobbies, applies the filter.
		Hashtable expected = expectedCustomRoomProperties ?? new Hashtable();
		Later(() =>
		{
			Room[] fit = rooms.Where(r => r.visible && r.open && !r.full && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
				&& expected.All(e => { RoomInfo l = r.Listed(); return l.customProperties.ContainsKey(e.Key) && Equals(l.customProperties[e.Key], e.Value); })).ToArray();
			if (fit.Length == 0) { Send("OnPhotonRandomJoinFailed", (object)new object[] { 32760, "No match found" }); return; }
			// Every mode other than RandomMatching takes the earliest listed fit here. PUN's
			// SerialMatching instead goes through the fitting rooms in turn.
			Enter(matchingType == MatchmakingMode.RandomMatching ? fit[UnityEngine.Random.Range(0, fit.Length)] : fit[0], false);
		});
		return true;
	}

	public static bool LeaveRoom()
	{
		if (current == null)
		{
			Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionState);
			return false;
		}
		if (offline) { current = null; Later(() => Send("OnLeftRoom")); return true; }
		Later(() =>
		{
			if (current == null) return;
			LeaveNow();
			Send("OnLeftRoom");
			Later(() => { if (state == ConnectionState.Connected && current == null) BackOnMaster(); });
		});
		return true;
	}

	static bool ReadyForMatchmaking(string op)
	{
		if (state == ConnectionState.Connected && current == null) return true;
		Debug.LogError(op + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
		return false;
	}

	static bool EnterOffline(string op, string roomName, RoomOptions options, bool created)
	{
		if (current != null) { Debug.LogError(op + " failed. In offline mode you still have to leave a room to enter another."); return false; }
		current = new Room(roomName, options ?? new RoomOptions());
		player.ID = current.nextActor++;
		current.players.Add(player);
		current.masterClientId = player.ID;
		Later(() => { if (created) Send("OnCreatedRoom"); Send("OnJoinedRoom"); });
		return true;
	}

	/// <summary>The local client enters an online room: it leaves the lobby first (OnLeftLobby).</summary>
	static void Enter(Room r, bool created)
	{
		if (lobby) { lobby = false; Send("OnLeftLobby"); }
		current = r;
		player.ID = r.nextActor++;
		r.players.Add(player);
		if (created) r.masterClientId = player.ID;
		ListChanged();
		if (created) Send("OnCreatedRoom");
		Send("OnJoinedRoom");
		if (!created) Later(LoadLevelIfSynced);
	}

	/// <summary>Leaves the online room: its networked objects are destroyed here; an empty room closes.</summary>
	static void LeaveNow()
	{
		Room r = current;
		current = null;
		foreach (PhotonView v in views.ToArray())
			if (v != null && v.instantiationId > 0) Object.Destroy(v.gameObject);
		r.Remove(player);
		player.ID = -1;
	}

	internal static void ListChanged()
	{
		if (!lobby || listPending) return;
		listPending = true;
		Later(() => { listPending = false; if (insideLobby) Send("OnReceivedRoomListUpdate"); });
	}

	// ---------- scenes ----------
	/// <summary>Loads the level; with automaticallySyncScene the master client also stores it in the room for the others.</summary>
	public static void LoadLevel(string levelName)
	{
		if (automaticallySyncScene && isMasterClient && current != null)
			current.SetCustomProperties(new Hashtable { { CurrentSceneProperty, levelName } });
		Application.LoadLevel(levelName);
	}

	internal static void LoadLevelIfSynced()
	{
		if (!automaticallySyncScene || isMasterClient || current == null) return;
		string level = current.customProperties[CurrentSceneProperty] as string;
		if (level != null && level != Application.loadedLevelName) Application.LoadLevel(level);
	}

	// ---------- networked objects ----------
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		return Instantiate(prefabName, position, rotation, group, null);
	}

	/// <summary>Clones the prefab (PrefabCache, else Resources) with PhotonViews owned by the local player; the clone gets OnPhotonInstantiate.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (current == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionState: " + connectionState);
			return null;
		}
		return Spawn(player, prefabName, position, rotation, group, data);
	}

	/// <summary>For tests: another client in the room instantiates a networked object, owned by that player.</summary>
	public static GameObject InstantiateRemote(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		return Spawn(owner, prefabName, position, rotation, 0, data);
	}

	static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		GameObject prefab = null;
		if (UsePrefabCache) PrefabCache.TryGetValue(prefabName, out prefab);
		if (prefab == null)
		{
			prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
			if (UsePrefabCache && prefab != null) PrefabCache[prefabName] = prefab;
		}
		if (prefab == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
			return null;
		}
		// The prefab's views carry the IDs, owner and data while it is cloned, so Awake of the clone sees them (as PUN does).
		PhotonView[] pvs = prefab.GetComponentsInChildren<PhotonView>(true);
		if (pvs.Length == 0) pvs = new[] { prefab.AddComponent<PhotonView>() };
		var ids = new List<int>();
		foreach (PhotonView v in pvs) ids.Add(FreeViewID(owner.ID, ids));
		for (int i = 0; i < pvs.Length; i++) pvs[i].Prepare(ids[i], owner.ID, ids[0], group, data);
		GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
		foreach (PhotonView v in pvs) v.Prepare(0, 0, 0, 0, null);
		PhotonView[] made = go.GetComponentsInChildren<PhotonView>(true);
		foreach (PhotonView v in made) Register(v);
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, time, made[0]), SendMessageOptions.DontRequireReceiver);
		return go;
	}

	/// <summary>Removes a networked object (one from Instantiate); only its owner or the master client may.</summary>
	public static void Destroy(GameObject targetGo)
	{
		PhotonView v = targetGo == null ? null : targetGo.GetComponent<PhotonView>();
		if (v == null) { Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo); return; }
		if (!v.isMine && !isMasterClient) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + v); return; }
		if (v.instantiationId < 1) { Debug.LogError("Failed to 'network-remove' GameObject because it is missing a valid InstantiationId on view: " + v + ". Not Destroying GameObject or PhotonViews!"); return; }
		// Only this client's copy is destroyed. PUN also removes the object on the other clients
		// and clears its buffered instantiation on the server.
		Object.Destroy(targetGo);
	}

	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == null) { Debug.LogError("DestroyPlayerObjects() failed, cause parameter 'targetPlayer' was null."); return; }
		if (!isMasterClient && targetPlayer != player) { Debug.LogError("DestroyPlayerObjects() failed, cause players can only destroy their own GameObjects. A Master Client can destroy anyone's. This is master: " + isMasterClient); return; }
		// These objects are destroyed only here. PUN also removes them on every other client.
		foreach (PhotonView v in views.ToArray())
			if (v != null && v.ownerId == targetPlayer.ID && v.instantiationId > 0) Object.Destroy(v.gameObject);
	}

	public static int AllocateSceneViewID()
	{
		if (!isMasterClient) { Debug.LogError("Only the Master Client can AllocateSceneViewID(). Check PhotonNetwork.isMasterClient!"); return -1; }
		return FreeViewID(0, new List<int>());
	}

	static int FreeViewID(int owner, List<int> taken)
	{
		for (int i = 1; i < MAX_VIEW_IDS; i++)
		{
			int id = owner * MAX_VIEW_IDS + i;
			if (!taken.Contains(id) && !views.Any(v => v != null && v.viewID == id)) return id;
		}
		// This logs and returns 0, where PUN throws an exception.
		Debug.LogError("AllocateViewID() failed. User " + owner + " is out of subIds, as all viewIDs are used.");
		return 0;
	}

	internal static void Register(PhotonView v) { if (!views.Contains(v)) views.Add(v); }

	public static PhotonView GetPhotonView(int viewID) { return views.FirstOrDefault(v => v != null && v.viewID == viewID); }
	public static PhotonView GetPhotonView(GameObject go) { return go == null ? null : go.GetComponent<PhotonView>(); }

	// ---------- callbacks ----------
	/// <summary>Runs the action next frame (from the hidden PhotonMono object's Update).</summary>
	internal static void Later(Action action)
	{
		queue.Add(action);
		if (handler != null) return;
		GameObject go = new GameObject("PhotonMono") { hideFlags = HideFlags.HideAndDontSave };
		Object.DontDestroyOnLoad(go);
		handler = go.AddComponent<PhotonHandler>();
	}

	/// <summary>Sends a PUN callback by name to every active MonoBehaviour (with or without its argument, as each declares it).</summary>
	internal static void Send(string callback, params object[] args) { Engine.Broadcast(callback, args); }

	internal static void Dispatch()
	{
		Action[] now = queue.ToArray();
		queue.Clear();
		foreach (Action a in now)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}
		// Views are written to their observers ten times a second, only while someone else is in the room (as PUN).
		if (current == null || offline || current.playerCount < 2 || Time.realtimeSinceStartup < nextSerialize) return;
		nextSerialize = Time.realtimeSinceStartup + SerializeInterval;
		foreach (PhotonView v in views.ToArray())
			if (v != null && v.isMine && v.gameObject.activeInHierarchy) v.Serialize();
	}
}

/// <summary>The hidden object that delivers PUN's queued callbacks each frame.</summary>
class PhotonHandler : MonoBehaviour
{
	void Update() { PhotonNetwork.Dispatch(); }
}
