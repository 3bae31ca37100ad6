using UnityEngine;

///<summary>
///CustomDataTypes - Holds the constants and enum in CustomDataTypes Class to make use easier by creating
///a common namespace for all data types
///</summary>

public class CustomDataTypes : MonoBehaviour 
{
	/// <summary>
	/// Signature for parameterless events; returns nothing and takes no arguments.
	/// </summary>
	public delegate void BasicEvent ();

	// The string that has to be put at the begin of our string save file
	// It is used to check if the file we wants to use is written by our game
	public static string SAVE_TAG = "CavemanProject_SavingString_v0";

	/// <summary>
	/// The w_, p_ and sw_ prefixes keep weapon, powerup and super weapon IDs apart; changing a
	/// value breaks lookups of data already stored under the old one.
	/// </summary>
	public const string ROCK_WEAPON_ID = "w_0";
	public const string BOOMERANG_WEAPON_ID = "w_1";
	public const string BONE_WEAPON_ID = "w_2";
	public const string BOOMBERRY_WEAPON_ID = "w_3";
	public const string WHEEL_WEAPON_ID = "w_4";
	public const string RAYGUN_WEAPON_ID = "w_5";
	public const string PLASMA_WEAPON_ID = "w_6";


	public const string BOMB_POWERUP_ID = "p_0";
	public const string HEALTH_POWERUP_ID = "p_1";
	public const string MINES_POWERUP_ID = "p_2";
	public const string STEROIDS_POWERUP_ID = "p_3";
	public const string COINS_POWERUP_ID = "p_4";


	public const string SUPER_WEAPON_ID = "sw_0";

	/// <summary>
	/// Save keys; renaming one makes the game lose whatever was stored under the old name.
	/// </summary>
	public const string FIRST_TIME = "first_time";
	public const string TUTORIAL_DONE = "tutorial_done";
	public const string PWRUP_TUTORIAL_DONE = "pwr_tutorial_done";
	public const string CRIT_TUTORIAL_DONE = "crit_tutorial_done";
	public const string ARMAGGEDDON_TUTORIAL_DONE = "amgdn_tutorial_done";

	public const string STORYBOARD_SEED = "storyboard_seen";
	public const string DATE_DAY = "date_day";
	public const string APP_RATED = "app_rated";
	public const string UNLOCKED_LEVEL_10 = "unlocked_level_10";
	public const string UNLOCKED_LEVEL_20 = "unlocked_level_20";

	public const string NR_OF_LEVELS = "nr_of_levels";
	public const string NR_OF_SHOP_ENTRY = "nr_of_shop_entry";
	public const string NR_OF_LEVEL_ENTRY = "nr_of_levels_entry";

	/// <summary>
	/// Fractions between 0 and 1; phase 1 ends before phase 2, so the first value must stay below
	/// the second.
	/// </summary>
	public const float TUTORIAL_PHASE_1_THRESHOLD = 0.7f;
	public const float TUTORIAL_PHASE_2_THRESHOLD = 0.9f;
	
	public const string FIRST_TIME_DINOS = "first_time_dinos";

	public const string SAVE_ENERGY = "save_energy";

	public enum StatusEffect{
		Stun, Freeze, Burn, Annoy, Fear, InstaDeath	
	}
}
