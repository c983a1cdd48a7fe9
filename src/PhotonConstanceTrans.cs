using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>Available server (types) for internally used field: server.</summary>
public enum ServerConnection : int
{
	/// <summary>
	/// Implicit values: MasterServer 0, GameServer 1, NameServer 2. Keep this order.
	/// </summary>
	MasterServer, 
	GameServer,
	NameServer
}

/// <summary>
/// Internal, so only this assembly sees it. Values are set explicitly.
/// </summary>
internal enum JoinType 
{
	CreateGame=0,
	JoinGame=1,
	JoinRandomGame=2,
	JoinOrCreateOnDemand=3
}


/// <summary>
/// Defines possible owner modes. Default = Fixed.
/// </summary>
public enum OwnershipOption {
    /// <summary>
    /// Photon view can be owned once, by either the Creator or the Master Client. Can strictly only be transferred using PhotonView.TransferOwnership.
    /// </summary>
    Fixed,
    /// <summary>
    /// Photon view can be controlled or taken over, by competing players.
    /// </summary>
    Takeover,
    /// <summary>
    /// Photon view can be requested to come under your control. The current owner will be asked to hand over control.
    /// </summary>
    Request
}
