/*
 * Supplies achievement identifiers for each unlockable weapon, picked at read time by the running
 * platform. Android gets underscore-style identifiers and iPhone players get dotted reverse-domain
 * ones. Every other platform, including the editor, gets an empty string. Each property is a
 * static getter that recomputes its value on every read, so nothing is cached and no setup call is
 * needed first.
 */
using UnityEngine;

public class Achievements 
{
	public static string BONE_UNLOCKED
	{
		get
		{
			// Starts empty so platforms matched by neither check return string.Empty; callers must
			// cope with that value, for example when running in the editor.
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				achievement = "achievement_weapon_unlocked_bone";	
			}
			
			// These are independent ifs rather than else-if, but the platform equals only one
			// value, so at most one assignment runs.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.bone";
			}
			
			
			
			return achievement;
		}
	}
	
	public static string BOOMERANG_UNLOCKED
	{
		get
		{
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				achievement = "achievement_weapon_unlocked_boomerang";	
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.boomerang";
			}
			
			
			
			return achievement;
		}
	}
	
	public static string BOOMBERRY_UNLOCKED
	{
		get
		{
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				achievement = "achievement_weapon_unlocked_boomberry";	
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.boomberry";
			}
			
			
			
			return achievement;
		}
	}
	
	public static string PLASMAGUN_UNLOCKED
	{
		get
		{
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				// The Android identifier spells plasma_gun with an underscore while the iPhone one
				// uses plasmagun, so the two sets cannot be built from one shared stem.
				achievement = "achievement_weapon_unlocked_plasma_gun";	
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.plasmagun";
			}
			
			
			
			return achievement;
		}
	}
	
	
	public static string RAILGUN_UNLOCKED
	{
		get
		{
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				achievement = "achievement_weapon_unlocked_railgun";	
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.railgun";
			}
			
			
			
			return achievement;
		}
	}
	
	
	public static string WHEEL_UNLOCKED
	{
		get
		{
			string achievement = string.Empty;
			
			if (Application.platform == RuntimePlatform.Android)
			{
				achievement = "achievement_weapon_unlocked_wheel";	
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				achievement = "com.calnenia.cavemanclash.achievement.wheel";
			}
			
			
			
			return achievement;
		}
	}
}
