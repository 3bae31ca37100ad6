/*
 * Turns any object into a Base64 string with BinaryFormatter and stores it in PlayerPrefs under a
 * tag, and reverses that on load. A shared binder limits which types a load may rebuild.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class MySerializer : MonoBehaviour 
{
    /// <summary>
    /// Save and Load share this formatter, so every load passes through SaveBinder.
    /// </summary>
    public static BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new SaveBinder() };
    
    public static void Save(string saveTag, object obj)
    {
	MemoryStream memoryStream = new MemoryStream();
	binaryFormatter.Serialize(memoryStream,obj);
	// PlayerPrefs holds only text, so the serialized bytes are stored as Base64.
	string saveData = Convert.ToBase64String(memoryStream.ToArray());
	PlayerPrefs.SetString(saveTag, saveData);
    }
     
    public static object Load(string saveTag)
    {	  
	string saveData = PlayerPrefs.GetString(saveTag);
	// PlayerPrefs.GetString gives an empty string for a missing key, so an unsaved tag returns
	// null here.
	if (saveData == string.Empty)
	    return null;
	
	MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(saveData));
	return binaryFormatter.Deserialize(memoryStream);
    }

    // The save holds only these types; a stored payload naming any other is refused.
    class SaveBinder : SerializationBinder
    {
	static readonly Type[] SaveTypes = { typeof(PersistentObject), typeof(SerializableCharacterData), typeof(SerializablePowerupsData),
	    typeof(SerializableWeaponData), typeof(SerializableLevelData), typeof(SerializableShopItem), typeof(SerializableMonsterInfo) };

	public override Type BindToType(string assemblyName, string typeName)
	{
	    // Matches only on the full type name and ignores the assembly name.
	    foreach (Type type in SaveTypes)
		if (type.FullName == typeName)
		    return type;
	    throw new SerializationException("The save holds no type " + typeName);
	}
    }
    
}
