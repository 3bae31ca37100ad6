/*
 * Holds a monster's health, armour, speed and post-enable grace timer, and owns its StandardFSM.
 * It relays events to other components through public delegate fields, each invoked only when set.
 * Initialize sets the stats, and OnEnable calls Reset to restore them. Start creates the FSM;
 * Update ticks it and advances the grace timer. Damage drains armour first and spills any excess
 * into health. It then refreshes the health bar, raises health events and sends named sensor
 * strings to the FSM's current state for death, armour loss and half-armour loss.
 */
using UnityEngine;

public class MonsterBrain : MonoBehaviour
{
    /// <summary>
    /// Created in Start, so it is null during the first OnEnable; Reset checks for that.
    /// </summary>
    private StandardFSM _fsm;
    private MonsterSensorModule _sensor;

    // Hp & Damage stuff
    private float _maxHealth;
    private float _maxArmor;
    private float _health;
    private float _armor;
    private bool _isArmored;
    /// <summary>
    /// Latches each armour milestone so its sensor fires once; Initialize clears them, Reset does
    /// not.
    /// </summary>
    private bool _deArmorized = false;
    private bool _deHatified = false;
    /// <summary>
    /// Fraction removed from each hit: 0.25 on a hit of 10 removes (int)2.5 = 2, dealing 8.
    /// </summary>
    internal float DamageReduction = 0;

    // Summatives:
    [HideInInspector]
    public float BaseAttackTime;
    [HideInInspector]
    public bool IsCharger;
    [HideInInspector]
    public bool IsHoper;
    [HideInInspector]
    public bool IsBomber;

    // delegates
    public delegate void BasicMessageDelegate();
    public delegate void PlayAnimDelegate(int val);
    public delegate void SetFloatDelegate(float val);
    public delegate void DoubleFloatDelegate(float val1, float val2);

    public HealthBarController HealthBarController;

    [HideInInspector]
    public float BaseSpeed;
    [HideInInspector]
    public float Speed;

    public PlayAnimDelegate OnPlayAnimation;
    public BasicMessageDelegate OnTimeToDie;
    public BasicMessageDelegate OnAttack;
    public BasicMessageDelegate OnDeArmorize;
    public BasicMessageDelegate OnDeHatify;
    public BasicMessageDelegate OnDeploy;
    public SetFloatDelegate OnSetSpeed;
    public BasicMessageDelegate OutOfAttackRange;
    public BasicMessageDelegate OnMove;
    public BasicMessageDelegate OnStartMove;
    public BasicMessageDelegate OnGetHit;
    public BasicMessageDelegate OnCooldown;
    public BasicMessageDelegate OnTakeDamage;
    public EventHub.DoubleIntTransmitter OnModifiedHealthTo;
    public BasicMessageDelegate OnStunned;
    public BasicMessageDelegate OnStunEnd;
    public DoubleFloatDelegate OnHealthChangedTo;

    public BasicMessageDelegate OnStartCharge;
    public BasicMessageDelegate OnCharge;
    public BasicMessageDelegate OnChargeStop;
    public BasicMessageDelegate OnChargeRecover;
    public BasicMessageDelegate OnChargeHit;

    public BasicMessageDelegate OnStartHop;
    public BasicMessageDelegate OnHop;
    public BasicMessageDelegate OnHopHit;

    public BasicMessageDelegate OnDropEgg;
    public BasicMessageDelegate OnFlyAwayInShame;
    
    public static event EventHub.SimpleTransmitter OnEnemyHit;

    /// <summary>
    /// Seconds since Reset; damage is ignored until this reaches one second, and only Reset zeroes
    /// it, so the grace period follows each enable rather than each hit.
    /// </summary>
    private float _invicibirity = 0;
    private float _invicibirityDuration = 1;

    //debuffs
    [HideInInspector]
    public int BaseBurnDamage;

    void OnEnable()
    {
        Reset();       
    }

  void OnDisable()
  {
    
  }


