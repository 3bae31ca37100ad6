using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty frame methods hide the base ones, so this effect never switches itself off by timer.
/// </summary>
public class SpikyPoof : Explosion 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
