/*
 * Flying enemy that attacks by shooting. FireGun, reached through MosquitoSyncScript.Fire, plays
 * sparks and takes a pooled ZitWurstAmmo. It gives the shot this enemy's FinalDamage, places it at
 * FiringPosition, activates it and pushes it toward Joe. SortMansters sets its depth to
 * HeightOffset + 6, and the cooldown only plays the cooldown clip.
 */
using UnityEngine;

public class Mosquitosaurus : EnemyScript 
{
	public Transform FiringPosition;
	public ParticleSystem Sparks;
	public float ImprecisionRange = 1;
	

	protected override void OnEnable()
	{
		base.OnEnable();
	}
	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		Animations[0]  = "TzFly";
		Animations[1] = "TzHit";
		Animations[2] = "TzAttack";
		Animations[3] = "TzDead";
		Animations[4] = "TzFly";
		Animations[5] = "TzFly";
		Animations[6] = "TzFly";
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	override protected void SortMansters()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, HeightOffset + 6);
	}
	protected override void StartAttack()
	{
		base.StartAttack();
	}


	public void FireGun()
	{
		Sparks.Play();

		GameObject ammo = ObjPool.GetPooledObject(typeof(ZitWurstAmmo));
		CalculateDamage();
		ammo.GetComponent<ZitWurstAmmo>().FinalDamage = FinalDamage;
		ammo.transform.position = FiringPosition.position;
		ammo.SetActive(true);
		
		// Points from Joe to the muzzle, so the negative scale below turns the push toward Joe.
		Vector3 moveDir = new Vector3(FiringPosition.position.x - Joe.transform.position.x, 
		                              FiringPosition.position.y - Joe.transform.position.y,
		                              FiringPosition.position.z - Joe.transform.position.z);
		moveDir.Normalize();

		// Noise from 0 to ImprecisionRange is only ever added, so after scaling by -500 shots
		// stray only toward lower x and y. Example: Joe straight to the left gives (1,0), noise
		// (0.5,0.2) makes it (1.5,0.2), and the force is (-750,-100).
		Vector2 forceDir = new Vector2(moveDir.x + Random.Range(0, ImprecisionRange),
		                               moveDir.y + Random.Range(0, ImprecisionRange));
		forceDir *= -500;
		ammo.GetComponent<Rigidbody2D>().AddForce(forceDir);
	}

	protected override void CooldownAttack()
	{
		AnimateMonster((int)Monster.NewState.EnteringCooldown);
	}

}
