/// <summary>
/// Four animation states, from Idle to None, with explicit values zero through three.
/// </summary>
public enum AnimState {
	Idle = 0,
	Run = 1,
	JumpDown = 2,
	None = 3
}
