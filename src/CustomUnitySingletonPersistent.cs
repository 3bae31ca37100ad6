using UnityEngine;

/// <summary>
/// A CustomUnitySingleton whose object is kept across scenes.
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour
{
	public new static T Instance
	{
		get
		{
			T instance = CustomUnitySingleton<T>.Instance;
			DontDestroyOnLoad(instance.gameObject);
			return instance;
		}
	}

	protected override void Awake()
	{
		if (!Claim())
		{
			return;
		}
		DontDestroyOnLoad(gameObject);
		CustomAwake();
	}

	protected virtual void CustomAwake()
	{
	}
}
