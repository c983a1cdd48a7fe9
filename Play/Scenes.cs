// The scene table: per scene, its root objects, the game's components on them and the inspector values
// a job needs (format: see Engine.Build). Scenes and prefabs themselves are not part of the project.
using System.Linq;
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
  SimpleLoader.versionUpdatePanel = _Loader/versionUpdatePanel
  SimpleLoader.serverCheckPanel = _Loader/serverCheckPanel
  SimpleLoader.blockUserPanel = _Loader/blockUserPanel
  SimpleLoader.crackUserPanel = _Loader/crackUserPanel
  versionUpdatePanel [off]: UIPanel
  serverCheckPanel [off]: UIPanel
  blockUserPanel [off]: UIPanel
  crackUserPanel [off]: UIPanel
";
		Engine.Scenes["Tutorial"] = Tutorial();
		RegisterMenu();
		RegisterStages();
		RegisterMulti();
		RegisterOther();
	}

	/// <summary>
	/// The tutorial stage: a stage layout with TutorialManager (its helpers beneath it, so they stay with it
	/// into GameMain), the triggers the player walks into, the monster spawns and the walls.
	/// </summary>
	static string Tutorial()
	{
		var s = new System.Text.StringBuilder(@"
_Tutorial: TutorialManager
  TutorialManager.helperMessage = _Tutorial/HelperMessage
  TutorialManager.helperObject = _Tutorial/HelperObject
  TutorialManager.spawnZone = SpawnZone
  TutorialManager.dropItemPos = DropItemPos
  TutorialManager.colliderWall = Wall_1, Wall_2
  HelperMessage: HelperMessage
  HelperObject: HelperObject
    HelperObject.obj = " + string.Join(", ", Enumerable.Range(0, 27).Select(i => "_Tutorial/HelperObject/Tap_" + i)) + @"
");
		// A helper object without a timer points at what to tap; tapping it tells the tutorial.
		for (int i = 0; i < 27; i++)
			s.Append("    Tap_" + i + " [off]: UIButton\n      UIButton.onClick = TutorialManager.Done()\n");
		s.Append(@"Blood:
Wall_1:
Wall_2:
DropItemPos:
  Transform.localPosition = 0 0 6
Spawn_Melee: TutorialSpawn
  TutorialSpawn.point = Spawn_Melee/Point_1
  Point_1:
    Transform.localPosition = 0 0 4
Trigger_4: TutorialSender
  TutorialSender.showIdx = 4
Spawn_Gun: TutorialSpawn
  TutorialSpawn.point = Spawn_Gun/Point_1, Spawn_Gun/Point_2
  Point_1:
    Transform.localPosition = 2 0 8
  Point_2:
    Transform.localPosition = -2 0 8
Trigger_7: TutorialSender
  TutorialSender.showIdx = 7
Trigger_11: TutorialSender
  TutorialSender.showIdx = 11
SpawnZone: TutorialSpawn
  TutorialSpawn.point = ");
		s.Append(string.Join(", ", Enumerable.Range(1, 8).Select(i => "SpawnZone/Point_" + i)) + "\n");
		for (int i = 1; i <= 8; i++)
			s.Append("  Point_" + i + ":\n    Transform.localPosition = " + (i - 4) + " 0 12\n");
		return Stage(s.ToString());
	}

	// Each area's scenes stand in a file of their own (Scenes.*.cs).
	static partial void RegisterMenu();
	static partial void RegisterStages();
	static partial void RegisterMulti();
	static partial void RegisterOther();
}
