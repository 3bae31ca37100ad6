/*
 * Fires a timed bomb. Each frame advances a cook timer, and once it passes CookTime the bomb
 * spawns a Painsplosion carrying FinalDamage, bursts into a fan of cluster bullets and destroys
 * itself. While flying, after a short start delay, it drops an unpushed cluster at a fixed
 * interval. Any enemy contact sends damage and spawns a Wheelsplosion before the base handler
 * runs. OnEnable clears all timers so a pooled instance restarts its countdown.
 */
using UnityEngine;

public class SquareWheelGhost : Bullet
{
	public float CookTime = 1f;
	private float _cookTimer = 0;
	/// <summary>
	/// The base cluster count in the final burst, raised by _extraClustersPerLevel for each Level.
	/// </summary>
	public int _clusters = 6;
	public float _extraClustersPerLevel = .5f;
	/// <summary>
	/// The horizontal spacing factor between burst clusters used by SpitOutDirections.
	/// </summary>
	private float _spread = .3f;
	private float _delay = .1f;

	public bool HasTrailClusters = true;
	/// <summary>
	/// Seconds after enabling before trail clusters start dropping.
	/// </summary>
	public float TrailClusterSpawnCookTime = .1f;
	public float TrailClusterSpawnFreq = .1f;
	private float _trailClusterSpawnCookTimeTimer = 0;
	private float _trailClusterSpawnFreqTimer = 0;
	// Use this for initialization

	public SquareWheelGhost()
	{

	}

	protected override void OnEnable () 
	{
		WeaponIdx = 4;
		base.OnEnable ();
		// The timers are cleared after base.OnEnable, so values left from a previous pooled use
		// never carry over.
		_cookTimer = 0f;
		_trailClusterSpawnCookTimeTimer = 0f;
		_trailClusterSpawnFreqTimer = 0f;
	}

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void Update ()	
	{
		base.Update ();

		CookTimer ();

		if(HasTrailClusters)
		{
			ShitOutTrailClusters();
		}
	}

	/// <summary>
	/// The delay timer keeps growing once past TrailClusterSpawnCookTime, so the interval timer
	/// counts every later frame. With both at 0.1, the first trail cluster drops about 0.2 s after
	/// enable, then one every 0.1 s.
	/// </summary>
	private void ShitOutTrailClusters()
	{
		_trailClusterSpawnCookTimeTimer += Time.deltaTime;

		if(_trailClusterSpawnCookTimeTimer < TrailClusterSpawnCookTime)
		{	
			return;
		}

		_trailClusterSpawnFreqTimer += Time.deltaTime;

		if(_trailClusterSpawnFreqTimer < TrailClusterSpawnFreq)
		{
			return;
		}

		_trailClusterSpawnFreqTimer = 0f;
		
		DumpCluster ();
	}
	
	private void CookTimer()
	{
		_cookTimer += Time.deltaTime;

		// The check is strict, so the bomb explodes on the first frame where the accumulated time
		// exceeds CookTime.
		if (_cookTimer > CookTime) 
		{
			Explode();
		}
	}

	private void Explode()
	{
		GameObject instance = ObjPool.GetPooledObject(typeof(Painsplosion));
		// The area effect takes this bullet's FinalDamage at the moment it explodes.
		instance.GetComponent<Painsplosion>().Damage = FinalDamage;
		instance.transform.position = this.transform.position;
		instance.SetActive (true);
		
		SpawnClusters ();

		DestroyBullet ();
	}

	private void DumpCluster()
	{
		// A trail cluster copies the same settings as a burst cluster but gets no force, so it
		// starts from rest where the bomb is.
		GameObject instance = ObjectPool.GetPooledObject (ClusterInstance.GetType ());
		instance.transform.position = this.transform.position;
		instance.GetComponent<Bullet> ().ObjectPool = ObjectPool;
		instance.GetComponent<Bullet> ().JimsMultiplier = JimsMultiplier;
		instance.GetComponent<Bullet> ().Power = 1f;
		instance.GetComponent<Bullet> ().IsCrit = IsCrit;
		instance.SetActive (true);
	}

	private void SpawnClusters()
	{
		// The bound is inclusive, so the count is _clusters + floor(_extraClustersPerLevel *
		// Level) + 1. At Level 3: 6 + floor(1.5) + 1 = 8 clusters.
		for (int i = 0; i <= _clusters + Mathf.FloorToInt(_extraClustersPerLevel * this.Level); i++)
		{
			GameObject instance = ObjectPool.GetPooledObject(ClusterInstance.GetType());

			
			
			instance.transform.position = this.transform.position;
			
			instance.GetComponent<Bullet>().ObjectPool = ObjectPool;
			instance.GetComponent<Bullet>().JimsMultiplier = JimsMultiplier;
			
			instance.GetComponent<Bullet>().Power = 1f;
			instance.GetComponent<Bullet>().IsCrit = IsCrit;
			
			instance.SetActive(true);
			
			// The direction is not normalized, so the push grows with the vector's length: outer
			// clusters fly harder than central ones.
			instance.GetComponent<Rigidbody2D>().AddForce(SpitOutDirections(i) * 8000f);
		}
	}

	private Vector2 SpitOutDirections(int index)
	{
		// With _clusters 6 and _spread 0.3: x = -1.8, halfx = 0.3, restx = 0.6*index - 1.8. Index
		// 0 gives (-1.8, 0), 3 gives (0, 0.3) and 6 gives (1.8, 0.6). A _clusters of 0 makes halfx
		// 0/0, which is NaN.
		float x = -(_clusters * _spread);
		float halfx = Mathf.Abs(x)/_clusters;
		
		float restx = halfx * 2 * (float)index + x;
		
		return new Vector2(restx, .1f * (float)index);
	}

	protected override void DestroyBullet()
	{
		base.DestroyBullet ();
	}

	/// <summary>
	/// Damage and the Wheelsplosion come before the base handler, so they happen even if the base
	/// removes the bullet.
	/// </summary>
	protected override void CollidedEnemy(Collider2D c)
	{
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);

		GameObject instance = ObjPool.GetPooledObject(typeof(Wheelsplosion));
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

		base.CollidedEnemy (c);
	}

	protected override void HitEnemy(Collision2D c)
	{
		c.gameObject.SendMessage ("ApplyDamage", FinalDamage);

		GameObject instance = ObjPool.GetPooledObject(typeof(Wheelsplosion));
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

		base.HitEnemy (c);
	}
	
	protected override void HitEnemyHead(Collision2D c)
	{
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);

		GameObject instance = ObjPool.GetPooledObject(typeof(Wheelsplosion));
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

		base.HitEnemyHead (c);
	}
	
	protected override void CollidedEnemyHead (Collider2D c)
	{
		c.gameObject.SendMessage ("ApplyDamageToHead", FinalDamage);

		GameObject instance = ObjPool.GetPooledObject(typeof(Wheelsplosion));
		instance.transform.position = this.transform.position;
		instance.SetActive (true);

		base.CollidedEnemyHead (c);
	}

	private void Pierce()
	{
		// When MyTools.GetChance(50) returns true the bullet survives; otherwise it is destroyed.
		if(MyTools.GetChance(50))
		{
			return;
		}

		DestroyBullet();
	}
}
