// The remaining scenes: the login screen, the Google Play test screen, and the scenes the code loads
// whose contents no script names (BlockScene for a blocked user, CPI_Scene_landscape from the menu).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterOther()
	{
		Engine.Scenes["Login"] = @"
_LoginManager: LoginManager
";
		Engine.Scenes["TestGooglePlay"] = @"
_TestGooglePlay: TestGooglePlay
";
		Engine.Scenes["BlockScene"] = @"
";
		Engine.Scenes["CPI_Scene_landscape"] = @"
";
	}
}
