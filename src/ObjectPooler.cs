using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of prefabs and hands them out by component type; callers position and
/// activate what they get, and deactivate it to give it back.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
	private readonly List<GameObject> _pooledObjects = new List<GameObject>();
	private readonly List<MonoBehaviour> _prefabs = new List<MonoBehaviour>();

	/// <summary>
	/// Adds amount inactive copies of the prefab to the pool.
	/// </summary>
	public void InsertPool(MonoBehaviour prefab, int amount)
	{
		if (!_prefabs.Contains(prefab))
		{
			_prefabs.Add(prefab);
		}
		for (int i = 0; i < amount; i++)
		{
			CreatePooledObject(prefab);
		}
	}

	private GameObject CreatePooledObject(MonoBehaviour prefab)
	{
		GameObject pooled = Instantiate(prefab.gameObject);
		pooled.SetActive(false);
		_pooledObjects.Add(pooled);
		return pooled;
	}

	/// <summary>
	/// An inactive pooled object that carries a component of the type; when all of them are in use,
	/// another copy of their prefab is made. Null when no prefab of the type was pooled.
	/// </summary>
	public GameObject GetPooledObject(Type componentType)
	{
		for (int i = 0; i < _pooledObjects.Count; i++)
		{
			if (_pooledObjects[i] != null && !_pooledObjects[i].activeSelf && _pooledObjects[i].GetComponent(componentType) != null)
			{
				return _pooledObjects[i];
			}
		}
		for (int i = 0; i < _prefabs.Count; i++)
		{
			if (componentType.IsInstanceOfType(_prefabs[i]) || _prefabs[i].GetComponent(componentType) != null)
			{
				return CreatePooledObject(_prefabs[i]);
			}
		}
		return null;
	}

	public List<GameObject> GetReferencesToElements()
	{
		return _pooledObjects;
	}
}
