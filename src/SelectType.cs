/*
 * Weapon slots: Melee, Primary and Secondary, with values zero to two.
 */
using UnityEngine;

public enum SelectType {
	Melee = 0,
	Primary = 1,
	Secondary = 2
}
