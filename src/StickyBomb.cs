using UnityEngine;

/// <summary>
/// The boomberry: it sticks to the first enemy or ground it hits and blows up after its fuse, or
/// as soon as another explosion sends it BlowUp, releasing a pooled Painsplosion with its damage.
/// </summary>
public class StickyBomb : Bullet
{
	public static event EventHub.SimpleTransmitter OnExplode;

	public float FuseTime = 1f;

	private Transform _stuckTo;
	private Vector3 _offset;
	private float _fuseCounter;
	private bool _exploded;

	protected override void OnEnable()
	{
		// Pooled bombs are re-enabled rather than rebuilt, so the weapon index, the stuck state and
		// the body are set again on every activation.
		WeaponIdx = 3;
		_stuckTo = null;
		_exploded = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		base.OnEnable();
	}

	protected override void Update()
	{
		// A stuck bomb goes off by its fuse, not by the lifetime of its flight.
		if (_stuckTo == null)
		{
			base.Update();
			return;
		}
		transform.position = _stuckTo.position + _offset;
		_fuseCounter -= Time.deltaTime;
		if (_fuseCounter <= 0)
		{
			BlowUp();
		}
	}

	protected override void OnCollisionEnter2D(Collision2D c)
	{
		base.OnCollisionEnter2D(c);
		Stick(c.gameObject);
	}

	protected override void OnTriggerEnter2D(Collider2D c)
	{
		base.OnTriggerEnter2D(c);
		Stick(c.gameObject);
	}

	private void Stick(GameObject target)
	{
		if (_stuckTo != null || (target.tag != "Enemy" && target.tag != "EnemyWeakspot" && target.tag != "Ground"))
		{
			return;
		}
		_stuckTo = target.transform;
		_offset = transform.position - target.transform.position;
		_fuseCounter = FuseTime;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = Vector2.zero;
		body.isKinematic = true;
	}

	public void BlowUp()
	{
		if (_exploded || !gameObject.activeInHierarchy)
		{
			return;
		}
		_exploded = true;
		CalculateDamage();
		// The bomb leaves before the blast, so the blast does not set it off again.
		gameObject.SetActive(false);

		GameObject boom = ObjPool.GetPooledObject(typeof(Painsplosion));
		boom.GetComponent<Painsplosion>().Damage = FinalDamage;
		boom.transform.position = transform.position;
		boom.SetActive(true);

		if (OnExplode != null)
		{
			OnExplode();
		}
	}
}
