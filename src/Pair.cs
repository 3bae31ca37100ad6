/// <summary>
/// Mutable holder for two values of any types, kept in public fields.
/// </summary>
public class Pair<K, V>
{
	public K first;
	public V second;
	
	public Pair( K k, V v )
	{
		first = k;
		second = v;
	}
}
