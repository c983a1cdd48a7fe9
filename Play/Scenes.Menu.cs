// The main menu scene (GameMain): the managers under _MainManager and the panels they open.
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterMenu()
	{
		Engine.Scenes["GameMain"] = @"
_MainManager: MainManager OptionManager UnityAdsManager
  Shop: ShopManager
  Inventory: InventoryManager
  World: WorldManager
  InApp: InAppManager
  Profile: UserProfileManager
Panel_Shop [off]:
Panel_Inventory [off]:
Panel_Option [off]:
Panel_World [off]:
Popup_Notice [off]:
Panel_Starterpack [off]:
";
	}
}
