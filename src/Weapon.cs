using UnityEngine;

/// <summary>
/// One of the player's weapons: each shot takes a pooled bullet of BulletInstance's type, gives it
/// its damage settings and throws it from the weapon (lasers from the laser barrel) toward the
/// pointer, or toward the locked coordinates.
/// </summary>
public class Weapon : MonoBehaviour
{
	public static event CustomDataTypes.BasicEvent OnCrit;
	public static event EventHub.SimpleBoolTransmitter OnFire;

	public WeaponProperties WeaponProps = new WeaponProperties();
	public Bullet BulletInstance;

	/// <summary>
	/// The force of a shot at no power and at full power; power blends between the two.
	/// </summary>
	public float MinForce = 500f;
	public float MaxForce = 1000f;
	public int Torque;

	[HideInInspector]
	public Transform LaserBarrel;
	[HideInInspector]
	public ObjectPooler ObjectPoolRef;
	/// <summary>
	/// Passed to each bullet as its JimsMultiplier; at 1 the damage is the bullet's own.
	/// </summary>
	[HideInInspector]
	public float BulletDamageMultiplier = 1f;

	public void Fire(float power, bool isCrit, bool blockCrit, bool coordLocked, Vector3 coordinates)
	{
		Launch(power, isCrit && !blockCrit, coordLocked, coordinates);
	}

	public void FireBurst(float power, bool isCrit, bool blockCrit, bool coordLocked, Vector3 coordinates)
	{
		Launch(power, isCrit && !blockCrit, coordLocked, coordinates);
	}

	/// <summary>
	/// Always a crit, with the power held to the cap.
	/// </summary>
	public void FireHardCrit(float power, float hardCritCap, bool coordLocked, Vector3 coordinates)
	{
		Launch(Mathf.Min(power, hardCritCap), true, coordLocked, coordinates);
	}

	private void Launch(float power, bool isCrit, bool coordLocked, Vector3 coordinates)
	{
		GameObject bulletObject = ObjectPoolRef.GetPooledObject(BulletInstance.GetType());
		Bullet bullet = bulletObject.GetComponent<Bullet>();
		bool isLaser = BulletInstance is RailGunBullet || BulletInstance is PlasmaBall;
		Vector3 origin = isLaser && LaserBarrel != null ? LaserBarrel.position : transform.position;
		// Without locked coordinates the shot goes where the player points.
		Vector3 target = coordLocked ? coordinates : Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 direction = new Vector2(target.x - origin.x, target.y - origin.y);
		direction.Normalize();
		Vector2 force = direction * Mathf.Lerp(MinForce, MaxForce, power);

		// Crit, power and force must be set before the bullet is activated, which reads them.
		bullet.Power = power;
		bullet.IsCrit = isCrit;
		bullet.JimsMultiplier = BulletDamageMultiplier;
		bullet.ObjectPool = ObjectPoolRef;
		bullet.InfuseWithForce(force, Torque);
		bulletObject.transform.position = new Vector3(origin.x, origin.y, bulletObject.transform.position.z);
		bulletObject.SetActive(true);

		Rigidbody2D body = bulletObject.GetComponent<Rigidbody2D>();
		body.velocity = Vector2.zero;
		body.AddForce(force);
		body.AddTorque(Torque);

		if (OnFire != null)
		{
			OnFire(isCrit);
		}
		if (isCrit && OnCrit != null)
		{
			OnCrit();
		}
	}
}
