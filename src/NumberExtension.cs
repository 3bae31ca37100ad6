/// <summary>
/// Small extension helpers on int, char and float, called as fluent methods. key packs two values
/// by shifting the first left 8 bits and OR-ing in the second, so 'A'.key(1) gives 65*256 | 1 =
/// 16641. SolvePoly evaluates v*a + b, rounding to int when the coefficients are float.
/// RoundToClampInt rounds first, then clamps with min checked before max.
/// </summary>
public static class NumberExtension
{
	public static int key( this char v, int other )
	{
		return key( (int)v, other );
	}
	
	public static int Abs( this int v )
	{
		if( v < 0 )
			return -v;
		
		return v;
	}
	
	public static int key( this int v, int other )
	{
		return v << 8 | other;
	}
	
	public static int Clamp( this int v, int min, int max )
	{
		if( v < min )
			return min;
		if( v > max )
			return max;
		
		return v;
	}
	
	public static int SolvePoly( this int v, int a, int b )
	{
		return v*a + b;
	}
	
	public static int SolvePoly( this int v, float a, float b )
	{
		return UnityEngine.Mathf.RoundToInt( v*a + b );
	}
	
	public static float Abs( this float v )
	{
		return UnityEngine.Mathf.Abs( v );
	}
	
	public static int RoundToClampInt( this float v, int min, int max )
	{
		return UnityEngine.Mathf.RoundToInt( v ).Clamp( min, max );
	}
	
	public static float SolvePoly( this float v, int a, int b )
	{
		return v*a + b;
	}
	
	public static float SolvePoly( this float v, float a, float b )
	{
		return v*a + b;
	}
	
	public static int Floor( this float v )
	{
		return UnityEngine.Mathf.FloorToInt( v );
	}
};
