/*
 * Ranged enemy on EnemyScript that sets its own seven animation clip names. When an attack starts
 * while the deployed idle clip is playing, it fires a pooled ZitWurstAmmo at the player half a
 * second later, with random spread. Its depth sort and cooldown animation replace the base
 * versions.
 */
using UnityEngine;
using System;

public class ZitWurstEnemy : EnemyScript 
{
  public Transform FiringPosition;
  public ParticleSystem Sparks;

  public float ImprecisionRange = 1;
  
  protected override void OnEnable()
  {
    base.OnEnable();
  }

	// Use this for initialization
  protected override void Start() 
  {
    base.Start();

    Animations[0] = "ZitWurstFly"; 
    Animations[1] = "ZitWurstHit";
    Animations[2] = "ZitWurstAttack";
    Animations[3] = "ZitWurstDie";
    Animations[4] = "ZitWurstIdle";
    Animations[5] = "ZitWurstDeploy";
    Animations[6] = "ZitWurstIdleDeployed";   
  }
	
	// Update is called once per frame
  protected override void Update() 
  {
    base.Update();
	}

  protected override void SortMansters()
  {
    // Depth is the height marker plus 6, unscaled, so a higher position sits further back.
    transform.position = new Vector3(transform.position.x, transform.position.y, HeightOffset + 6); 
  }

  protected override void StartAttack()
  {
    base.StartAttack();

    if (Ani.GetCurrentAnimatorStateInfo(0).IsName(Animations[6]))
    {
      // Invoke finds FireGun by name, so renaming the method stops the shot. While any other clip
      // is playing, this override fires nothing.
      Invoke("FireGun", 0.5f);
    }
  }

  void FireGun()
  {
    Sparks.Play();

    GameObject bullet = ObjPool.GetPooledObject(typeof(ZitWurstAmmo));
    CalculateDamage();
    bullet.GetComponent<ZitWurstAmmo>().FinalDamage = FinalDamage;    
    bullet.transform.position = FiringPosition.position;
    bullet.SetActive(true);

    Vector3 direction = new Vector3(FiringPosition.position.x - Joe.transform.position.x,
      FiringPosition.position.y - Joe.transform.position.y,
      FiringPosition.position.z - Joe.transform.position.z);
    direction.Normalize();
    // Spread is ImprecisionRange wide on each axis, centred on the aim line.
    Vector2 force = new Vector2(direction.x + UnityEngine.Random.Range(-ImprecisionRange / 2, ImprecisionRange / 2), direction.y + UnityEngine.Random.Range(-ImprecisionRange / 2, ImprecisionRange / 2));
    force *= -500.0f;
    bullet.GetComponent<Rigidbody2D>().AddForce(force);
  }

  protected override void OnDeath()
  {
    base.OnDeath();
  }

  public override void Kill()
  {
    base.Kill();
  }

  protected override void CooldownAttack()
  {
    AnimateMonster((int)Monster.NewState.EnteringCooldown);
  }
}
