/*
 * Holds the boss's health, rage, attack cooldown and ray charge, and hands every sensor string to
 * the current state of a BossFSM. States call back into the public methods here, which drive
 * OverDorkEnemy's animations and toggle IsInvincible; OverDorkEnemy calls Init with its inspector
 * values. BossStage gates damage: rage builds only in stage 0 and health falls only in stage 1.
 * ChangeBossMode switches stages while clearing rage, accumulated damage and the ray charge, and
 * the static events publish health, rage and ray progress.
 */
using UnityEngine;

public class OverDorkBrain : MonoBehaviour 
{
  public static event EventHub.DoubleIntTransmitter OnAffectBossRage;
  public static event EventHub.DoubleIntTransmitter OnAffectBossHealth;
  public static event EventHub.DoubleFloatTransmitter OnBossRayGunCharge;

  BossFSM _fsm;
  OverDorkEnemy _overDork;
  OverDorkSensorModule _sensor;
  
  float _speed;
  float _speedMultiplier;

  int _health;
  int _maxHealth;
  int _rage;
  int _maxRage;

  internal bool IsInvincible;

  float _attackCooldown;
  float _attackCooldownCounter;

  float _deathRayChargeTime;
  float _deathRayChargeCounter;

  float _damageThreshold;
  float _damageTaken;

  internal int BossStage;

	// Use this for initialization
	void Start () 
	{
    _overDork = GetComponent<OverDorkEnemy>();
    _sensor = GetComponent<OverDorkSensorModule>();

    _fsm = new BossFSM(this);
	}
	
	// Update is called once per frame
	void Update () 
	{
    _fsm.UpdateStates();
	}

  void OnEnable()
  {
    // On the first enable Start has not run yet, so _fsm is null and Reset does nothing; later
    // enables reset the state machine.
    Reset();
    ResetAttackCooldown();

    BossStage = 0;
  }

  void OnDisable()
  {
  }

  public void UpdateDorkAttackCooldown()
  {
    _attackCooldownCounter += Time.deltaTime;
    if (_attackCooldownCounter > _attackCooldown)
    {
      // This fires on every frame after the cooldown passes, until ResetAttackCooldown runs, as
      // StartAttack does.
      SensorTriggered(OverDorkSensorModule.DORK_READY_ATTACK);
    }
  }

  public void ResetAttackCooldown()
  {
    _attackCooldownCounter = 0;
  }

  public void Reset()
  {
    if (_fsm != null)
    {
      _fsm.Reset();
    }
  }

  public void SensorTriggered(string sensor)
  {
    // Needs Start to have created _fsm first.
    _fsm.CurrentState.SensorTriggered(sensor);
  }

  public void TakeDamage(int value)
  {

    if (IsInvincible)
    {
      return;
    }

    if (BossStage != 1)
    {
      return;
    }

    _health -= value;

    SoundManager.PlaySoundFx("Boss_Yellow_Guy_Hit");

    if (OnAffectBossHealth != null)
    {
      // Listeners get the new health before the death sensor is sent, and health can be reported
      // below zero.
      OnAffectBossHealth(_health, _maxHealth);
    }

    if (_health <= 0)
    {
      SensorTriggered(OverDorkSensorModule.BOSS_DIE);
    }

    _damageTaken += value;

    // _damageThreshold is a float, so 40 / 100 gives 0.4 and not 0. With MaxHealth 3000 the limit
    // is 1200. Once more than 1200 has been taken since the last ChangeBossMode, each further hit
    // sends TIME_TO_HIDE.
    float damageLimit = _maxHealth * (_damageThreshold / 100);
    if (_damageTaken > damageLimit)
    {
      SensorTriggered(OverDorkSensorModule.TIME_TO_HIDE);
    }
  }

