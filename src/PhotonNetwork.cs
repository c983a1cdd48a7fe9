using UnityEngine;
using ExitGames.Client.Photon;

public enum CustomAuthenticationType : byte
{
	Custom = 0,
	Steam=1,
	Facebook=2,
	/// <summary>
	/// None is 255, the byte maximum, well away from the provider values.
	/// </summary>
	None=255
}

/// <summary>
/// Control how often, synchronization is done if the PhotonView.ObservedComponent uses a transform.
/// </summary>
public enum OnSerializeTransform
{
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	/// <summary>
	/// Not flags: PositionAndRotation is its own value 3, and All is 4 rather than a bitwise
	/// combination.
	/// </summary>
	PositionAndRotation = 3,
	All = 4
}

/// <summary>
/// Control how often, synchronization is done if the PhotonView.ObservedComponent uses a Rigidbody.
/// </summary>
public enum OnSerializeRigidBody
{
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2,
}

///<summary>
///Defines how much info is shown in the Debug Console that's available in every scene.
///</summary>
public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}

/// <summary>
/// Controls how PhotonViews synchronize.
/// </summary>
public enum ViewSynchronization {
    Off,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange
}
