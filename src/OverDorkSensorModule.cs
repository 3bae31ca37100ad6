/*
 * Routes hits on the boss into OverDorkBrain. Body and head damage feed rage through Enrage, while
 * ApplyDamageToChump lowers health and sends CHUMP_BOSS_HIT_SENSOR. The string constants are the
 * sensor names the brain's state machine receives. _brain is fetched in Start, so these methods
 * need Start to have run.
 */
using UnityEngine;

public class OverDorkSensorModule : MonoBehaviour
{
  public const string DORK_BOSS_HIT_SENSOR = "DorkBossHitSensor";
  public const string DORK_BOSS_HIT_HEAD_SENSOR = "DorkBossHitHeadSensor";

  public const string CHUMP_BOSS_HIT_SENSOR = "ChumpBossHitSensor";

  public const string BOSS_DIE = "BossDie";
  public const string BOSS_ENRAGE = "BossEnrage";

  public const string BOSS_IN_RANGE = "BossInRage";
  public const string BOSS_OUT_OF_RANGE = "BossOutOfRage";

  public const string DORK_READY_ATTACK = "BossAttackCDReady";
  
  public const string DEATHRAY_CHARGED = "DeathRayReady";

  public const string TIME_TO_HIDE = "TimeToHide";

  OverDorkBrain _brain;
	// Use this for initialization
	void Start () 
	{
    _brain = GetComponent<OverDorkBrain>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

  public void ApplyDamageToBrain(int val)
  {
    _brain.Enrage(val);

    // metalCLang plays if the first roll passes and metalCLang2 if only the second does; otherwise
    // metalCLang3 plays.
    if (MyTools.GetChance(33))
    {
      SoundManager.PlaySoundFx("metalCLang");
    }
    else if (MyTools.GetChance(33))
    {
      SoundManager.PlaySoundFx("metalCLang2");
    }
    else
    {
      SoundManager.PlaySoundFx("metalCLang3");
    }
  }

  public void ApplyDamageToHead(int val)
  {
    // Head hits add double rage, so 50 becomes 100.
    _brain.Enrage(val * 2);
  }

  public void HitHead()
  { 
    _brain.SensorTriggered(DORK_BOSS_HIT_HEAD_SENSOR);

    if (MyTools.GetChance(33))
    {
      SoundManager.PlaySoundFx("Boss_Hit_1_Long");
    }
    else if (MyTools.GetChance(33))
    {
      SoundManager.PlaySoundFx("Boss_Hit_2_Long");
    }
    else
    {
      SoundManager.PlaySoundFx("Boss_Hit_3_Long");
    }
  }

  public void ApplyDamageToChump(int val)
  {
    // TakeDamage only lowers health in stage 1 while the boss is not invincible, but the hit
    // sensor is sent in every case.
    _brain.TakeDamage(val);
    _brain.SensorTriggered(CHUMP_BOSS_HIT_SENSOR);
  }

  public void InAttackRange()
  {
    _brain.SensorTriggered(BOSS_IN_RANGE);
  }

  public void OutOfAttackRange()
  {
    _brain.SensorTriggered(BOSS_OUT_OF_RANGE);
  }

  public void ApplyDebuff(CustomDataTypes.StatusEffect debuff)
  {
  }
}
