using UnityEngine;

/// <summary>
/// A shot of the super weapon's barrage: where it lands, on the ground or on an enemy, it sets off
/// an Armaggeddonsplosion and goes away.
/// </summary>
public class ArmaggeddonBulletScript : MonoBehaviour
{
	public Armaggeddonsplosion Explosion;

	private bool _landed;

	void OnCollisionEnter2D(Collision2D c)
	{
		Land(c.gameObject);
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		Land(c.gameObject);
	}

	private void Land(GameObject other)
	{
		if (_landed || (other.tag != "Ground" && other.tag != "Enemy" && other.tag != "EnemyWeakspot"))
		{
			return;
		}
		_landed = true;
		Instantiate(Explosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
