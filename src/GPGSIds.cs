/// <summary>
/// Static class of string constants that name game-service achievements and leaderboards, so
/// callers pass these fields instead of raw identifier strings. Because the fields are const, each
/// value is copied into any compiled code that reads it, so changing a value means rebuilding those
/// callers.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// The entries are not in numeric order. The stage achievements run from 1 to 20, and the names
	/// for stages 1 and 2 lack the _clear suffix that the others use.
	/// </summary>
	public const string achievement_3_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_01";
	public const string achievement_circle_fire_1 = "ACHIEVEMENT_ID_PLACEHOLDER_02";
	/// <summary>
	/// One of two leaderboard constants; the other is leaderboard_player_kill, further down.
	/// </summary>
	public const string leaderboard_zombie_kill = "LEADERBOARD_ID_PLACEHOLDER_01";
	public const string achievement_castle = "ACHIEVEMENT_ID_PLACEHOLDER_03";
	public const string achievement_11_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_04";
	public const string achievement_15_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_05";
	/// <summary>
	/// Trophy, star and medal achievements each come in bronze, silver and gold, and are scattered
	/// among the stage entries.
	/// </summary>
	public const string achievement_silver_trophy = "ACHIEVEMENT_ID_PLACEHOLDER_06";
	public const string achievement_silver_star = "ACHIEVEMENT_ID_PLACEHOLDER_07";
	public const string achievement_gold_medal = "ACHIEVEMENT_ID_PLACEHOLDER_08";
	public const string achievement_12_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_09";
	public const string achievement_20_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_10";
	public const string achievement_19_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_11";
	public const string achievement_4_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_12";
	public const string achievement_8_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_13";
	public const string achievement_16_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_14";
	public const string achievement_13_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_15";
	/// <summary>
	/// Pairs with achievement_circle_fire_1 above, although the two names use different numbering
	/// styles.
	/// </summary>
	public const string achievement_circle02 = "ACHIEVEMENT_ID_PLACEHOLDER_16";
	public const string achievement_5_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_17";
	public const string achievement_9_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_18";
	public const string achievement_7_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_19";
	public const string achievement_bronze_trophy = "ACHIEVEMENT_ID_PLACEHOLDER_20";
	public const string achievement_17_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_21";
	public const string achievement_2_stage = "ACHIEVEMENT_ID_PLACEHOLDER_22";
	public const string achievement_6_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_23";
	public const string leaderboard_player_kill = "LEADERBOARD_ID_PLACEHOLDER_02";
	public const string achievement_10_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_24";
	public const string achievement_14_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_25";
	public const string achievement_bronze_medal = "ACHIEVEMENT_ID_PLACEHOLDER_26";
	public const string achievement_silver_medal = "ACHIEVEMENT_ID_PLACEHOLDER_27";
	public const string achievement_bronze_star = "ACHIEVEMENT_ID_PLACEHOLDER_28";
	public const string achievement_gold_star = "ACHIEVEMENT_ID_PLACEHOLDER_29";
	public const string achievement_gold_trophy = "ACHIEVEMENT_ID_PLACEHOLDER_30";
	public const string achievement_1_stage = "ACHIEVEMENT_ID_PLACEHOLDER_31";
	public const string achievement_18_stage_clear = "ACHIEVEMENT_ID_PLACEHOLDER_32";
}
