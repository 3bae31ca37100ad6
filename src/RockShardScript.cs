/*
 * Fires a rock shard that, on any contact with an enemy, spawns a pooled ShardExplosion at its
 * position and then destroys itself through DestroyBullet. Its weapon index is reset to 0 on every
 * enable.
 */
using UnityEngine;

public class RockShardScript : Bullet
{

	// Use this for initialization

	public RockShardScript()
	{

	}

	protected override void OnEnable ()
	{
		WeaponIdx = 0;
		base.OnEnable ();
	}

	protected override void Start()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update ();
	}

	/// <summary>
	/// The trigger path sends no ApplyDamage here. It only spawns the shard explosion and removes
	/// the bullet.
	/// </summary>
	protected override void CollidedEnemy (Collider2D c)
	{
		base.CollidedEnemy(c);
		
		GameObject instance = ObjPool.GetPooledObject (typeof(ShardExplosion));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		DestroyBullet ();
		
		return;
	}

	protected override void HitEnemy(Collision2D c)
	{
		base.HitEnemy (c);
		// The hit sends ApplyDamage with FinalDamage first, then spawns the effect, and the bullet
		// is destroyed last.
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);
		
		GameObject instance = ObjPool.GetPooledObject (typeof(ShardExplosion));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		DestroyBullet ();
		
		return;
	}

	protected override void HitEnemyHead(Collision2D c)
	{
		base.HitEnemyHead (c);
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);
		
		GameObject instance = ObjPool.GetPooledObject (typeof(ShardExplosion));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		DestroyBullet ();
		
		return;
	}

	protected override void DestroyBullet()
	{
		base.DestroyBullet ();
	}
}
