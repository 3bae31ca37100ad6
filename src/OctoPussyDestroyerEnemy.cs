/*
 * Melee enemy built on EnemyScript that fills the seven animation slots with its own clip names
 * and damages the player by message when an attack starts. It hides its shadow on death or kill
 * and shows it again whenever it is enabled.
 */
using UnityEngine;

public class OctoPussyDestroyerEnemy : EnemyScript 
{
  public GameObject Shadow;
  protected override void OnEnable()
  {
    base.OnEnable();

    Shadow.SetActive(true);
  }

	// Use this for initialization
	protected override void Start () 
  {
    base.Start();

    Animations[0] = "OctoPussyWalk";
    Animations[1] = "OctoPussyHit";
    Animations[2] = "OctoPussyAttack";
    Animations[3] = "OctoPussyDie";
    Animations[4] = "OctoPussyHit";
    Animations[5] = "OctoPussyWalk";
    Animations[6] = "OctoPussyWalk";    
	}
	
	// Update is called once per frame
  protected override void Update () 
  {
    base.Update();
	}

  protected override void StartAttack()
  {
    base.StartAttack();
    // FinalDamage is recomputed before it is sent. ApplyDamage is reached by name through
    // SendMessage, so the receiver's method name must match.
    CalculateDamage();
    Joe.SendMessage("ApplyDamage", FinalDamage); 

    SoundManager.PlaySoundFx("Slash2");
  }

  protected override void OnDeath()
  {
    base.OnDeath();

    Shadow.SetActive(false);

    if (MyTools.GetChance(15))
    {
      SoundManager.PlaySoundFx("Enemy_Hit_5");
    }
  }

  public override void Kill()
  {
    base.Kill();

    Shadow.SetActive(false);

    if (MyTools.GetChance(15))
    {
      SoundManager.PlaySoundFx("Enemy_Hit_5");
    }
  }
}
