using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class ExplosionPoof : MonoBehaviour 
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
