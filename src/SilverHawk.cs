/*
 * Gun subclass with no members of its own; all behaviour comes from Gun.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class SilverHawk : Gun {
	#region MonoBehaviour Methods
	#endregion
		
	#region Weapon Methods
	#endregion
}
