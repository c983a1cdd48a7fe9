// Stand-in for Photon PUN's rooms, players and properties (networking plug-in, not available here).
// A game's server is not rebuilt: one local client; rooms live in this process. Other clients exist
// only as tests make them (PhotonNetwork.CreateRemoteRoom, Room.AddPlayer/RemovePlayer).
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's Hashtable: a dictionary whose indexer answers null for a missing key.</summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { object v; return TryGetValue(key, out v) ? v : null; }
			set { base[key] = value; }
		}
	}
}

public class RoomOptions
{
	public bool isVisible = true;
	public bool isOpen = true;
	public byte maxPlayers;
	public Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby = new string[0];
}

public class TypedLobby
{
	public string name = "";
	public LobbyType type = LobbyType.Default;
	public static readonly TypedLobby Default = new TypedLobby();
}

/// <summary>A room as the lobby lists it: only the properties listed for the lobby.</summary>
public class RoomInfo
{
	internal int count;
	public string name { get; internal set; }
	public virtual int playerCount { get { return count; } }
	public int maxPlayers { get; set; }
	public bool open { get; set; }
	public bool visible { get; set; }
	public Hashtable customProperties { get; internal set; } = new Hashtable();
	public override string ToString() { return string.Format("Room: '{0}' {1},{2} {3}/{4} players.", name, visible ? "visible" : "hidden", open ? "open" : "closed", playerCount, maxPlayers); }
}

public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int masterClientId, nextActor = 1;

	internal Room(string roomName, RoomOptions options)
	{
		name = roomName;
		maxPlayers = options.maxPlayers;
		open = options.isOpen;
		visible = options.isVisible;
		propertiesListedInLobby = options.customRoomPropertiesForLobby ?? new string[0];
		if (options.customRoomProperties != null) Merge(customProperties, options.customRoomProperties);
	}

	public override int playerCount { get { return players.Count; } }
	public string[] propertiesListedInLobby { get; private set; }
	internal bool full { get { return maxPlayers > 0 && players.Count >= maxPlayers; } }

	/// <summary>Merges the string keys (a null value removes the key); the room's clients get OnPhotonCustomRoomPropertiesChanged.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null) return;
		Hashtable set = Merge(customProperties, propertiesToSet);
		PhotonNetwork.ListChanged();
		if (this != PhotonNetwork.room) return;
		PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonCustomRoomPropertiesChanged", set));
		PhotonNetwork.LoadLevelIfSynced();
	}


	/// <summary>For tests: another client joins this room (the first one is its master client).</summary>
	public PhotonPlayer AddPlayer(string nickName)
	{
		PhotonPlayer p = new PhotonPlayer(false, nextActor++, nickName);
		players.Add(p);
		if (players.Count == 1) masterClientId = p.ID;
		PhotonNetwork.ListChanged();
		if (this == PhotonNetwork.room) PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerConnected", p));
		return p;
	}

	/// <summary>For tests: that client leaves this room.</summary>
	public void RemovePlayer(PhotonPlayer player)
	{
		if (player.isLocal) { Debug.LogError("The local player leaves with PhotonNetwork.LeaveRoom()."); return; }
		bool mine = this == PhotonNetwork.room;
		Remove(player);
		if (mine) PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerDisconnected", player));
	}

	/// <summary>A player leaves: the lowest actor number left becomes master; an empty room closes.</summary>
	internal void Remove(PhotonPlayer player)
	{
		players.Remove(player);
		if (players.Count == 0) PhotonNetwork.rooms.Remove(this);
		else if (masterClientId == player.ID)
		{
			masterClientId = players.Min(p => p.ID);
			PhotonPlayer master = PhotonPlayer.Find(masterClientId);
			if (this == PhotonNetwork.room) PhotonNetwork.Later(() => PhotonNetwork.Send("OnMasterClientSwitched", master));
		}
		PhotonNetwork.ListChanged();
	}

	internal RoomInfo Listed()
	{
		RoomInfo info = new RoomInfo { name = name, count = players.Count, maxPlayers = maxPlayers, open = open, visible = visible };
		foreach (string key in propertiesListedInLobby)
			if (customProperties.ContainsKey(key)) info.customProperties[key] = customProperties[key];
		return info;
	}

	internal static Hashtable Merge(Hashtable target, Hashtable props)
	{
		Hashtable set = new Hashtable();
		foreach (var e in props)
		{
			if (!(e.Key is string)) continue;
			set[e.Key] = e.Value;
			if (e.Value == null) target.Remove(e.Key); else target[e.Key] = e.Value;
		}
		return set;
	}
}

public class PhotonPlayer
{
	public readonly bool isLocal;
	public int ID { get; internal set; }
	public string name { get; set; }
	public Hashtable customProperties { get; private set; } = new Hashtable();
	/// <summary>Anything the game wants to attach to this player.</summary>
	public object TagObject;

	public PhotonPlayer(bool isLocal, int actorID, string name)
	{
		this.isLocal = isLocal;
		ID = actorID;
		this.name = name;
	}

	public bool isMasterClient { get { return PhotonNetwork.masterClient == this; } }

	/// <summary>Merges the string keys (a null value removes the key); OnPhotonPlayerPropertiesChanged(object[] { player, props }) follows.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null) return;
		Hashtable set = Room.Merge(customProperties, propertiesToSet);
		PhotonNetwork.Later(() => PhotonNetwork.Send("OnPhotonPlayerPropertiesChanged", (object)new object[] { this, set }));
	}

	/// <summary>The player with that actor number in the current room (or the local player).</summary>
	public static PhotonPlayer Find(int ID)
	{
		if (PhotonNetwork.player.ID == ID) return PhotonNetwork.player;
		Room r = PhotonNetwork.room;
		return r == null ? null : r.players.FirstOrDefault(p => p.ID == ID);
	}

	public PhotonPlayer Get(int id) { return Find(id); }

	public override string ToString() { return string.Format("#{0:00} '{1}'", ID, name); }
}

public class PunTeams : MonoBehaviour
{
	public enum Team : byte { none, red, blue }
	public const string TeamPlayerProp = "team";
}

public static class TeamExtensions
{
	public static PunTeams.Team GetTeam(this PhotonPlayer player)
	{
		object team = player.customProperties[PunTeams.TeamPlayerProp];
		return team is byte ? (PunTeams.Team)(byte)team : PunTeams.Team.none;
	}

	public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
	{
		if (!PhotonNetwork.connected) { Debug.LogWarning("JoinTeam was called in state: " + PhotonNetwork.connectionState + ". Not connectedAndReady."); return; }
		if (player.GetTeam() != team) player.SetCustomProperties(new Hashtable { { PunTeams.TeamPlayerProp, (byte)team } });
	}
}
