/// <summary>
/// Game states from Ready to None, with explicit values zero through seven.
/// </summary>
public enum State {
	Ready = 0,
	Start = 1,
	Over = 2,
	Clear = 3,
	Failed = 4,
	Idle = 5,
	Wait = 6,
	None = 7
}
