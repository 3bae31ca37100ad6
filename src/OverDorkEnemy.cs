using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives the boss's animation, movement, sounds, effects and ray shot, and raises events for the
/// boss UI and camera.
/// </summary>
public class OverDorkEnemy : MonoBehaviour 
{
  public static event EventHub.SimpleIntTransmitter OnBattleCry;
  public static event EventHub.SimpleTransmitter OnDead;
  public static event EventHub.SimpleTransmitter OnBossSpawn;
  public static event EventHub.SimpleIntTransmitter OnChangeBossState;

  public static event EventHub.Vector3Transmitter OnYellowBossStartCharge;

  float _speed;

  OverDorkBrain _brain;
  OverDorkSensorModule _sensor;

  protected GameObject Joe;
  float _attackRange;

  int _bossMode;
  float _distanceFromJoe = 100f;

  public float Speed = 0.02f;
  public float SpeedMultiplier = 1f;

  public int MaxRage = 1000;
  public int MaxHealth = 3000;
  /// <summary>
  /// Percentage of MaxHealth the boss may lose in the open stage before hiding.
  /// </summary>
  public int DamageThresholdPercentage = 40;

  public int RayGunDamage = 1000;
  public float AttackCooldown = 10;
  public float AttackRangeMin = 10;
  public float AttackRangeMax = 20;
  public float DeathRayChargeTime = 10;

  public Animator AnimatorController;

  public Transform FiringPosition;
  public EnemyBullet RailGunBullet;
  ObjectPooler _bossBulletPool;

  public ParticleSystem Particle0;
  public ParticleSystem Particle1;
  public ParticleSystem Particle2;
  public ParticleSystem Particle3;

  public GameObject ChainExplosions;

  /// <summary>
  /// Animation state names indexed by the methods below; reordering this array changes which clip
  /// each action plays.
  /// </summary>
  readonly string[] _animations = new string[] {
    "BossWalk",
    "BossIdle",
    "BossAttackStart",
    "BossAttackLoop",
    "BossAttackStop",
    "BossOpen",
    "BossOpenPart2",
    "BossOpenIdle",
    "BossOpenShoot",
    "BossOpenHit",
    "BossOpenDead",
    "BossClose",
    "BossMouth",
    "BossHit",
    "BossInterHit"
  };

  int _battleCryType;

  SpriteRenderer[] _spriteElements;
  List<IndexedSpriteRenderer> _indexedSpriteElements;

  float _ypos = 100;
   [HideInInspector]
  public int SubLayer; 
  [HideInInspector]
  public int Index;
  public Transform HeightOffsetGO;
  protected float HeightOffset;

  bool _isReavealedBefore;

  public float YPos
  {
    get
    {
      return _ypos;
    }
    set
    {
      _ypos = value + HeightOffset;
    }
  }

  void OnEnable()
  {
    WeaponChargeEffect(false);

    if (OnBossSpawn != null)
    {
      OnBossSpawn();
    }

    // With an invalid range the minimum is used instead of calling Random.Range with reversed
    // bounds.
    _attackRange = AttackRangeMax > AttackRangeMin ? UnityEngine.Random.Range(AttackRangeMin, AttackRangeMax) : AttackRangeMin;

    // On the first enable _brain is still null because Start has not run; Start performs the first
    // Init.
    if (_brain != null)
    {
      Reset();
    }
    // Paired with the unsubscribe in OnDisable so a pooled boss does not collect duplicate
    // handlers.
    OverDorkBrain.OnBossRayGunCharge += ChargingDeathRay;
  }

  void SortMansters()
  {
    // Depth follows the height marker, so a higher position sits further back; multiplied by 10 to
    // space it apart.
    transform.position = new Vector3(transform.position.x, transform.position.y, (HeightOffset + 6) * 10);
  }

  void OnDisable()
  {
    OverDorkBrain.OnBossRayGunCharge -= ChargingDeathRay;
  }

  void Awake()
  {
  }

  // Use this for initialization
	void Start () 
	{
    _brain = GetComponent<OverDorkBrain>();
    _sensor = GetComponent<OverDorkSensorModule>();

    // Needs a CharacterControl in the scene; without one this throws.
    Joe = FindObjectOfType<CharacterControl>().gameObject;

    Reset();
    InitBulletPool();
	}

  void InitBulletPool()
  {
    _bossBulletPool = GetComponent<ObjectPooler>();
    // Two ray bullets are pooled so one can be in flight while another fires.
    _bossBulletPool.InsertPool(RailGunBullet, 2);
  }
	
	// Update is called once per frame
	void Update () 
	{
    CheckDistanceFromJoe();
    // Refreshed every frame before sorting so depth follows the current height.
    HeightOffset = HeightOffsetGO.position.y;
    SortMansters();

#if UNITY_EDITOR
    if (Input.GetKeyDown(KeyCode.N))
    {
      Die();
    }
#endif
	}

  void Reset()
  {
    _brain.Init(MaxHealth, MaxRage, Speed, SpeedMultiplier, AttackCooldown, DeathRayChargeTime, DamageThresholdPercentage);
  }

  public void ApplyDamage(int value)
  {
    _sensor.ApplyDamageToBrain(value);
  }

  protected virtual void CheckDistanceFromJoe()
  {
    // Planar distance using only x and y; z depth does not affect the range check.
    _distanceFromJoe = Mathf.Sqrt((transform.position.x - Joe.transform.position.x) * (transform.position.x - Joe.transform.position.x) +
      (transform.position.y - Joe.transform.position.y) * (transform.position.y - Joe.transform.position.y));

    // One of the two range sensors is sent every frame, not only when the state changes.
    if (_attackRange > _distanceFromJoe)
    {
      _sensor.InAttackRange();
    }
    else
    {
      _sensor.OutOfAttackRange();
    }
  }

