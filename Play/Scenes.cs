// The scene table: per scene, its root objects, the game's components on them and the inspector values
// a job needs (format: see Engine.Build). Scenes and prefabs themselves are not part of the project.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The entry scene: its root carries SimpleInitialize.</summary>
	public const string Entry = "Init";

	public static void Register()
	{
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

		Engine.Scenes["Init"] = @"
_Manager: DBTableManager DataManager BGMManager AntiCheatManager GooglePlayManager AndroidKeyManager
  DataManager.productVersion = 100
  DataManager.appVersion = 1.0.0
  DataManager.maxRank = 11
  BGMManager.BGM_InGame = [8]
  BGMManager.BGM_Multi = [1]
_Initialize: SimpleInitialize
  SimpleInitialize.manager = _Manager
";
		Engine.Scenes["LoadScene"] = @"
_Loader: SimpleLoader
  SimpleLoader.dailyCDN = prefab DAILY_CDN
";
		Engine.Scenes["Tutorial"] = @"
";
		RegisterMenu();
		RegisterStages();
		RegisterMulti();
		RegisterOther();
	}

	// Each area's scenes stand in a file of their own (Scenes.*.cs).
	static partial void RegisterMenu();
	static partial void RegisterStages();
	static partial void RegisterMulti();
	static partial void RegisterOther();
}
