using UnityEngine;

/// <summary>
/// Passes any hit on this child part to the boss sensor found in a parent.
/// </summary>
public class OverChumpScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

  public void ApplyDamageToHead(int val)
  {
    // Both entry points route to the same chump damage, so head and body hits are not weighted
    // differently here.
    GetComponentInParent<OverDorkSensorModule>().ApplyDamageToChump(val);
  }

  public void ApplyDamageToShit(int val)
  {
    GetComponentInParent<OverDorkSensorModule>().ApplyDamageToChump(val);
  }
}
