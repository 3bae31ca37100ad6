/*
 * Growable array list with container-style names. size counts the used elements, while m_cap is
 * the length of data. data is exposed directly and may hold stale slots past size. reserve is the
 * single point of reallocation: it copies the leading elements into a new array of the requested
 * length and cuts size if that length is smaller.
 */
using System;
using UnityEngine;

[Serializable]
public class cVector<T> : object 
{
	
	public cVector( int sz ) 
	{
		size = 0;
		m_cap = 0;
		data = null;
		reserve(sz.Abs());	
	}
	
	/// <summary>
	/// Fills the first sz slots with the same value; for reference types every slot shares one
	/// object.
	/// </summary>
	public cVector(T obj, int sz)
	{
		size = 0;
		data = null;
		reserve(sz.Abs());
		size = sz;
		
		for( int i = 0; i < size; ++i )
			data[i] = obj;
	}
	
	public cVector() {
		size = 0;
		m_cap = 0;
		data = null;
	}
	
	/// <summary>
	/// Wraps the given array without copying it, so changes show through both.
	/// </summary>
	public cVector( T[] dt ) {
		if( dt != null ) {
			size = dt.Length;
			m_cap = dt.Length;
		} else {
			size = 0;
			m_cap = 0;			
		}
		data = dt;
		
	}
	
	public cVector( cVector<T> v ) {
		size = v.size;
		// Array Clone makes a shallow copy: the arrays are separate, but reference elements are
		// shared.
		data = v.data == null ? null : v.data.Clone( ) as T[];
		m_cap = v.m_cap;
		
	}
	
	#region Variables
	public int size { get; private set; }
	public T[] data { get; private set; }
	int m_cap;
	#endregion
	#region Stuff
	
	public void push_back( T v ) {
		// Capacity grows as cap*2+1, so across successive pushes it goes 0, 1, 3, 7, 15.
		if( size >= m_cap )
			reserve( m_cap * 2 + 1 );
		
		data[ size++ ] = v;
	}
	
	public T pop_front( ) {
		T ret = data[ 0 ];
		remove( 0 );
		return ret;
	}
	
	public T pop_back() {
		return data[ --size ];
	}
	
	
	public void remove( System.Func<T,bool> f ) {
		// Keeps, in order, only the elements for which f returns true and compacts them to the
		// front; slots past the new size are left as they were.
		int i0 = 0, i1 = size, ip = 0;
		
		for( ; i0 < i1; ++i0 )
			if( f( data[ i0 ] ) )
					data[ ip++ ] = data[ i0 ];
		
		size = ip;
	}
	
	public T remove( int index ) {
		T val = data[ index ];
		--size;
		for( int i = index; i < size; ++i)
			data[ i ] = data[ i + 1 ];
		
		return val;
	}
	
	/// <summary>
	/// Moves the last element into index, so removal takes constant time but the order changes.
	/// </summary>
	public T pop( int index ) {
		T v = data[ index ];
		data[ index ] = pop_back( );
		return v;
	}
	
	
	public void insert( T[] dta ) {
		
		int count = dta.Length;
		// When the new items would fill capacity, the array grows to hold them plus one more slot.
		if( size + count >= m_cap )
			reserve( m_cap + count + 1 );
		
		foreach( T th in dta )
			data[ size++ ] = th;
		
	}
	
	
	public void insert( T[] dta, int _count ) {
		
		int count = Mathf.Min( dta.Length, _count );
		if( size + count >= m_cap )
			reserve( m_cap + count + 1 );
		
		for( int i = 0; i < count; ++i )
			data[ size++ ] = dta[ i ];
	}
	
	public bool myFind( T dta ) {
		
		int count = size;
		bool isFound = false;
		for( int i = 0; i < count; ++i ) {
			if( data[ i ].Equals( dta ) ) {
				isFound= true;
			}
		}
		return isFound;
	}
	
	public int find( T dta ) {
		int count = size;
		for( int i = 0; i < count; ++i ) {
			if( data[ i ].Equals( dta ) )
				return i;
		}
		// Returns size when nothing is found; remove(T) then removes nothing.
		return count;
	}
	
	public int find( System.Func< T, bool > f ) {
		int count = size;
		for( int i = 0; i < count; ++i ) {
			if( f( data[ i ] ) )
				return i;
		}
		return count;
	}
	
	public void Sort( System.Func< T, T, bool > comp )
	{
		// For each position a, a later element is swapped in whenever comp(data[a], data[b]) is
		// false, so comp should return true when the first may come before the second. With <= on
		// 3,1,2 this yields 1,2,3.
		for( int a = 0; a < size; ++a )
			for( int b = a + 1; b < size; ++b )
				if( !comp( data[ a ], data[ b ] ) )
					swap( a, b );
	}
	
	public void remove( T dta ) {
		int index = find( dta );
		if( index < size )
			remove( index );
	}
	
	public void clear( ) {
		size = 0;
		data = null;
		m_cap = 0;
	}
	
	public void resize( ) {
		reserve(size);
	}
	
	
	public void resize( int zs ) {
		reserve( zs );
		size = zs;
	}
	
	public void reserve( int s ) {
		T[] tmp = new T[ s ];
		int i, count = size;
		
		// Shrinking below size drops the trailing elements.
		if( s < size ) {
			size = s;
			count = s;
		}
		m_cap = s;
		
		for( i = 0; i < count; ++i )
			tmp[ i ] = data[ i ];
		
		data = tmp;
	}
	
	
	public void reverse( ) {
		int count = size, len = count / 2;
		for( int i = 0; i < len; ++i ) {
			swap( i, count - i - 1 );
		}
		
		
	}
	#endregion
	
	public T at( int index ) {
		return data[ index ];
	}
	
	public T this[ int index ] 
	{
        get { return data[index]; }
        set { data[index] = value; }
    }
	
	/// <summary>
	/// Exchanges whole contents, arrays, sizes and capacities, in constant time without copying any
	/// element.
	/// </summary>
	public void swap( cVector<T> v ) {
		
		int s = size;
		size = v.size;
		v.size = s;
		
		T[] d = data;
		data = v.data;
		v.data = d;
		
		s = m_cap;
		m_cap = v.m_cap;
		v.m_cap = s;
	}
	
	
	public void swap( int i, int j ) {
		T val = data[ i ];
		data[ i ] = data[ j ];
		data[ j ] = val;
	}
	
	public bool isEmpty() 
	{
		return size==0;
	}
}
