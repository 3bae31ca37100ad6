/// <summary>
/// Stores a character's level and base price. The price is their product, so base 100 at level 3
/// costs 300. The sprite name appends the level, as in Character_3.
/// </summary>
[System.Serializable]
public class SerializableCharacterData 
{
	
	int _currentCharacterLevel;
	int _basePrice;
	
	public int CurrentCharacterLevel
	{
		get
		{
			return _currentCharacterLevel;
		}
		
		set
		{
			_currentCharacterLevel = value;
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
			return _basePrice * _currentCharacterLevel;
		}
	}
	
	public string SpriteName
	{
		get
		{
			return "Character_" + _currentCharacterLevel;
		}
	}
	
}
