/*
 * One-shot tutorial explosion that plays a sound, shows a random text sprite and, in Start, sends
 * 300 head damage to every enemy weak spot in a square around it. It destroys itself after 0.8
 * scaled seconds.
 */
using UnityEngine;

public class TutorialBoom : MonoBehaviour
{
	public float Radius = 10f;
	private Collider2D[] _explosionVictims;

    public SpriteRenderer BoomText;

    public Sprite[] BoomEffects;

    private float _lifeTimer;

	void Update()
	{
		_lifeTimer += Time.deltaTime;
        if (_lifeTimer > 0.8f)
			Destroy(gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		SoundManager.PlaySoundFx("Bomb");
		if(_explosionVictims == null)
			_explosionVictims = new Collider2D[50];
		GetExplosionArea();

	    if (BoomEffects.Length > 0)
	    {
            BoomText.sprite = BoomEffects[Random.Range(0, BoomEffects.Length)];
        }

	}

	void GetExplosionArea()
	{
		var topCorner = new Vector2(transform.position.x - Radius, transform.position.y + Radius);
		var bottomCorner = new Vector2(transform.position.x + Radius, transform.position.y - Radius);

		// The area is a square with sides of 2 × Radius (20 units by default). Results fill the
		// 50-slot buffer from index 0, so the first null ends the scan and any overlaps past 50
		// are missed.
		Physics2D.OverlapAreaNonAlloc(topCorner, bottomCorner, _explosionVictims);

		if(_explosionVictims == null)
			return;

		for (int i = 0; i < _explosionVictims.Length; i++)
		{
			if(_explosionVictims[i] == null) 
				break;

			if(_explosionVictims[i].gameObject == null)
				continue;


			if(_explosionVictims[i].gameObject.tag == "EnemyWeakspot")
			{
				HitEnemy(_explosionVictims[i]);
			}
		}

		// Cleared so that no entry from this call stays in the buffer.
		for (var i = 0; i < _explosionVictims.Length; i++)
			_explosionVictims[i] = null;
	}

	void HitEnemy(Collider2D c)
	{
		c.gameObject.SendMessage("ApplyDamageToHead", 300);
	}

	void CollideEnemy(Collision2D c)
	{
		c.gameObject.SendMessage("ApplyDamageToHead", 300);
	}
}
