using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Byte-backed, and 1 is unassigned, so SqlLobby is 2 and AsyncRandomLobby is 3.
/// </summary>
public enum LobbyType : byte
{
	/// <summary>This lobby is used unless another is defined by game or JoinLobby. The room list is sent and can be filtered by string.</summary>
	Default = 0,
	
	/// <summary>With this lobby, clients can send property filters as SQL like string. Unlike the others, this does not get a list of rooms but columns of properties.</summary>
	SqlLobby = 2,

	/// <summary>A custom lobby uses another client-side filter for room lists.</summary>
	AsyncRandomLobby = 3
}