    /// <summary>
    /// Leaves the grace timer and FSM alone; Reset handles those.
    /// </summary>
    public void Initialize(int maxHealth, float speed, bool isArmored, float armor, float baseAttackTime = 1)
    {
        _maxHealth = maxHealth;
        _isArmored = isArmored;
        _maxArmor = armor;
        _health = maxHealth;
        _armor = armor;
        BaseSpeed = speed;
        Speed = BaseSpeed;
        BaseAttackTime = baseAttackTime;
        _deArmorized = false;
        _deHatified = false;
    }

    public void Reset()
    {
        _invicibirity = 0;
        _health = _maxHealth;
        _armor = _maxArmor;
        Speed = BaseSpeed;
        // Both stat restores use the values from the most recent Initialize.
        if (_fsm != null) _fsm.Reset();
    }

	void Awake ()
	{
		
	}
    
	// Use this for initialization
	void Start ()
	{
	    _fsm = new StandardFSM(this);
	    _sensor = GetComponent<MonsterSensorModule>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    _fsm.UpdateStates();

	    _invicibirity += Time.deltaTime;
	}

    public void SensorTriggered(string sensor)
    {
        // The current FSM state decides what the named sensor means.
        _fsm.CurrentState.SensorTriggered(sensor);
    }

    public void PlayAnim(int ani)
    {
       if(OnPlayAnimation != null) OnPlayAnimation(ani);
    }

    public void Die()
    {
        if(OnTimeToDie != null) OnTimeToDie();
    }

    public void TakeDamage(int value)
    {
        if(OnTakeDamage != null) OnTakeDamage();
        // These events and BaseBurnDamage update before the grace check, so they fire even on hits
        // that deal nothing.
        if (OnEnemyHit != null) OnEnemyHit();

        BaseBurnDamage = value;

        if(_invicibirity < _invicibirityDuration) return;

        // run!
        if (_isArmored)
        {
            // hurt armor!
            if (_armor > 0)
            {
                // The reduction is truncated: for 7 at 0.5, (int)3.5 = 3 is removed and 4 is
                // dealt.
                _armor -= value - (int)(value * DamageReduction);
                if (_armor < 0)
                {
                    // Armour 3, hit 10, no reduction: armour becomes -7, health loses the other 7.
                    _health += _armor; // armor is negative! so adding it means subtracting
                    _armor = 0;
                }
            }
            else
            {
                _health -= value - (int)(value * DamageReduction);
            }            
            
        }
        else
        {
            _health -= value - (int)(value * DamageReduction);
        }
        // Armoured monsters show combined values: health 50/100 with armour 0/50 displays 50/150,
        // one third.
        if(_isArmored) HealthBarController.TookDamage((_health + _armor) / (_maxHealth + _maxArmor));
        else HealthBarController.TookDamage(_health/_maxHealth);


        // Casting to int truncates fractional health for listeners.
        if (OnModifiedHealthTo != null)
        {
            if(_isArmored)
                OnModifiedHealthTo((int)(_health + _armor), (int)(_maxHealth + _maxArmor));
            else
                OnModifiedHealthTo((int)(_health), (int) (_maxHealth));
        }
   

        // dead?
        if (_health <=0)
        {
            // Death goes through the FSM, but the method keeps running, so the armour milestones
            // can still fire on the killing hit.
            SensorTriggered("justDiedSensor");
        }

        if (OnHealthChangedTo != null)
        {
            OnHealthChangedTo(_health, _maxHealth);
        }

        // Armored aimals:

        if (!_isArmored) return;

        // de Armorized?
        if (_deArmorized) return;
        // Zero armour also passes the half-armour test below, so one big hit can fire both
        // sensors, armour first.
        if (_armor <= 0)
        {
            SensorTriggered("deArmorizedSensor");
            _deArmorized = true;
            DeArmorize();
        }

        // de Hatified?
        if (_deHatified) return;
        // With _maxArmor 10 this fires once armour is 5 or less.
        if (_armor <= (_maxArmor/2))
        {
            SensorTriggered("deHatifySensor");
            _deHatified = true;
            DeHatify();
        }
    }

