/*
 * Translates hits, range changes, attack timing and healing on a monster into calls on the
 * MonsterBrain on the same object. Damage and healing go straight to the brain's health methods.
 * Every other event is one of the string constants below, passed to Brain.SensorTriggered. Brain
 * is looked up once in Awake, so each method needs that component present.
 */
using UnityEngine;

public class MonsterSensorModule : MonoBehaviour 
{
  public const string DIE = "justDiedSensor";
  public const string DEARMORIZE = "deArmorizedSensor";
  public const string DEHATIFY = "deHatifySensor";

  public const string HIT_SENSOR = "hitSensor";
  public const string HIT_HEAD_SENSOR = "headHitSensor";
  public const string IN_ATTACK_RANGE = "inAttackRangeSensor";
  public const string OUT_OF_ATTACK_RANGE = "outOfAttackRangeSensor";
  public const string DEPLOY_READY = "deployReadySensor";
  public const string ATTACK_CD_PASSED = "AtackCDPassedSensor";
  public const string ATTACK_CD = "AtackCDSensor";

  public const string STOP_HOPPING = "StopHopping";
  public const string DROPEGG = "DropEggSensor";

  public const string STUNNED = "Stun";

  protected MonsterBrain Brain;

	// Use this for initialization
  protected virtual void Awake() 
  {
    // Subclasses that override Awake must call base.Awake, or Brain stays null and every method
    // here throws.
    Brain = GetComponent<MonsterBrain>();
	}

  private void Start()
  {
    
  }
  
	// Update is called once per frame
	void Update () 
  {
	}

  public virtual void ApplyDamageToBrainFlashless(int value)
  { 
    Brain.TakeDamageFlashless(value);
  }

  public virtual void ApplyDamageToBrain(int value)
  { 
    Brain.TakeDamage(value);
  }

  public virtual void ApplyDamageToHead(int value)
  { 
    // Head hits count double: a value of 15 is applied as 30.
    Brain.TakeDamage(value * 2);
  }

  public virtual void ApplyDebuff(CustomDataTypes.StatusEffect debuff)
  {
    // The enum member's name becomes the sensor string, so renaming a StatusEffect member changes
    // what the brain receives.
    Brain.SensorTriggered(debuff.ToString());
  }

  public virtual void HitHead()
  { 
    Brain.SensorTriggered(HIT_HEAD_SENSOR);

    // Enemy_Hit_3 plays if either of the first two checks passes. Each later check is tried only
    // after the earlier ones fail, and Enemy_Hit_1 is the fallback.
    if (MyTools.GetChance(60))
    {
      SoundManager.PlaySoundFx("Enemy_Hit_3");
    }
    else if (MyTools.GetChance(15))
    {
      SoundManager.PlaySoundFx("Enemy_Hit_3");
    }
    else if (MyTools.GetChance(15))
    {
      SoundManager.PlaySoundFx("Enemy_Hit_2");
    }
    else
    {
      SoundManager.PlaySoundFx("Enemy_Hit_1");
    }
  }

  public virtual void Hit()
  {
    Brain.SensorTriggered(HIT_SENSOR);
  }

  public void InAttackRange()
  {
    Brain.SensorTriggered(IN_ATTACK_RANGE);
  }

  public void OutOfAttackRange()
  {
    Brain.SensorTriggered(OUT_OF_ATTACK_RANGE);
  }

  public void DoneDeployingAttack()
  {
    Brain.SensorTriggered(DEPLOY_READY);
  }

  public void StartAttackCooldown()
  {
    Brain.SensorTriggered(ATTACK_CD);
  }
 
  public void RestoreHealth(int val)
  {
    Brain.RestoreHealth(val);
  }

  public void StopHopping()
  {
    Brain.SensorTriggered(STOP_HOPPING);
  }


}
