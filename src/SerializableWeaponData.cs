/// <summary>
/// Holds a weapon's id, lock flag, current level, name, base price and one description per upgrade
/// level, marked serializable; ActualPrice multiplies the base price by the current level.
/// </summary>
[System.Serializable]
public class SerializableWeaponData 
{
	
	int _id;
	bool _locked;
	int _currentWeaponlevel;
	string _weaponName;
	int _basePrice;
	// One description for each upgrade level, indexed by the level (1 to _maxUpgradeLevel).
	string[] _descriptions = new string[PersistentObject._maxUpgradeLevel + 1];
	
	public int ID
	{
		get
		{
			return _id;
		}
		
		set
		{
			_id = value;
		}
	}
	
	public bool Locked
	{
		get
		{
			return _locked;
		}
		
		set
		{
			_locked = value;
		}
	}
	
	public int CurrentWeaponlevel
	{
		get
		{
			return _currentWeaponlevel;
		}
		
		set
		{
			_currentWeaponlevel = value;
		}
	}
	
	public string WeaponName
	{
		get
		{
			return _weaponName;
		}
		
		set
		{
			_weaponName = value;
		}
	}
	
	public int BasePrice
	{
		get
		{
			return _basePrice;
		}
		
		set
		{
			_basePrice = value;
		}
	}
	
	public int ActualPrice
	{
		get
		{
			// Base 5000 at level 2 gives 10000.
			return _basePrice * _currentWeaponlevel;
		}
	}
	
	public void SetWeaponDescription(int level, string description)
	{
		// level must lie between 0 and PersistentObject._maxUpgradeLevel, or the array index
		// throws IndexOutOfRangeException; setting the same level twice replaces the earlier text.
		_descriptions[level] = description;
	}
	
}
