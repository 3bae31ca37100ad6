/*
 * Flying enemy that attacks by diving at Joe. StartAttack plays a sound, schedules Deactivate in 2
 * seconds, makes the body non-kinematic and fires an impulse toward Joe while tilting the sprite.
 * Touching a Player-tagged trigger slashes Joe for FinalDamage. Death drops it under strong
 * gravity and also deactivates it after 2 seconds. OnEnable undoes the previous life's timer,
 * rotation, mass and gravity for pooled reuse.
 */
using UnityEngine;

public class Pterodactylosaurus : EnemyScript 
{
	public float ImprecisionRange = 1;
	private bool _hitJoe = false;
	

	protected override void OnEnable()
	{
		base.OnEnable();
		// A Deactivate still scheduled from a previous life would otherwise fire during this one.
		CancelInvoke("Deactivate");
		transform.rotation = Quaternion.identity;
		_hitJoe = false;
		GetComponent<Rigidbody2D>().mass = 300;
		GetComponent<Rigidbody2D>().gravityScale = 0;
	}

	protected override void Start () 
	{
		base.Start();
		Animations[0]  = "MauveFly";
		Animations[1] = "MauveHit";
		Animations[2] = "MauveAttack";
		Animations[3] = "MauveDead";
		Animations[4] = "MauveFly";
		Animations[5] = "MauveFly";
		Animations[6] = "MauveFly";
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	override protected void SortMansters()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, HeightOffset + 6);
	}

	protected override void StartAttack()
	{
		base.StartAttack();
		Kamikaze();
	}

	private void Kamikaze()
	{
		SoundManager.PlaySoundFx("PteroAttack");
		Invoke("Deactivate", 2);
		GetComponent<Rigidbody2D>().isKinematic = false;
		Vector3 moveDir = new Vector3(transform.position.x - Joe.transform.position.x, 
		                              transform.position.y - Joe.transform.position.y,
		                              transform.position.z - Joe.transform.position.z);
		moveDir.Normalize();
		
		Vector2 forceDir = new Vector2(moveDir.x + Random.Range(0, ImprecisionRange),
		                               moveDir.y + Random.Range(0, ImprecisionRange));
		// With mass 300 set in OnEnable, an impulse of 12000 changes velocity by 40 units per
		// second for each unit of direction length.
		forceDir *= -12000F;


		// moveDir was normalized, so this is 1 over the vertical gap; it is clamped to 1 so Acos
		// gives 0 instead of NaN once the gap is under 1.
		float angle = moveDir.magnitude / Mathf.Abs(transform.position.y - Joe.transform.position.y);
		angle = Mathf.Acos(Mathf.Clamp01(angle));
		angle *= Mathf.Rad2Deg;
		// Example: a vertical gap of 2 gives 0.5, acos gives 60 degrees, and subtracting 40 leaves
		// a 20 degree tilt; a gap of 1 or less gives -40.
		angle -= 40;

		GetComponent<Rigidbody2D>().AddForce(forceDir, ForceMode2D.Impulse);

		gameObject.transform.Rotate(0,0,angle);

	}

	override protected void Move()
	{
		base.Move();
	}
	protected override void OnDeath()
	{
		// Does not call base.OnDeath. Instead it plays the dying clip and lets the heavier body
		// fall with gravity scale 5 until the timed Deactivate.
		AnimateMonster((int)Monster.NewState.Dying);
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().mass = 5000;
		GetComponent<Rigidbody2D>().gravityScale = 5;
		Invoke("Deactivate", 2);
	}

	private void SlashJoe()
	{
		CalculateDamage();
		Joe.SendMessage("ApplyDamage", FinalDamage);
		Joe.SendMessage("PlaySlash");
	}

	/// <summary>
	/// Spawns a pooled ExplosionScript here, damages Joe only when damages is true, then
	/// deactivates this enemy.
	/// </summary>
	private void Explode(bool damages = false)
	{
		GameObject explosion = ObjPool.GetPooledObject(typeof(ExplosionScript));
		SoundManager.PlaySoundFx("Bomb");
		explosion.transform.position = transform.position;
		explosion.SetActive(true);
		if (damages)
		{
			CalculateDamage();
			Joe.SendMessage("ApplyDamage", FinalDamage);
			Joe.SendMessage("PlaySlash");
		}
		Deactivate();
	}

	/// <summary>
	/// Same as Explode with damages false.
	/// </summary>
	private void ExplodeNonLethal()
	{
		GameObject explosion = ObjPool.GetPooledObject(typeof(ExplosionScript));
		SoundManager.PlaySoundFx("Bomb");
		explosion.transform.position = transform.position;
		explosion.SetActive(true);
		Deactivate();
	}


	private void OnCollision2D(Collision2D c)
	{
		if (c.gameObject.tag == "Player")
		{
			SlashJoe();
		}
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		if (c.gameObject.tag == "Player")
		{
			SlashJoe();
		}
	}
	override public void Deactivate()
	{
		CancelInvoke("Deactivate");
		// OnKilled is raised only when something has subscribed, and always before base.Deactivate
		// runs.
		if (OnKilled != null)
		{
			OnKilled(this);
		}
		base.Deactivate();
	}



}