  public void StartMove()
  {
    AnimatorController.Play(_animations[0]);
    SoundManager.PlaySoundFx("Boss_Wheels_Loop");
  }

  public void Move()
  {
    // Moves left at Speed times SpeedMultiplier times 50 per second: 0.02 times 1 times 50 is 1
    // unit per second.
    transform.Translate(new Vector3((-1) * SpeedMultiplier * Speed * 50 * Time.deltaTime, 0, 0));
  }

  public void EndMove()
  {
    AnimatorController.Play(_animations[1]);
  }

  public void BeginAttack()
  {
    CustomUnitySingleton<CameraShakeV2>.Instance.Shake(0.2f, 0.1f);
    AnimatorController.Play(_animations[2]);

    if (OnBattleCry != null)
    {
      OnBattleCry(_battleCryType);
      // Cycles the battle cry type 0, 1, 2, but only advances while someone listens to
      // OnBattleCry.
      _battleCryType++;
      if (_battleCryType > 2)
      {
        _battleCryType = 0;
      }
    }
  }

  public void EndAttack()
  {
    AnimatorController.Play(_animations[4]);
  }

  public void Idle()
  {
    AnimatorController.Play(_animations[1]);
  }

  public void GetHit()
  {
    AnimatorController.Play(_animations[13]);
  }

  public void OpenTrap()
  {
    SoundManager.PlaySoundFx("Boss_Revealed_Hatch_Open");
    // The reveal song plays only on the first hatch opening in this object's lifetime; re-enabling
    // does not reset it.
    if (!_isReavealedBefore)
    {
      _isReavealedBefore = true;
      SoundManager.PlaySoundFx("Boss_Revealed_Song_And_Speech");
    }

    AnimatorController.Play(_animations[5]);

    if (OnChangeBossState != null)
    {
      OnChangeBossState(1);
    }
  }

  public void CloseTrap()
  {
    SoundManager.PlaySoundFx("Boss_Revealed_Hatch_Open");
    AnimatorController.Play(_animations[11]);

    if (OnChangeBossState != null)
    {
      OnChangeBossState(2);
    }
  }

  public void ChargeWeapon()
  {
    WeaponChargeEffect(true);

    SoundManager.PlaySoundFx("Boss_Laser_Charge");

    if (OnYellowBossStartCharge != null)
    {
      OnYellowBossStartCharge(FiringPosition.position);
    }
  }

  public void EndChargeWeapon()
  {
    WeaponChargeEffect(false);
  }

  void ChargingDeathRay(float currentCharge, float maxCharge)
  {
    // Speed runs from -0.5 with no charge to -5.5 at full charge, so particles move inward faster;
    // with a max charge of 0 this divides by zero.
    Particle1.startSpeed = -((1f - ((maxCharge - currentCharge) / maxCharge)) * 5 + 0.5f);
  }

  public void FireWeapon()
  {
    AnimatorController.Play(_animations[8]);
    SoundManager.PlaySoundFx("Boss_Laster_Shoot");

    ShootRay();
  }

  public void ShootRay()
  {
    Type bulletType = RailGunBullet.GetType();
    // Pool lookup uses the prefab's runtime type, which must match what InsertPool registered.
    GameObject bullet = _bossBulletPool.GetPooledObject(bulletType);

    bullet.transform.position = FiringPosition.position;
    bullet.SetActive(true);

    EnemyBullet enemyBullet = bullet.GetComponent<EnemyBullet>();
    enemyBullet.FinalDamage = RayGunDamage;

    // Vector points from the player to the muzzle, so the negative force below pushes the bullet
    // toward the player.
    Vector3 direction = new Vector3(FiringPosition.position.x - Joe.transform.position.x,
      FiringPosition.position.y - Joe.transform.position.y,
      FiringPosition.position.z - Joe.transform.position.z);
    direction.Normalize();
    Vector2 force = new Vector2(direction.x, direction.y);
    force *= -500.0f;
    bullet.GetComponent<Rigidbody2D>().AddForce(force);
  }

  public void GetHitOpen()
  {
    AnimatorController.Play(_animations[9]);
  }

  public void WeaponChargeEffect(bool isCharging)
  {
    Particle1.enableEmission = isCharging;
    Particle2.enableEmission = isCharging;
    Particle3.enableEmission = isCharging;
  }

  public void GetInterHit()
  {
    AnimatorController.Play(_animations[14]);
  }

  public void OpenIdle()
  {
    AnimatorController.Play(_animations[7]);
  }

  public void Die()
  {
    SoundManager.PlaySoundFx("BossDie");
    ChainExplosions.SetActive(true);
    AnimatorController.Play(_animations[10]);

    if (OnDead != null)
    {
      OnDead();
    }
  }
  public void SortMonster()
  {
    // Lower positions get larger sorting orders and draw in front; the stored per-sprite index
    // keeps part order within the monster.
    SubLayer = (int)(_ypos * -1000);
    for (int i = 0; i < _spriteElements.Length; i++)
    {
      if (_spriteElements[i].sortingLayerName != "Monsters")
        continue;
      // Relies on both lists sharing indices, so GetMonsterSpriteIndexes must run over the same
      // array first.
      _spriteElements[i].sortingOrder = SubLayer + _indexedSpriteElements[i].Index;
    }
  }

  public void GetMonsterSpriteIndexes()
  {
    for (int i = 0; i < _spriteElements.Length; i++)
    {
      IndexedSpriteRenderer newIndexedSprite = new IndexedSpriteRenderer
      {
        Sr = _spriteElements[i],
        Index = _spriteElements[i].sortingOrder
      };
      _indexedSpriteElements.Add(newIndexedSprite);
    }
  }
}
