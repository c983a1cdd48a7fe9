/// <summary>
/// Settings categories: Control, Sound and Game, with All at three.
/// </summary>
public enum OptionSetting {
	Control = 0,
	Sound = 1,
	Game = 2,
	All = 3
}
