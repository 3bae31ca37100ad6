/*
 * Gives each ScriptableObject subtype T one shared instance, which the static constructor creates
 * the first time that generic type is used.
 */
using UnityEngine;

public abstract class CustomSingleton <T> : ScriptableObject where T : ScriptableObject
{
	protected static readonly T _instance;
	public static T Instance {get {return _instance;}}

	protected CustomSingleton (){}
	static CustomSingleton () 
	{
		_instance = ScriptableObject.CreateInstance<T>();
	}
}