    /// <summary>
    /// Same damage path as TakeDamage without OnTakeDamage, OnEnemyHit, BaseBurnDamage or
    /// OnModifiedHealthTo.
    /// </summary>
    public void TakeDamageFlashless(int value)
    {        

        if (_invicibirity < _invicibirityDuration) return;

        // run!
        if (_isArmored)
        {
            // hurt armor!
            if (_armor > 0)
            {
                _armor -= value - (int)(value * DamageReduction);
                if (_armor < 0)
                {
                    _health += _armor; // armor is negative! so adding it means subtracting
                    _armor = 0;
                }
            }
            else
            {
                _health -= value - (int)(value * DamageReduction);
            }

        }
        else
        {
            _health -= value - (int)(value * DamageReduction);
        }
        if (_isArmored) HealthBarController.TookDamage((_health + _armor) / (_maxHealth + _maxArmor));
        else HealthBarController.TookDamage(_health / _maxHealth);

        // dead?
        if (_health <= 0)
        {
            SensorTriggered("justDiedSensor");
        }

        if (OnHealthChangedTo != null)
        {
            OnHealthChangedTo(_health, _maxHealth);
        }

        // Armored aimals:

        if (!_isArmored) return;

        // de Armorized?
        if (_deArmorized) return;
        if (_armor <= 0)
        {
            SensorTriggered("deArmorizedSensor");
            _deArmorized = true;
            DeArmorize();
        }

        // de Hatified?
        if (_deHatified) return;
        if (_armor <= (_maxArmor / 2))
        {
            SensorTriggered("deHatifySensor");
            _deHatified = true;
            DeHatify();
        }
    }

    private void DeHatify()
    {
        if(OnDeHatify != null) OnDeHatify();
    }

    private void DeArmorize()
    {
        if (OnDeArmorize != null) OnDeArmorize();
    }

    public void Attack()
    {
        if (OnAttack != null) OnAttack();
    }

    public void DeployAttack()
    {
        if (OnDeploy != null) OnDeploy();
    }

    public void CooldownAttack()
    {
        if (OnCooldown != null) OnCooldown();
    }


    public void CancelDeployAttack()
    {
        if (OutOfAttackRange != null) OutOfAttackRange();
    }

    public void SetSpeed(float factor)
    {
        // Scales BaseSpeed rather than Speed, so repeated calls don't compound.
        Speed = BaseSpeed*factor;
        if(OnSetSpeed != null) OnSetSpeed(factor);
    }

    public void Move()
    {
        if(OnMove != null)OnMove();
    }

    public void BeginStun()
    {
        // The Monster.NewState.Stunned value doubles as the animation index.
        PlayAnim((int)Monster.NewState.Stunned); // stun anim number
        if(OnStunned != null) OnStunned();
    }

    public void EndStun()
    {
        if(OnStunEnd != null) OnStunEnd();
    }

    public void StartCharge()
    {
        if(OnStartCharge != null) OnStartCharge();
    }

    public void ChargeAttack()
    {
        if(OnCharge != null) OnCharge();
    }

    public void ChargeStop()
    {
        if(OnChargeStop != null) OnChargeStop();
    }

    public void ChargeRecover()
    {
        if(OnChargeRecover != null) OnChargeRecover();
    }

    public void ChargeHitJoe()
    {
        if (OnChargeHit != null) OnChargeHit();
    }

    public void StartHop()
    {
        if (OnStartHop != null) OnStartHop();
    }

    public void Hop()
    {
        if (OnHop != null) OnHop();
    }

    public void HopHit()
    {
        if (OnHopHit != null) OnHopHit();
    }

    public void DropEgg()
    {
        if (OnDropEgg != null) OnDropEgg();
    }

    public void FlyAwayInShame()
    {
        if (OnFlyAwayInShame != null) OnFlyAwayInShame();
    }

    public void StartMove()
    {
        if (OnStartMove != null) OnStartMove();
    }

    public void GetHit()
    {
        if (OnGetHit != null) OnGetHit();
    }

    public void RestoreHealth(int val)
    {
        _health += val;
        // Healing is capped at _maxHealth; armour is not restored.
        if (_health > _maxHealth) _health = _maxHealth;
        if (_isArmored) HealthBarController.TookDamage((_health + _armor) / (_maxHealth + _maxArmor));
        else HealthBarController.TookDamage(_health / _maxHealth);
    }
}
