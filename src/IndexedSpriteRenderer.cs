using UnityEngine;

/// <summary>
/// A sprite renderer with the sorting order it had at first, kept so that the order can be rebuilt
/// from a new sub layer.
/// </summary>
public class IndexedSpriteRenderer
{
	public SpriteRenderer Sr;
	public int Index;
}
