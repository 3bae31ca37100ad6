using UnityEngine;

/// <summary>
/// Bullet behaviour comes entirely from EnemyBullet; this type only marks the ammo as the boss's.
/// </summary>
public class BossAmmo : EnemyBullet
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
