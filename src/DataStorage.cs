/*
 * Keeps the player's whole save state in one PersistentObject, writes it to PlayerPrefs through
 * MySerializer, and seeds it on the first launch. Awake picks the path: with no "first_time" flag
 * it builds fresh data with InitializeAlienWorld and InitializeDinoWorld, otherwise it loads the
 * save and fills in fields the loaded data may lack. On either path it then re-enables the
 * superweapon once its cooldown time has passed. Other code reads and changes state through
 * persistentObject, and must call saveProgress for those changes to be kept.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stocheaza datele vectorilor pentru Level, 
/// Weapons,Monsters si informatii despre playerul
/// care vor fi serializate
/// </summary>
[Serializable]
public class DataStorage : CustomUnitySingletonPersistent<DataStorage>
{
  
    public bool SaveMeUsed; 
    
    /// <summary>
    /// Created when the component is built, but Awake replaces it on every path, with a fresh
    /// object on the first launch or the loaded one later.
    /// </summary>
    private PersistentObject _persistent = new PersistentObject();
    /// <summary>
    /// Returns the same instance that saveProgress writes, so callers change the saved state in
    /// place rather than working on a copy.
    /// </summary>
    public PersistentObject persistentObject {
	get {
	    return _persistent;
	}
    }

    /// <summary>
    /// A static table of eight prices kept outside PersistentObject, so saveProgress never writes
    /// it and it always comes from code.
    /// </summary>
    public static int[] WeaponsPrices = {0,5000,9000,16000,28000,49000,86000,0 };

    /// <summary>
    /// Replaces the whole state with whatever MySerializer.Load returns for SAVE_TAG. That includes
    /// null when no string is stored under that key, and anything held before is dropped.
    /// </summary>
    public void loadProgress()
    {
	print("LOADING PROGRESS");       
	_persistent = (PersistentObject)MySerializer.Load(CustomDataTypes.SAVE_TAG); 
    }

    /// <summary>
    /// Serializes the state into a Base64 string in PlayerPrefs. hasToSave decides whether
    /// PlayerPrefs is also flushed to disk at once or left for Unity's own later write.
    /// </summary>
    public void saveProgress(bool hasToSave= true)
    {

	// With a null state nothing is written, not even a flush.
	if(_persistent != null)
	{
	    print("SAVING PROGRESS");
	    MySerializer.Save(CustomDataTypes.SAVE_TAG,_persistent);
	    if(hasToSave ) 
	      PlayerPrefs.Save();
	
	}
    }

    void Awake()
    {      
       
	// Run for the first time, initialize things
	if(PlayerPrefs.GetInt("first_time",0) == 0 )
	{
         
	    print("Init datastorage din Awake");
	    // Seeding starts from a new default object, so nothing from the object made at
	    // construction carries over.
	    _persistent = new PersistentObject();
	    // Stores the day of the year (1 to 366) of the first launch.
	    PlayerPrefs.SetInt("date_day",DateTime.Now.DayOfYear);
	    
	    // Fills Monsters, Levels, Weapons, ShopItems and NumberOfTries by index, so
	    // PersistentObject must already hold those arrays at large enough sizes.
	    InitializeAlienWorld();
	    
	    // The flag is set only after seeding, so every later launch takes the load branch.
	    PlayerPrefs.SetInt("first_time", 1);
	    PlayerPrefs.SetInt("tutorial_done", 0);
	    PlayerPrefs.SetInt("pwr_tutorial_done", 0);
	    // Also sets "first_time_dinos", so the dino check in the load branch is skipped for saves
	    // made on this path.
	    InitializeDinoWorld();
	    // One save with a flush writes both the seeded object and the PlayerPrefs flags set above.
	    saveProgress(true);
	}
	else
	{
	    loadProgress();
	    // A loaded save with no NumberOfTries gets a one-time patch: 25000 extra coins, a zeroed
	    // try counter per level, and full energy. Once saved, the array is no longer null, so the
	    // patch never runs twice.
	    if(persistentObject.NumberOfTries == null)
	    {
	        persistentObject.Coins += 25000;
		print("BUT I need to initialize some stuff");
		// Sized from Levels so that try counters and levels share indices.
		persistentObject.NumberOfTries = new int[persistentObject.Levels.Length];
		for(int i=0;i<persistentObject.Levels.Length;i++)
		{
		    persistentObject.NumberOfTries[i] = 0;
		 
		}
		persistentObject.Energy = EnergyManager.MaximumEnergy;
		
		saveProgress(true);
	    }
	    
	    // Applies the dino setup and saves at once to any loaded save whose "first_time_dinos"
	    // flag was never set.
	    if(PlayerPrefs.GetInt("first_time_dinos",0)==0)
	    {
	          InitializeDinoWorld();
		  saveProgress(true);
	    }
	   
	}
	
	if(persistentObject.CanUseSuperweapon == false)
	{
	    // Cooldown end minus now, for example 10:00 minus 10:05 gives -300 seconds. A negative
	    // value means the cooldown is over, so the flag is turned back on and saved.
	    TimeSpan difference = persistentObject.NextSuperweaponUse.Subtract(DateTime.Now);
	    double diff = difference.TotalSeconds;
	    if(diff < 0)
	    {
	      persistentObject.CanUseSuperweapon = true;
	      saveProgress(true);
	    }
	}
	
	
    }

    /// <summary>
    /// Initializeaza datele despre monstrii, levele, armele si iteme prima data cand
    /// pornesc aplicatia
    /// </summary>
    void InitializeAlienWorld()
    {
       
		
	this.IntroduDateDespreMonstrii();
	// Besides the levels, this also zeroes NumberOfTries, so that array must be at least as long
	// as Levels.
	this.IntroduDateInVectorDeLevele();
	this.IntroduDateInVectorWeapons();
	this.IntroduDateInVectorShopItems();
 
	
    }

    #region some_code
    /// <summary>
    /// Doar pentru a fi scheletul mai usor de citit
    /// </summary>
    void IntroduDateDespreMonstrii()
    {

	#region monsterrrr0
	// Each monster's ID equals its slot. Health, Speed and Attack are stored as text labels, not
	// numbers.
	persistentObject.Monsters[0] = new SerializableMonsterInfo();
	persistentObject.Monsters[0].ID = 0;
	persistentObject.Monsters[0].Health = "Large";
	persistentObject.Monsters[0].Speed = "Slow";
	persistentObject.Monsters[0].Attack = "High";
	persistentObject.Monsters[0].Description = "Best mechanical engineer in the galaxy if he can ever find a coaxial wrench";

	#endregion
	
	
	#region monsterrrrr 1 

	persistentObject.Monsters[1] = new SerializableMonsterInfo();
	persistentObject.Monsters[1].ID = 1;
	persistentObject.Monsters[1].Health = "Medium";
	persistentObject.Monsters[1].Speed = "Slow";
	persistentObject.Monsters[1].Attack = "Medium";
	persistentObject.Monsters[1].Description= "This guy will eat anything! Why do you think we put a bowl on his face?";

	#endregion
	
	
	#region monsterrrr 2
	persistentObject.Monsters[2] = new SerializableMonsterInfo();
	persistentObject.Monsters[2].ID = 2;
	persistentObject.Monsters[2].Health = "Medium";
	persistentObject.Monsters[2].Speed = "Fast";
	persistentObject.Monsters[2].Attack = "Medium";
	persistentObject.Monsters[2].Description = "There is no task he gives that his team would not follow";
	#endregion
	
	#region monsterrr 3
	persistentObject.Monsters[3] = new SerializableMonsterInfo();
	persistentObject.Monsters[3].ID = 3;
	persistentObject.Monsters[3].Health = "Medium";
	persistentObject.Monsters[3].Speed = "Fast";
	persistentObject.Monsters[3].Attack = "Medium";
	persistentObject.Monsters[3].Description  = "If you ask him to open a pickle jar he will always use his head";
	#endregion
	
	#region monsterrr 4
	persistentObject.Monsters[4] = new SerializableMonsterInfo();
	persistentObject.Monsters[4].ID = 4;
	persistentObject.Monsters[4].Health = "Low";
	persistentObject.Monsters[4].Speed = "Slow";
	persistentObject.Monsters[4].Attack = "Medium";
	persistentObject.Monsters[4].Description = "The perfect laser tag marksman; not a team player";
	#endregion
	
	#region monsterrr 5
	persistentObject.Monsters[5] = new SerializableMonsterInfo();
	persistentObject.Monsters[5].ID = 5;
	persistentObject.Monsters[5].Health = "Medium";
	persistentObject.Monsters[5].Speed = "Fast";
	persistentObject.Monsters[5].Attack = "Medium";
	persistentObject.Monsters[5].Description = "A deep dark secret lurks in the heart of this green giant behemoth";
	#endregion
	
	#region monsterrrr
	persistentObject.Monsters[6] = new SerializableMonsterInfo();
	persistentObject.Monsters[6].ID = 6;
	persistentObject.Monsters[6].Health = "Medium";
	persistentObject.Monsters[6].Speed = "Fast";
	persistentObject.Monsters[6].Attack = "Medium";
	persistentObject.Monsters[6].Description = "Lurking in the shadow of his green friend. Only attacks when the situation is critical";
	#endregion
	
	
	
	
    }
    
    void IntroduDateInVectorDeLevele()
    {
	 
	#region LevelsSetUp
	// Only the first level starts unlocked, and every level starts with zero stars and zero tries.
	persistentObject.Levels[0] = new SerializableLevelData();
	persistentObject.Levels[0].Locked = false;
	persistentObject.Levels[0].StarsCount = 0;
	persistentObject.NumberOfTries[0] = 0;
	for(int i=1;i<persistentObject.Levels.Length;i++)
	{
	    persistentObject.Levels[i] = new SerializableLevelData();
	    persistentObject.Levels[i].Locked = true;
	    persistentObject.Levels[i].StarsCount = 0;
	    persistentObject.NumberOfTries[i] = 0;	  
	}
	#endregion
	
    }
    
    void IntroduDateInVectorWeapons()
    {
	
	// The powerup and character upgrades both start at level 1, with base prices of 25000 and
	// 50000.
	persistentObject.Powerups.CurrentPowerupLevel = 1;
	persistentObject.Powerups.BasePrice = 25000;
	persistentObject.Character.CurrentCharacterLevel = 1;
	persistentObject.Character.BasePrice = 50000;
	
	
	
        persistentObject.Weapons[0] = new SerializableWeaponData();
	persistentObject.Weapons[0].ID = 0;
	// ROCK is the only weapon that starts unlocked. Weapons 1 to 6 start locked at level 1.
	persistentObject.Weapons[0].Locked = false;
	persistentObject.Weapons[0].CurrentWeaponlevel =1 ;
	persistentObject.Weapons[0].WeaponName = "ROCK";
	// Descriptions are set for levels 1 through _maxUpgradeLevel inclusive, one per upgrade level.
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[0].SetWeaponDescription(i,"Basic weapon_" +i+ " Strength_" +i +" Attack Speed");
	}
	// All seven weapons get the same BasePrice of 5000.
	persistentObject.Weapons[0].BasePrice = 5000;

	
	persistentObject.Weapons[1] = new SerializableWeaponData();
	persistentObject.Weapons[1].ID = 1;
	persistentObject.Weapons[1].Locked = true;
	persistentObject.Weapons[1].CurrentWeaponlevel = 1;
	persistentObject.Weapons[1].WeaponName = "BOOMERANG";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[1].SetWeaponDescription(i,"Strong_Weapon+" + i);
	}
	persistentObject.Weapons[1].BasePrice = 5000;

	

	
	persistentObject.Weapons[2] = new SerializableWeaponData();
	persistentObject.Weapons[2].ID = 2;
	persistentObject.Weapons[2].Locked = true;
	persistentObject.Weapons[2].CurrentWeaponlevel = 1;
	persistentObject.Weapons[2].WeaponName = "BONE";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[2].SetWeaponDescription(i,"Strong_Weapon+" + i);
	}
	persistentObject.Weapons[2].BasePrice = 5000;


	
	persistentObject.Weapons[3] = new SerializableWeaponData();
	persistentObject.Weapons[3].ID = 3;
	persistentObject.Weapons[3].Locked = true;
	persistentObject.Weapons[3].CurrentWeaponlevel = 1;
	persistentObject.Weapons[3].WeaponName = "BOOMBERRY";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[3].SetWeaponDescription(i,"Strong_Weapon+" + i);
	}
	persistentObject.Weapons[3].BasePrice = 5000;

	
		persistentObject.Weapons[4] = new SerializableWeaponData();
	persistentObject.Weapons[4].ID = 4;
	persistentObject.Weapons[4].Locked = true;
	persistentObject.Weapons[4].CurrentWeaponlevel = 1;
	persistentObject.Weapons[4].WeaponName = "Wheel";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[4].SetWeaponDescription(i,"Strong_Weapon+" + i);
	}
	persistentObject.Weapons[4].BasePrice = 5000;

	
		persistentObject.Weapons[5] = new SerializableWeaponData();
	persistentObject.Weapons[5].ID = 5;
	persistentObject.Weapons[5].Locked = true;
	persistentObject.Weapons[5].CurrentWeaponlevel = 1;
	persistentObject.Weapons[5].WeaponName = "RAY GUN";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[5].SetWeaponDescription(i,"Strong_Weapon+" + i);
	}
	persistentObject.Weapons[5].BasePrice = 5000;

	
		persistentObject.Weapons[6] = new SerializableWeaponData();
	persistentObject.Weapons[6].ID = 6;
	persistentObject.Weapons[6].Locked = true;
	persistentObject.Weapons[6].CurrentWeaponlevel = 1;
	persistentObject.Weapons[6].WeaponName = "PLASMA GUN";
	for(int i=1;i<=PersistentObject._maxUpgradeLevel;i++)
	{
	      persistentObject.Weapons[6].SetWeaponDescription(i,"Strong_Weapon+" + i);
	 }
	persistentObject.Weapons[6].BasePrice = 5000;

	
	
    }
    
    void IntroduDateInVectorShopItems()
    {
	// Amount is the number of coins the item grants, and Price is a float amount. The five items
	// take IDs 0 to 4, matching their slots.
	persistentObject.ShopItems[0] = new SerializableShopItem();
	persistentObject.ShopItems[0].ID = 0;
	persistentObject.ShopItems[0].ItemName = "15 K";
	persistentObject.ShopItems[0].Amount = 15000;
	persistentObject.ShopItems[0].Price = 0.99f;

	
	persistentObject.ShopItems[1] = new SerializableShopItem();
	persistentObject.ShopItems[1].ID = 1;
	persistentObject.ShopItems[1].ItemName = "100 K";
	persistentObject.ShopItems[1].Amount = 100000;
	persistentObject.ShopItems[1].Price = 4.99f;

	
	persistentObject.ShopItems[2] = new SerializableShopItem();
	persistentObject.ShopItems[2].ID = 2;
	persistentObject.ShopItems[2].ItemName = "500 K";
	persistentObject.ShopItems[2].Amount = 500000;
	persistentObject.ShopItems[2].Price = 17.99f;

	
	persistentObject.ShopItems[3] = new SerializableShopItem();
	persistentObject.ShopItems[3].ID = 3;
	persistentObject.ShopItems[3].ItemName = "1500 K";
	persistentObject.ShopItems[3].Amount = 1500000;
	persistentObject.ShopItems[3].Price = 44.99f;

	
	persistentObject.ShopItems[4] = new SerializableShopItem();
	persistentObject.ShopItems[4].ID = 4;
	persistentObject.ShopItems[4].ItemName = "Double Coins";
	persistentObject.ShopItems[4].Amount = 1000000;
	persistentObject.ShopItems[4].Price = 4.99f;

	
    }
    #endregion
    /// <summary>
    /// Runs both on a fresh save and on loaded saves without the dino flag. Setting MaxUpgradeLevel
    /// here copies the current code constant into the saved object.
    /// </summary>
    void InitializeDinoWorld()
    {
	
	// Written to PlayerPrefs now, but the callers' saveProgress(true) is what flushes it to disk.
	PlayerPrefs.SetInt("first_time_dinos", 1);
	print("Initializations for the DinoWorld levels, weapons, monsters, shopitems");
	persistentObject.MaxUpgradeLevel = PersistentObject._maxUpgradeLevel;
	persistentObject.CanUseSuperweapon = true;
	
    }
}
