/*
 * Single-use blast: in Start it shakes the camera, plays a sound and sends Damage through
 * ApplyDamageToHead to every EnemyWeakspot collider in a square around it. Update counts LifeTime
 * down and then destroys the GameObject. Unlike the pooled Explosion subclasses it is destroyed
 * rather than deactivated, so each instance deals damage only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Armaggeddonsplosion: MonoBehaviour 
{
	public float LifeTime = 1.0f;
	protected float LifeTimeCounter;
	public int Damage = 600;
	/// <summary>
	/// Query buffer of 50 slots; any colliders beyond 50 in one blast are not seen.
	/// </summary>
	private Collider2D[] _explosionVictims;
	public float Radius = 10;


	// Use this for initialization
	void Start ()  
	{
		LifeTimeCounter = LifeTime;
		if (_explosionVictims == null)
		{
			_explosionVictims = new Collider2D[50];
		}
		GetExplosionArea();

		CustomUnitySingleton<CameraShakeV2>.Instance.Shake(.3f,0.2f);
		SoundManager.PlaySoundFx("Explode_Radu");
	}

	private void GetExplosionArea()
	{
		// The area is a square of side 2 × Radius, not a circle: Radius 10 at (0,0) spans from
		// (-10,10) to (10,-10).
		Vector2 topLeft = new Vector2(transform.position.x - Radius, transform.position.y + Radius);
		Vector2 bottomRight = new Vector2(transform.position.x + Radius, transform.position.y - Radius);
		Physics2D.OverlapAreaNonAlloc(topLeft, bottomRight, _explosionVictims);
		
		if (_explosionVictims == null)
		{
			return;
		}

		// The query fills the buffer from index 0 and the buffer is cleared afterwards, so the
		// first null marks the end of the results.
		for(int i = 0; i < _explosionVictims.Length; i++)
		{
			if (_explosionVictims[i] == null)
			{
				break;
			} 
			if (_explosionVictims[i].gameObject == null)
			{
				continue;
			}

			if (_explosionVictims[i].gameObject.tag == "EnemyWeakspot")
			{
				HitEnemy(_explosionVictims[i]);
			}

		}
		for(int i = 0; i < _explosionVictims.Length; i++)
		{
			_explosionVictims[i]= null;
		}
	}
	

	// Update is called once per frame
	void Update () 
	{
		LifeTimeCounter -= Time.deltaTime;
		if (LifeTimeCounter > 0)
		{
			return;
		}
		Destroy();
	}
	
	protected virtual void HitEnemy(Collider2D c)
	{
		c.gameObject.SendMessage("ApplyDamageToHead", Damage);
	}
	
	protected virtual void CollideEnemy(Collision2D c)
	{
	}
	protected void Destroy()
	{
		Destroy(gameObject);
	}
}
