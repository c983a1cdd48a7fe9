/// <summary>
/// Client connection phases, from Disconnected to InitializingApplication, backed by int values
/// zero to four.
/// </summary>
public enum ConnectionState : int
{
	Disconnected, 
	Connecting,
	Connected, 
	Disconnecting, 
	InitializingApplication
}
