/// <summary>
/// Holds a level's locked flag and star count behind plain properties, marked for serialization.
/// </summary>
[System.Serializable]
public class SerializableLevelData 
{
	
	bool _locked;
	int _starsCount;
	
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
	
	public int StarsCount
	{
		get
		{
			return _starsCount;
		}
		
		set
		{
			_starsCount = value;
		}
	}
	
}
