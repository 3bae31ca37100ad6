using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class MySerializer : MonoBehaviour 
{
    public static BinaryFormatter binaryFormatter = new BinaryFormatter();
    
    public static void Save(string saveTag, object obj)
    {
	MemoryStream memoryStream = new MemoryStream();
	binaryFormatter.Serialize(memoryStream,obj);
	string saveData = Convert.ToBase64String(memoryStream.ToArray());
	PlayerPrefs.SetString(saveTag, saveData);
    }
     
    public static object Load(string saveTag)
    {	  
	string saveData = PlayerPrefs.GetString(saveTag);
	if (saveData == string.Empty)
	    return null;
	
	MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(saveData));
	return binaryFormatter.Deserialize(memoryStream);
    }
    
}
