/// <summary>
/// Stores a powerup's level and base price. The price is their product, so base 50 at level 2 costs
/// 100, and level 0 costs nothing. The sprite name appends the level.
/// </summary>
[System.Serializable]
public class SerializablePowerupsData 
{
	int _currentPowerupLevel;
	int _basePrice;
	
	public int CurrentPowerupLevel
	{
		get
		{
			return _currentPowerupLevel;
		}
		
		set
		{
			_currentPowerupLevel = value;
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
			return _basePrice * _currentPowerupLevel;
		}
	}
	
	public string SpriteName
	{
		get
		{
			return "Powerup_" + _currentPowerupLevel;
		}
	}
}
