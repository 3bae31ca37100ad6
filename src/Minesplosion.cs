/*
 * Pooled mine blast. Each enable sets up the base countdown, then hits every collider in a square
 * of side 2 × Radius around it. EnemyWeakspot colliders get Damage through ApplyDamageToHead, and
 * Sticky ones get BlowUp through TriggerSticky. The explosion sound plays on every enable except
 * the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minesplosion : Explosion 
{
	private Collider2D[] _explosionVictims;
	/// <summary>
	/// Separate from the base class's private field of the same name; here it only keeps the first
	/// enable silent.
	/// </summary>
	private int _enableCount;


	protected override void Start () 
	{
		base.Start();
	
	}

	protected override void OnEnable()
	{
		if (_enableCount == 0)
		{
			_enableCount++;
		}
		else
		{
			SoundManager.PlaySoundFx("Explode_12");
		}

		// Allocated before GetExplosionArea needs it; at most 50 colliders are handled per blast.
		if (_explosionVictims == null)
		{
			_explosionVictims = new Collider2D[50];
		}
		base.OnEnable();
		GetExplosionArea();
		
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void Update () 
	{
		base.Update();
		LifeTimeCounter -= Time.deltaTime;
		if (LifeTimeCounter < 0)
		{
			DisableExlosion();
		}
	}

	private void GetExplosionArea()
	{
		Vector2 topLeft = new Vector2(transform.position.x - Radius, transform.position.y + Radius);
		Vector2 bottomRight = new Vector2(transform.position.x + Radius, transform.position.y - Radius);
		Physics2D.OverlapAreaNonAlloc(topLeft, bottomRight, _explosionVictims);

		if (_explosionVictims == null)
		{
			return;
		}
	
		for(int i = 0; i < _explosionVictims.Length; i++)
		{
			// The query fills from index 0 and the buffer is cleared after each pass, so the first
			// null ends this blast's results.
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
			else if (_explosionVictims[i].gameObject.tag == "Sticky")
			{
				TriggerSticky(_explosionVictims[i]);
				print("proximityBoom");

			}

		}
		// Clearing stops colliders from an earlier blast being read when a later query finds
		// fewer.
		for(int i = 0; i < _explosionVictims.Length; i++)
		{
			_explosionVictims[i]= null;
		}
	}
	
	private void DestroyExplosion()
	{
		gameObject.SetActive(false);
	}

	protected override void HitEnemy(Collider2D c)
	{
		c.gameObject.SendMessage("ApplyDamageToHead", Damage);
	}
	
	protected override void CollideEnemy(Collision2D c)
	{
		c.gameObject.SendMessage("ApplyDamageToHead", Damage);
	}
}
