using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's GUI: it pauses and freezes time, keeps the weapons that the level presents, and
/// ends the level, putting the payout and what was unlocked into the save.
/// </summary>
public class MainGameGUIManager : MonoBehaviour
{
	public bool IsPaused;
	public Animator BlackStuff;

	[HideInInspector]
	public List<Weapon> WeaponList = new List<Weapon>();

	void OnEnable()
	{
		EventHub.OnJoeInit += JoeInit;
		EventHub.OnGameOver += GameOver;
		EventHub.OnUnlockElements += UnlockElements;
	}

	void OnDisable()
	{
		EventHub.OnJoeInit -= JoeInit;
		EventHub.OnGameOver -= GameOver;
		EventHub.OnUnlockElements -= UnlockElements;
	}

	void JoeInit(int maxHealth, List<Weapon> weapons, int weaponIdx)
	{
		WeaponList = weapons;
	}

	public void FreezeTime(bool freeze)
	{
		IsPaused = freeze;
		Time.timeScale = freeze ? 0f : 1f;
	}

	/// <summary>
	/// The coins always go into the save and to the leaderboard's score; a win also keeps the best
	/// stars, opens the next level and stores the save. The last level of the first world leads to
	/// the ending.
	/// </summary>
	void GameOver(bool isWin, int stars, int coins)
	{
		PersistentObject save = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject;
		int level = save.CurrentLevel;
		save.Coins += coins;
		CustomUnitySingletonPersistent<MyGameCenter>.Instance.SubmitScore(coins);
		if (isWin)
		{
			if (stars > save.Levels[level].StarsCount)
			{
				save.Levels[level].StarsCount = stars;
			}
			int next = level + 1;
			if (next < PersistentObject._levelCount && save.Levels[next].Locked)
			{
				save.Levels[next].Locked = false;
				// ShopManager asks for a rating once these levels have opened.
				if (next == 9)
				{
					PlayerPrefs.SetInt(CustomDataTypes.UNLOCKED_LEVEL_10, 1);
				}
				if (next == 19)
				{
					PlayerPrefs.SetInt(CustomDataTypes.UNLOCKED_LEVEL_20, 1);
				}
			}
			CustomUnitySingletonPersistent<DataStorage>.Instance.saveProgress(true);
		}

		if (isWin && level == PersistentObject._levelPackSize - 1)
		{
			StoryBoardScript.AfterLastLevel = true;
			TransitionManager.LoadLevel("StoryBoardScene");
		}
		else
		{
			TransitionManager.LoadLevel("LevelsScene_v2");
		}
	}

	/// <summary>
	/// Each key is set in PlayerPrefs; a weapon key "w_N" also unlocks weapon N in the save and its
	/// achievement.
	/// </summary>
	void UnlockElements(List<string> unlockables)
	{
		foreach (string key in unlockables)
		{
			PlayerPrefs.SetInt(key, 1);
			if (key.StartsWith("w_"))
			{
				CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Weapons[int.Parse(key.Substring(2))].Locked = false;
				CustomUnitySingletonPersistent<MyGameCenter>.Instance.UnlockAchievement(WeaponAchievement(key));
			}
		}
	}

	static string WeaponAchievement(string weaponKey)
	{
		switch (weaponKey)
		{
			case CustomDataTypes.BOOMERANG_WEAPON_ID: return Achievements.BOOMERANG_UNLOCKED;
			case CustomDataTypes.BONE_WEAPON_ID: return Achievements.BONE_UNLOCKED;
			case CustomDataTypes.BOOMBERRY_WEAPON_ID: return Achievements.BOOMBERRY_UNLOCKED;
			case CustomDataTypes.WHEEL_WEAPON_ID: return Achievements.WHEEL_UNLOCKED;
			case CustomDataTypes.RAYGUN_WEAPON_ID: return Achievements.RAILGUN_UNLOCKED;
			case CustomDataTypes.PLASMA_WEAPON_ID: return Achievements.PLASMAGUN_UNLOCKED;
			default: return string.Empty;
		}
	}
}
