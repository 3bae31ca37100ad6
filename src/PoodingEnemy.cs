/*
 * Melee enemy on EnemyScript that sets its own seven animation clip names and damages the player
 * through SendMessage when an attack starts. It turns its shadow off on death or kill and back on
 * whenever it is enabled.
 */
using UnityEngine;

public class PoodingEnemy : EnemyScript 
{
  public GameObject Shadow;
  protected override void OnEnable()
  {
    base.OnEnable();

    Shadow.SetActive(true);
  }

  // Use this for initialization
  protected override void Start() 
  {
    base.Start();

    Animations[0] = "PoodingtonWalk";
    Animations[1] = "PoodingtonHit";
    Animations[2] = "PoodingtonAttack";
    Animations[3] = "PoodingtonDie";
    Animations[4] = "PoodingtonHit";
    Animations[5] = "PoodingtonAttack";
    Animations[6] = "PoodingtonHit";    
  }
  
  // Update is called once per frame
  protected override void Update() 
  {
    base.Update();
  }

  protected override void StartAttack()
  {
    base.StartAttack();
    // CalculateDamage runs first so the message carries this attack's damage. Slots 1, 4 and 6
    // share the hit clip, and slots 2 and 5 share the attack clip.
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
