/*
 * Fires a rock projectile that damages enemies it touches and drops a pooled explosion effect
 * where it hits. Physical collisions (HitEnemy, HitEnemyHead) also burst into four cluster bullets
 * on a crit, then deactivate the bullet. Trigger contacts (CollidedEnemy, CollidedEnemyHead) only
 * damage and spawn the effect, so the rock keeps flying. HasClusters is forced on at Awake, Start
 * and every enable.
 */
using UnityEngine;

public class RockBullet : Bullet
{
	/// <summary>
	/// The inspector limits this value to 0..100.
	/// </summary>
	[Range(0, 100)]
	public int PierceChance;
	// Use this for initialization

	public RockBullet()
	{

	}
	/// <summary>
	/// HasClusters is set before each base call here, in Start and in OnEnable, so the base code
	/// sees it as true at every stage, including when a pooled instance is re-enabled.
	/// </summary>
	protected override void Awake()
	{
		HasClusters = true;
		base.Awake ();
	}
	protected override void Start () {
		HasClusters = true;
		base.Start ();
	}
	protected override void OnEnable()
	{
		HasClusters = true;
		// The weapon index is reset to 0 on every enable, before base.OnEnable runs.
		WeaponIdx = 0;
		base.OnEnable ();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate ();
	}

	/// <summary>
	/// A trigger contact damages the enemy and spawns an effect but neither spawns clusters nor
	/// deactivates, so the bullet carries on.
	/// </summary>
	protected override void CollidedEnemy (Collider2D c)
	{
		base.CollidedEnemy (c);
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);
		
		GameObject instance;

		// When MyTools.GetChance(1) returns true the ExplosionScript effect is pulled from the
		// pool, otherwise Radusplosion; the head handlers pass 13 instead.
		if(MyTools.GetChance(1))
		{
			instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		}
		else
		{
			instance = ObjPool.GetPooledObject(typeof(Radusplosion));
		}
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		return;
	}

	protected override void HitEnemy (Collision2D c)
	{
		base.HitEnemy (c);
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);
		
		GameObject instance;

		if(MyTools.GetChance(1))
		{
			instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		}
		else
		{
			instance = ObjPool.GetPooledObject(typeof(Radusplosion));
		}
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

		// Clusters spawn before DeactivateBullet, so they start from this bullet's current
		// position.
		if(IsCrit)
		{
			SpawnClusters();
		}

		DeactivateBullet();
		
		return;
	}

	protected override void HitEnemyHead (Collision2D c)
	{
		base.HitEnemyHead (c);
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);
		
		GameObject instance;

		if(MyTools.GetChance(13))
		{
			instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		}
		else
		{
			instance = ObjPool.GetPooledObject(typeof(Radusplosion));
		}
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		if(IsCrit)
		{
			SpawnClusters();
		}

		DeactivateBullet();
		
		return;
	}

	protected override void CollidedEnemyHead(Collider2D c)
	{
		base.CollidedEnemyHead (c);
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);
		
		GameObject instance;

		if(MyTools.GetChance(13))
		{
			instance = ObjPool.GetPooledObject(typeof(ExplosionScript));
		}
		else
		{
			instance = ObjPool.GetPooledObject(typeof(Radusplosion));
		}
		
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

	}

	private void SpawnClusters()
	{
		// The loop runs i = 0..3 inclusive, giving four clusters, one for each diagonal direction
		// from SpitOutDirections.
		for(int i = 0; i <= 3; i++)
		{
			GameObject instance = ObjectPool.GetPooledObject(ClusterInstance.GetType());
			
			instance.transform.position = this.transform.position;
			
			// Each cluster inherits this bullet's pool, multiplier and crit flag, with Power fixed
			// at 1.
			instance.GetComponent<Bullet>().ObjectPool = ObjectPool;
			instance.GetComponent<Bullet>().JimsMultiplier = JimsMultiplier;
			
			instance.GetComponent<Bullet>().Power = 1f;
			instance.GetComponent<Bullet>().IsCrit = IsCrit;
			
			// The object is activated before AddForce so that its Rigidbody2D takes the push.
			instance.SetActive(true);

			// The direction is normalized, so every cluster gets a force of magnitude 8000.
			instance.GetComponent<Rigidbody2D>().AddForce(SpitOutDirections(i) * 8000f);
		}
	}

	private Vector2 SpitOutDirections(int index)
	{
		float x; 
		float y = 0f;

		// For index 0, x and y both fall in 0.8..1.2, e.g. (1.0, 1.1), which normalizes to about
		// (0.67, 0.74). Indexes 1 to 3 mirror this into the other quadrants.
		switch(index)
		{
		case 0:
			x = Random.Range(.8f, 1.2f);
			y = Random.Range(.8f, 1.2f);
			break;
		case 1:
			x = Random.Range(.8f, 1.2f);
			y = Random.Range(-.8f, -1.2f);
			break;
		case 2:
			x = Random.Range(-.8f, -1.2f);
			y = Random.Range(-.8f, -1.2f);
			break;
		case 3:
			x = Random.Range(-.8f, -1.2f);
			y = Random.Range(.8f, 1.2f);
			break;
		// From case 4 on, y stays 0, so the direction is purely horizontal.
		case 4:
			x = Random.Range(-1.1f, -.9f);
			break;
		case 5:
			x = Random.Range(.5f, .7f);
			break;
		case 6:
			x = Random.Range(-.7f, -.5f);
			break;
		default:
			x = Random.Range(-1f, 1f);
			break;
		}

		Vector2 direction = new Vector2(x, y);

		direction.Normalize();

		return direction;
	}

	private void Pierce()
	{


	}


}
