/*
 * Pooled blast that works like the mine explosion and also dresses itself on each enable. It hits
 * EnemyWeakspot colliders with Damage through ApplyDamageToHead and sends BlowUp to Sticky
 * colliders within a square of side 2 × Radius. It then tilts itself at random and shows a random
 * BoomEffects sprite. Its sound plays on every enable except the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Painsplosion : Explosion 
{
	private Collider2D[] _explosionVictims;
	/// <summary>
	/// Distinct from the base class's private counter of the same name; it only keeps the first
	/// enable silent.
	/// </summary>
	private int _enableCount;
	public SpriteRenderer BoomText;
	public Sprite[] BoomEffects;
	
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
			SoundManager.PlaySoundFx("Explode_Radu");
		}

		if (_explosionVictims == null)
		{
			_explosionVictims = new Collider2D[50];
		}
		base.OnEnable();
		GetExplosionArea();
		RotateForEffect();

		if (BoomEffects.Length > 0)
		{
			BoomText.sprite = BoomEffects[UnityEngine.Random.Range(0,BoomEffects.Length)];
		}
		
	}
	
	
	/// <summary>
	/// Both rotations are reset first so tilts do not add up across pooled reuses. The burst then
	/// tilts by a whole number of degrees from -45 to 44, since int Range excludes the upper bound,
	/// and BoomText is turned back by the same amount.
	/// </summary>
	private void RotateForEffect()
	{
		
		transform.rotation = Quaternion.identity;
		BoomText.transform.rotation = Quaternion.identity;
		

		int rotation = Random.Range(-45,45);
		
		transform.Rotate(new Vector3(0,0,1), rotation);
		BoomText.transform.Rotate(new Vector3(0,0,1), -rotation);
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
			// Results are packed from index 0 and the buffer is cleared below, so the first null
			// ends the list.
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

			}
			
		}

		// Clearing stops an earlier blast's colliders from being read when a later query finds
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
