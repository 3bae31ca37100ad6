/// <summary>
/// Holds a monster's id with its health, speed, attack and description as text, marked
/// serializable, and derives the sprite name from the id.
/// </summary>
[System.Serializable]
public class SerializableMonsterInfo 
{
	
	int _id;
	/// <summary>
	/// Health, speed and attack are strings, so nothing here does arithmetic with them.
	/// </summary>
	string _health;
	string _speed;
	string _attack;
	string _description;
	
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
	
	public string Health
	{
		get
		{
			return _health;
		}
		
		set
		{
			_health = value;
		}
	}
	
	public string Speed
	{
		get
		{
			return _speed;
		}
		
		set
		{
			_speed = value;
		}
	}
	
	public string Attack
	{
		get
		{
			return _attack;
		}
		
		set
		{
			_attack = value;
		}
	}
	
	public string Description
	{
		get
		{
			return _description;
		}
		
		set
		{
			_description = value;
		}
	}
	
	public string SpriteName
	{
		get
		{
			// The sprite name follows the id, for example monster 2 gives "Monster_2".
			return "Monster_" + _id;
		}
	}
	
}
