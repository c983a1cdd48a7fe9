// The offline stage scenes (Define_Stage.sceneName): GameManager with its panels, the spawn points,
// the escort path and the HUD roots. All four share one layout; each has the spawn points its mission uses.
using System.Text;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers the four offline stage scenes under their scene names. Each is the shared Stage
	/// layout followed by that mission's spawn points.
	/// </summary>
	static partial void RegisterStages()
	{
		// Stage_Attack has only the shared enemy and field-item points.
		Engine.Scenes["Stage_Attack"] = Stage(Enemies);
		// Two defense-object points mirror each other at x = ±5, z = 5. Each point's trans refers
		// to the point itself, as in Enemies.
		Engine.Scenes["Stage_Defense"] = Stage(Enemies + @"
SpawnPointDefenseObject_1: SpawnPointDefenseObject
  SpawnPointDefenseObject.trans = SpawnPointDefenseObject_1
  Transform.localPosition = 5 0 5
SpawnPointDefenseObject_2: SpawnPointDefenseObject
  SpawnPointDefenseObject.trans = SpawnPointDefenseObject_2
  Transform.localPosition = -5 0 5
");
		// The escort path's nodes are listed in order. Path_1 sits at 0 0 3, the same place as
		// SpawnPointNonPlayer, so the path starts where the escorted character spawns.
		Engine.Scenes["Stage_Rescue"] = Stage(Enemies + @"
SpawnPointNonPlayer: SpawnPointNonPlayer
  Transform.localPosition = 0 0 3
EscortPath: TestDrawGizmo
  TestDrawGizmo.path = Path_1, Path_2, Path_3, Path_4
  Path_1:
    Transform.localPosition = 0 0 3
  Path_2:
    Transform.localPosition = 10 0 10
  Path_3:
    Transform.localPosition = -10 0 10
  Path_4:
    Transform.localPosition = 0 0 12
");
		// Generation 1: monsters come from EventGenerators (the first at once, the others when the
		// player walks in), ten spawn spots each; the big boss spawns once the kill count is reached.
		var boss = new StringBuilder(@"
SpawnPointBigBoss: SpawnPointBigBoss
  Transform.localPosition = 0 0 25
");
		// Builds four generators. Generator 1 uses the Timer mode and generators 2 to 4 use Enter.
		// All four sit at 0 0 20.
		for (int g = 1; g <= 4; g++)
		{
			// Each generator line starts at column 0, so it becomes a root object. Its settings
			// are indented two spaces and end in "\n" so the next entry starts on a fresh line.
			boss.Append("EventGenerator_" + g + ": EventGenerator\n  EventGenerator.actionType = EnemySpawn\n  EventGenerator.actionMode = " + (g == 1 ? "Timer" : "Enter") + "\n  Transform.localPosition = 0 0 20\n");
			// The spots are indented under their generator and named by generator and index, for
			// example g = 2, i = 7 gives Spot_2_7. That makes 4 × 10 = 40 spots. They set no
			// position.
			for (int i = 1; i <= 10; i++) boss.Append("  Spot_" + g + "_" + i + ":\n");
		}
		// Stage_Boss does not append Enemies, so it has no SpawnPointEnemy or SpawnPointFieldItem
		// objects.
		Engine.Scenes["Stage_Boss"] = Stage(boss.ToString());
	}

	/// <summary>
	/// These are the points shared by the attack, defense and rescue stages. Three enemy points sit
	/// on the line z = 20 at x = 0, 10 and -10. Two field-item points sit at x = ±3 beside the
	/// origin.
	/// </summary>
	const string Enemies = @"
SpawnPointEnemy_1: SpawnPointEnemy
  SpawnPointEnemy.trans = SpawnPointEnemy_1
  Transform.localPosition = 0 0 20
SpawnPointEnemy_2: SpawnPointEnemy
  SpawnPointEnemy.trans = SpawnPointEnemy_2
  Transform.localPosition = 10 0 20
SpawnPointEnemy_3: SpawnPointEnemy
  SpawnPointEnemy.trans = SpawnPointEnemy_3
  Transform.localPosition = -10 0 20
SpawnPointFieldItem_1: SpawnPointFieldItem
  SpawnPointFieldItem.trans = SpawnPointFieldItem_1
  Transform.localPosition = 3 0 0
SpawnPointFieldItem_2: SpawnPointFieldItem
  SpawnPointFieldItem.trans = SpawnPointFieldItem_2
  Transform.localPosition = -3 0 0
";

	/// <summary>
	/// Returns the common stage layout with points appended after SpawnPointPlayer. Lines in points
	/// that start at column 0 become further root objects. Tutorial also builds its scene through
	/// this method.
	/// </summary>
	static string Stage(string points)
	{
		// GameManager and OptionManager find their panels and controls by object name or path.
		// Renaming an object below means changing its field line here too. Objects marked [off]
		// are the ones that start inactive.
		return @"
_GameManager: GameManager OptionManager AudioSource
  GameManager.panelUserControl.panel = Panel_UserControl
  GameManager.panelUserControl.btnFire = Button_Fire
  GameManager.panelUserControl.btnReload = Button_Reload
  GameManager.panelUserControl.btnJump = Button_Jump
  GameManager.panelUserControl.btnSniperZoom = Button_SniperZoom
  GameManager.panelUserControl.btnBurstMode = Button_BurstMode
  GameManager.panelUserControl.swapConsume = [2]
  GameManager.panelUserInfo.panel = Panel_UserInfo
  GameManager.panelMissionType.panel = Panel_MissionType
  GameManager.panelPause.panel = Panel_Pause
  GameManager.panelOption.panel = Panel_Option
  GameManager.panelResult.panel = Panel_Result
  GameManager.panelUserCrossHair.panel = Panel_CrossHair
  GameManager.panelUserCrossHair.scope = Panel_CrossHair/Panel_Scope
  GameManager.panelWarning.prefab = [3]
  GameManager.panelEffect.headshot_spr = Effect_HeadShot
  GameManager.panelEffect.kill_spr = Effect_Kill
  OptionManager.sliderSensitivity = Option_InGame/Slider_Sensitivity
  OptionManager.buttonAutoFire = Option_InGame/Button_AutoFire
  OptionManager.toggleLeftControl = Option_InGame/Toggle_LeftControl
  OptionManager.toggleInvertCam = Option_InGame/Toggle_InvertCam
  OptionManager.sliderSFX = Option_InGame/Slider_SFX
  OptionManager.sliderBGM = Option_InGame/Slider_BGM
  OptionManager.labelLanguage = Option_InGame/Label_Language
  OptionManager.toggleShowBlood = Option_InGame/Toggle_ShowBlood
  OptionManager.toggleShowDamage = Option_InGame/Toggle_ShowDamage
  OptionManager.buttonAutoGrenade = Option_InGame/Button_AutoGrenade
  OptionManager.buttonAutoHeal = Option_InGame/Button_AutoHeal
Panel_MissionType [off]:
Panel_UserInfo [off]:
Panel_UserControl [off]:
  Button_Fire: UIButtonFPSFire
  Button_Reload: UIButtonFPSReload
  Button_Jump: UIButtonFPSJump
  Button_SniperZoom: UIButtonFPSSniper
  Button_BurstMode: UIButtonFPSUltimateKey
Panel_CrossHair:
  Panel_Scope [off]:
Panel_Pause [off]:
Panel_Option [off]:
  Anchor - Center:
    Option_InGame:
      Slider_Sensitivity: UISlider
      Button_AutoFire: UIButtonLeftControl
        UIButtonLeftControl.label = Option_InGame/Button_AutoFire/Label
        Label: UILabel
      Toggle_LeftControl: UIToggle
      Toggle_InvertCam: UIToggle
      Slider_SFX: UISlider
      Slider_BGM: UISlider
      Label_Language: UILabel
      Toggle_ShowBlood: UIToggle
      Toggle_ShowDamage: UIToggle
      Button_AutoGrenade: AutoUseGrenadeButton
      Button_AutoHeal: AutoUserHealButton
Effect_HeadShot [off]: UISprite
Effect_Kill [off]: UISprite
Panel_Result [off]:
HUDRootHealthBar: HUDRootHealthBar
HUDRootPlayerName: HUDRootPlayerName
RootWarningUI: RootWarningUI
SpawnPointPlayer: SpawnPointPlayer
" + points;
	}
}
