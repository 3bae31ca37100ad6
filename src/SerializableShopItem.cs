/// <summary>
/// Holds a shop item's id, name, amount and price, marked serializable, and also gives the amount
/// as text.
/// </summary>
[System.Serializable]
public class SerializableShopItem 
{
	
	int _id;
	string _itemName;
	int _amount;
	float _price;
	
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
	
	public string ItemName
	{
		get
		{
			return _itemName;
		}
		
		set
		{
			_itemName = value;
		}
	}
	
	public int Amount
	{
		get
		{
			return _amount;
		}
		
		set
		{
			_amount = value;
		}
	}
	
	public float Price
	{
		get
		{
			return _price;
		}
		
		set
		{
			_price = value;
		}
	}
	
	public string StringAmount
	{
		get
		{
			// An amount of 3 gives "3".
			return _amount.ToString();
		}
	}
	
}
