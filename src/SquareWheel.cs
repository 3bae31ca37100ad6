/*
 * Fires a square wheel projectile with weapon index 4 that, on each enemy hit, sends damage and
 * spawns a pooled ExplosionScript at its position. None of its handlers deactivate or destroy the
 * bullet, so it can strike several enemies in turn.
 */
using UnityEngine;

public class SquareWheel : Bullet
{
	public SquareWheel()
	{

	}

	protected override void OnEnable ()
	{
		WeaponIdx = 4;
		base.OnEnable ();
	}

	// Use this for initialization
	private void Start ()
	{
		base.Start ();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// Body and head hits differ only in the message sent, ApplyDamage or ApplyDamageToHead.
	/// </summary>
	protected override void HitEnemy(Collision2D c)
	{
		base.HitEnemy (c);
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);
		
		GameObject instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
	}
	
	protected override void HitEnemyHead(Collision2D c)
	{
		base.HitEnemyHead (c);
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);
		
		GameObject instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
	}

	/// <summary>
	/// A head trigger contact behaves like a physical head hit: damage plus an explosion effect.
	/// </summary>
	protected override void CollidedEnemyHead (Collider2D c)
	{
		base.CollidedEnemyHead (c);
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);
		
		GameObject instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

	}
}
