/*
 * Melee subclass with no members of its own; all behaviour comes from Melee.
 */
using UnityEngine;

public class BloodyMaul : Melee {
	#region MonoBehaviour Methods
	#endregion
		
	#region Weapon Methods
	#endregion
}
