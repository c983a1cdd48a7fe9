/*
 * Byte-backed enums for join modes, matchmaking, property targets and event receivers, plus an int
 * gizmo shape enum; PropertyTypeFlag is a flags enum, so GameAndActor equals Game combined with
 * Actor.
 */
namespace ExitGames.Client.GUI
{
	public enum GizmoType
	{
		WireSphere = 0,
		Sphere = 1,
		WireCube = 2,
		Cube = 3
	}
}

namespace ExitGames.Client.Photon
{
	public enum JoinMode : byte
	{
		Default = 0,
		CreateIfNotExists = 1,
		JoinOrRejoin = 2,
		RejoinOnly = 3
	}

	public enum MatchmakingMode : byte
	{
		FillRoom = 0,
		SerialMatching = 1,
		RandomMatching = 2
	}

	[System.Flags]
	public enum PropertyTypeFlag : byte
	{
		None = 0,
		Game = 1,
		Actor = 2,
		GameAndActor = 3
	}

	public enum ReceiverGroup : byte
	{
		Others = 0,
		All = 1,
		MasterClient = 2
	}
}
