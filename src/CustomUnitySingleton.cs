using UnityEngine;

/// <summary>
/// A MonoBehaviour of which one copy lives in the scene. Instance finds the copy in the scene or
/// makes one on its own object; a second copy removes its object.
/// A subclass that declares its own Awake replaces this one, so Instance also keeps the copy that
/// it finds or makes.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		Claim();
	}

	/// <summary>
	/// Makes this the copy that lives; false, with its object removed, when another copy lives.
	/// </summary>
	protected bool Claim()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return false;
		}
		_instance = this as T;
		return true;
	}
}
