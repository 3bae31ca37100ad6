/*
 * Serializable save-state record for the player: currency, score and progress, audio and ad
 * switches, and arrays of character, powerup, weapon, level, shop and monster data. Instance
 * fields belong to each object, while the static counts below are shared by every instance rather
 * than stored per object. The object arrays are preallocated at 1000 slots each, and their
 * elements are not created here.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PersistentObject 
{
	//economia - bani y nivel atins de user
	public int Coins;
	public int Score;
	public int CurrentLevel;
	
    private DateTime _nextSuperweaponUse;
    
	// comune
	public int MaxUpgradeLevel = 5; 
	
	public bool SoundStatus = true;
	public bool MusicStatus = true;
	public bool AdsEnabled = true;
	public int Factor = 1;
	public int Health = 3;
	public int Energy = 20;
	
	public SerializableCharacterData Character = new SerializableCharacterData( );
	public SerializablePowerupsData Powerups = new SerializablePowerupsData( );
	public SerializableWeaponData[] Weapons = new SerializableWeaponData[ 1000 ];
	
	public int LastLevel = 24;
	public static int _levelCount = 50;
    public SerializableLevelData[] Levels = new SerializableLevelData[ 1000 ];
	public int[] NumberOfTries = new int[ 1000 ];
	
	public static int _weaponCount = 7;
	public static int _shopItemCount = 5;
	public static int _monsterCount = 7;
	public static int _maxUpgradeLevel = 7;
    public static int _levelPackSize = 25;
	public static int lastLevel = 49;


	public SerializableShopItem[] ShopItems = new SerializableShopItem[ 1000 ];
	public SerializableMonsterInfo[] Monsters = new SerializableMonsterInfo[ 1000 ];
	
	
	#region Getter/Setter
    public DateTime NextSuperweaponUse
    {
        get { return _nextSuperweaponUse; }
        set
        {
            DateTime tempDate = value;
            // The next use is one day after the given time; if that lands in hours 0 through 9 it
            // moves 8 hours later, so 03:00 becomes 11:00 the next day, 09:30 becomes 17:30, and
            // 10:00 stays 10:00.
            tempDate = tempDate.AddDays( 1.0f );
            if (tempDate.Hour >= 0 && tempDate.Hour <= 9)
            {
                _nextSuperweaponUse = tempDate.AddHours(8);
            }
            else
            {
                _nextSuperweaponUse = tempDate;
            }
        }
    }
	#endregion
	
	public bool CanUseSuperweapon = true;
}
