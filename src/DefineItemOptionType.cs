/// <summary>
/// Option types of the equipment that OnHealth adds up. An item's options are keyed by
/// Ref_ItemOption's optionType, the codes of ItemOptionType.
/// </summary>
public enum DefineItemOptionType
{
	/// <summary>
	/// Defence: raises the max shield by its value.
	/// </summary>
	EXTEND_DEFENSE = (int)ItemOptionType.AddDefence,
	/// <summary>
	/// Health: raises the max health by its value.
	/// </summary>
	EXTEND_STUN_EXTEND_PROBABILITY = (int)ItemOptionType.AddHealth
}