  public void Enrage(int val)
  {
    if (IsInvincible)
    {
      return;
    }    

    if (BossStage != 0)
    {
      return;
    }    

    _rage += val;

    if (OnAffectBossRage != null)
    {
      OnAffectBossRage(_rage, _maxRage);
    }

    // Rage is not capped, so while the stage stays 0, each later call keeps sending BOSS_ENRAGE
    // until BeZen clears it.
    if (_rage >= _maxRage)
    {
      GoBatShit();
    }
  }

  public void GoBatShit()
  {
    SensorTriggered(OverDorkSensorModule.BOSS_ENRAGE);
  }

  public void BeZen()
  {
    _rage = 0;

    if (OnAffectBossRage != null)
    {
      OnAffectBossRage(0, _maxRage);
    }

  }

  public void Move()
  {
    _overDork.Move();
  }

  public void StartMoving()
  {
    SoundManager.PlaySoundFx("Boss_Entering_Scene");

    _overDork.StartMove();
    IsInvincible = true;
  }

  public void GoIntoIdle()
  {
    _overDork.Idle();
    IsInvincible = false;
  }

  public void Hit()
  {
    _overDork.GetHit();
    IsInvincible = false;
  }

  public void StartAttack()
  {
    SoundManager.PlaySoundFx("Boss_Battlecry");

    _overDork.BeginAttack();
    ResetAttackCooldown();
  }

  public void EndAttack()
  {
    _overDork.EndAttack();
  }

  public void OpenTrap()
  {
    _overDork.OpenTrap();
  }

  public void StartChargeDeathRay()
  {
    _overDork.ChargeWeapon();
    IsInvincible = false;
  }

  public void StopChargeDeathRay()
  {
    _overDork.EndChargeWeapon();
  }

  public void ChargeDeathRay()
  {
    // Progress is reported before this frame's time is added, so the reported value lags one frame
    // behind.
    if (OnBossRayGunCharge != null)
    {
      OnBossRayGunCharge(_deathRayChargeCounter, _deathRayChargeTime);
    }

    _deathRayChargeCounter += Time.deltaTime;
    // DEATHRAY_CHARGED keeps firing on every call until FireDeathRay or ResetDeathRay zeroes the
    // counter.
    if (_deathRayChargeCounter >= _deathRayChargeTime)
    {
      SensorTriggered(OverDorkSensorModule.DEATHRAY_CHARGED);
    }
  }

  public void FireDeathRay()
  {
    _overDork.FireWeapon();
    _overDork.EndChargeWeapon();
    ResetDeathRay();
  }

  public void ResetDeathRay()
  {
    _deathRayChargeCounter = 0;

    if (OnBossRayGunCharge != null)
    {
      OnBossRayGunCharge(_deathRayChargeCounter, _deathRayChargeTime);
    }
  }

  public void GoIntoOpenIdle()
  {
    _overDork.OpenIdle();
    IsInvincible = false;
  }

  public void OpenGetHit()
  {
    _overDork.GetHitOpen();
  }

  public void CloseTrap()
  {
    _overDork.CloseTrap();
  }

  public void Die()
  {
    _overDork.Die();
    IsInvincible = true;
  }

  public void ChangeBossMode(int mode)
  {
    // The boss stays invincible until a state calls a method that clears IsInvincible, such as
    // GoIntoIdle or Hit.
    IsInvincible = true;
    BossStage = mode;
    BeZen();
    _damageTaken = 0;
    ResetDeathRay();
  }

  public void Init(int maxHealth, int maxRage, float speed, float speedMultiplier, float attackCooldown, float deathRayChargeTime, int damageThresholdPercentage)
  {
    _maxHealth = maxHealth;
    _health = maxHealth;

    _maxRage = maxRage;

    _speed = speed;
    _speedMultiplier = speedMultiplier;

    _attackCooldown = attackCooldown;
    _attackCooldownCounter = 0;

    _deathRayChargeTime = deathRayChargeTime;
    _deathRayChargeCounter = 0;

    _damageThreshold = damageThresholdPercentage;
  }
}
