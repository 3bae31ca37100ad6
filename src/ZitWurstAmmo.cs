using UnityEngine;

/// <summary>
/// Separate type so the pool can return ZitWurst bullets by type.
/// </summary>
public class ZitWurstAmmo : EnemyBullet 
{
	// Use this for initialization
  protected override void Start () 
  {
    base.Start();
	}
	
	// Update is called once per frame
  protected override void Update () 
  {
    base.Update();
	}
}
