/// <summary>
/// Ultimate modes: None at zero and BurstMode at one.
/// </summary>
public enum UltimateType {
	None = 0,
	BurstMode = 1
}
