/*
 * Base for pooled explosions. Update counts LifeTime down and deactivates the GameObject at zero
 * instead of destroying it. OnDisable refills the counter, and subclasses override the enable and
 * hit hooks.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	public float LifeTime = 1.0f;
	protected float LifeTimeCounter;
	public float Radius = 10;	
	public int Damage;
	private int _enableCount;

	protected virtual void OnEnable()
	{
		// On the first enable the counter stays at its default 0, so the first Update deactivates
		// the object at once; later enables get a full LifeTime.
		if (_enableCount == 0)
		{
			_enableCount++;
			return;
		}
		LifeTimeCounter = LifeTime;

	}

	protected virtual void OnDisable()
	{
		LifeTimeCounter = LifeTime;
	}

	// Use this for initialization
	protected virtual void Start () 
	{

	
	}

	protected virtual void Update () 
	{
		LifeTimeCounter -= Time.deltaTime;
		if (LifeTimeCounter > 0)
		{
			return;
		}
		DisableExlosion();
	}


	protected void DisableExlosion()
	{
		gameObject.SetActive(false);
	}

	protected virtual void TriggerSticky(Collider2D c)
	{
		c.gameObject.SendMessage("BlowUp");
	}
	protected virtual void HitEnemy(Collider2D c)
	{
	}
	
	protected virtual void CollideEnemy(Collision2D c)
	{
	}

}
