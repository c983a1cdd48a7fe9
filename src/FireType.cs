/// <summary>
/// Firing modes: None, Normal and Sniper, with values zero to two.
/// </summary>
public enum FireType {
	None = 0,
	Normal = 1,
	Sniper = 2
}
