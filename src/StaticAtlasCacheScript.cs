using UnityEngine;

/// <summary>
/// Keeps the first loaded atlas set in a static array that outlives scene changes.
/// </summary>
public class StaticAtlasCacheScript : MonoBehaviour 
{
	public Texture2D[] Atlases;
	public static Texture2D[] CachedAtlases;
	// Use this for initialization
	void Start() 
	{
		// Only the first instance fills the cache; later copies keep the existing textures.
		if (CachedAtlases != null) return;

		CachedAtlases = new Texture2D[Atlases.Length];
		for (int i = 0; i < CachedAtlases.Length; ++i)
		{
			CachedAtlases[i] = Atlases[i];
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
