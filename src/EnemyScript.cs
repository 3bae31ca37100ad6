/*
 * Drives one pooled enemy on screen: a MonsterBrain raises state events, and this component
 * answers them with animation, movement, knockback, thrown hat and armor, stun and flash effects.
 * Input flows the other way through MonsterSensorModule, which receives damage, healing, debuffs,
 * range changes against the Joe object, and deploy and cooldown notices. OnEnable resets the enemy
 * for reuse and subscribes to the brain and God.OnNuke, and OnDisable removes those subscriptions.
 * A death reports OnKilled and OnDied once and plays the dying animation; five seconds later the
 * object deactivates and raises OnRemoved.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour
{
    public delegate void SimpleEnemyTransmitter(EnemyScript e);

	/// <summary>
	/// Seconds between OnDeath and the automatic Deactivate done by CheckCLeanUpAfterDeath.
	/// </summary>
	private const float DeathTimeCleanUp = 5.0f;

	/// <summary>
	/// Static, so one subscriber hears every enemy's death; OnDeath raises it once per death, with
	/// no argument.
	/// </summary>
	public static event EventHub.SimpleTransmitter OnDied;

    public int MaxHealth = 100;
	public bool IsArmored = false;
    public int MaxArmor = 100;
    /// <summary>
    /// Value given to Brain.DamageReduction while the health buff lasts; CheckBuffs sets it back to
    /// 0 when that buff expires.
    /// </summary>
    public float BuffedDamageReduction = 0.5f;
    public float BaseSpeed = 0.01f;
    public float BaseAttackTime = 1.0f;
	/// <summary>
	/// Range for FinalSpeedVariation, rolled on each enable: a random value between x and y when x
	/// &lt; y, otherwise x. Movement and animation speed are multiplied by it, so a (0,0) range
	/// leaves the enemy standing still.
	/// </summary>
	public Vector2 BaseSpeedVariation;
	protected float FinalSpeedVariation = 0f;
	
	public Vector2 BaseDamage;
	protected int FinalDamage = 0;
	
    public float DamageModifier = 1.0f;
    public float MovementSpeedMultiplier = 1.0f;
    public float AttackSpeedMultiplier = 1.0f;

    public float AttackRangeMin = 10.0f;
    public float AttackRangeMax = 20.0f;
    /// <summary>
    /// Picked once in Start between AttackRangeMin and AttackRangeMax. Start runs only once per
    /// object, so a pooled enemy keeps the same range on every reuse.
    /// </summary>
    private float _attackRange = 0;

    public float SpeedIncrease = 1.5f;
    public float DamageIncrease = 1.5f;
    public float HealthIncrease = 1.5f;
    public float BuffDuration = 5.0f;
    protected bool IsSpeedBuffed = false;
    private float _speedBuffCounter = 0;
    private bool _isDamageBuffed = false;
    private float _damageBuffCounter = 0;
    private bool _isHealthBuffed = false;
    private float _healthBuffCounter = 0;

    public GameObject BuffIcon;
    public SpriteRenderer BuffStat;

    public GameObject SpeedBuffParticle;
    public GameObject DamageBuffParticle;
    public GameObject ArmorBuffParticle;
    public GameObject BurnParticle;
    private bool _isBurning = false;
    /// <summary>
    /// Whole seconds of burn left. BurnCoroutine lowers it by one per tick, and ApplyBurnDuration
    /// can reset it while a burn is running.
    /// </summary>
    private int _burnDebuffDurationTimer = 0;
    private float _baseBurnDamage = 0.0f;
    private float _burnDebuffDPS = 0.0f;    

    public ParticleSystem StunEffect;

    public GameObject Hat;
    public GameObject ThrowAwayHat;
    private Vector3 _initialHatPosition;
    private Quaternion _initialHatRotation;

    public GameObject[] ArmorPieces;
    public GameObject[] ThrowAwayArmorPieces;
    private Vector3[] _armorPiecesPosition;
    private Quaternion[] _initialarmorPiecesRotation;

	public Sprite[] BuffSprites;

    float _distanceFromJoe = 100.0f;
    public float FLashTime = 1.0f;
	public float DeployAnimationDuration;
	
	public bool IsFlying;

	private float _deathTimerCleanUp;
	
	private bool _isDead;
	
	private SpriteRenderer[] _spriteElements;
	private System.Collections.Generic.List<IndexedSpriteRenderer> _indexedSpriteElements;

	[HideInInspector]
	public int SubLayer;
	[HideInInspector]
	public int Index;
	
	/// <summary>
	/// Screen-depth key used by SortMansters and SortMonster. It is set through YPos, which adds
	/// HeightOffset, or by IncrementYPos, which adds 0.1 without it.
	/// </summary>
	private float _ypos;

    public Transform HeightOffsetGO;
    protected float HeightOffset;

    protected MonsterSensorModule Sensor;
    protected MonsterBrain Brain;

    protected GameObject Joe;

    public Animator Ani;
    [HideInInspector]
    protected string[] Animations = new string[7] { "Move", "GetHit", "Attack", "Die", "Stunned", "PrepareAttack", "EnterCooldown" };

    public Material FlashMaterial;
	private Material _normalMaterial;
	public SpriteRenderer[] FlashableSprites;
	private float _flashTimeCounter;


    protected ObjectPooler ObjPool;
	/// <summary>
	/// The getter returns the stored sum, so assigning 2 with HeightOffset 0.5 reads back as 2.5.
	/// </summary>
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

	/// <summary>
	/// Called with this enemy once, from OnDeath, and then cleared, so subscribers such as a wave
	/// are dropped after the death report.
	/// </summary>
	public SimpleEnemyTransmitter OnKilled = null;
    /// <summary>
    /// Raised by Deactivate just before the object is disabled.
    /// </summary>
    public SimpleEnemyTransmitter OnRemoved = null;

    protected virtual void Awake() 
    {
        Brain = GetComponent<MonsterBrain>();
        Sensor = GetComponent<MonsterSensorModule>();
		
		
		// Only the first flashable sprite's material is cached; FlashMonsters and
		// ResetEnemyMaterial put that one material back on all flashable sprites.
		if(FlashableSprites.Length > 0)
		{
			_normalMaterial = FlashableSprites[0].material;
		}		
		// Includes inactive children. GetMonsterSpriteIndexes records each renderer's starting
		// sortingOrder in the same order, and SortMonster relies on that when it pairs the two
		// lists by index.
		_spriteElements = GetComponentsInChildren<SpriteRenderer>(true);
		_indexedSpriteElements = new System.Collections.Generic.List<IndexedSpriteRenderer>();
		GetMonsterSpriteIndexes();
		
		
		// Starting local poses of the hat and armor pieces, used by ResetHelmet and
		// ResetOtherArmor to put the thrown copies back in place.
		_initialHatPosition = Hat.transform.localPosition;
		_initialHatRotation = Hat.transform.localRotation;

		_armorPiecesPosition = new Vector3[ArmorPieces.Length];
		_initialarmorPiecesRotation = new Quaternion[ArmorPieces.Length];
		for (int n = 0; n < ArmorPieces.Length; n++)
		{
			_armorPiecesPosition[n] = ArmorPieces[n].transform.localPosition;
			_initialarmorPiecesRotation[n] = ArmorPieces[n].transform.localRotation;
		}
    }

    protected virtual void Start()
    {
        Joe = FindObjectOfType<CharacterControl>().gameObject;
        _attackRange = AttackRangeMax > AttackRangeMin ? Random.Range(AttackRangeMin, AttackRangeMax) : AttackRangeMin;
        BuffIcon.SetActive(false);
    }

    public void ReferToObjectPool(ObjectPooler o)
    {
        ObjPool = o;
    }
    /// <summary>
    /// With BaseDamage (10, 20), DamageModifier 1.5 and a roll of 14, FinalDamage is 21; a damage
    /// buff of 1.5 then makes it 31, since each step truncates to int. When x &gt;= y the roll is
    /// skipped and x is used.
    /// </summary>
    public void CalculateDamage()
    {
        var damage = (BaseDamage.x >= BaseDamage.y) ? (BaseDamage.x) : (Random.Range(BaseDamage.x, BaseDamage.y));
        FinalDamage = (int)(DamageModifier * damage);

        if (_isDamageBuffed)
            FinalDamage = (int)(FinalDamage * DamageIncrease);
    }

    protected virtual void OnEnable() 
    {
		FinalSpeedVariation = (BaseSpeedVariation.x < BaseSpeedVariation.y ) ? Random.Range (BaseSpeedVariation .x , BaseSpeedVariation.y ) : BaseSpeedVariation .x ;

        // Runs on every activation, so a reused enemy passes MaxHealth, BaseSpeed, armor and
        // attack time to the brain again.
        Brain.Initialize(MaxHealth, BaseSpeed, IsArmored, MaxArmor, BaseAttackTime);
        GetComponent<Rigidbody2D>().isKinematic = true;
        // A death's makeKinematic still pending outlives deactivation; cancelled so that a reused
        // enemy does not fall.
        CancelInvoke("makeKinematic");
        
        gameObject.transform.rotation = Quaternion.identity; 
		
		HeightOffset = HeightOffsetGO.position.y;		
		SortMansters();
		
        // The buff flags are not cleared here, but with the counters at 0, CheckBuffs turns off
        // any flag still set on the first frame.
        DispelBuffs();
		
        God.OnNuke += Kill;
        Brain.OnDeArmorize += LoseArmor;
        Brain.OnDeHatify += LoseHat;
        Brain.OnPlayAnimation += AnimateMonster;
        Brain.OnTimeToDie += OnDeath;
        Brain.OnAttack += StartAttack;
        Brain.OnDeploy += StartDeploy;
        Brain.OnSetSpeed += SpeedChanged;
        Brain.OutOfAttackRange += CancelDeploy;
        Brain.OnMove += Move;
        Brain.OnStartMove += StartMove;
        Brain.OnGetHit += GetHit;
        Brain.OnCooldown += CooldownAttack;
        Brain.OnStartCharge += StartCharge;
        Brain.OnCharge += Charge;
        Brain.OnChargeStop += ChargeImpact;
        Brain.OnChargeRecover += RecoverFromCharge;
        Brain.OnChargeHit += ChargeHitJoe;
        Brain.OnStartHop += StartHop;
        Brain.OnHop += Hoppadoo;
        Brain.OnHopHit += HitHop;
        Brain.OnTakeDamage += TookDamage;
        Brain.OnStunned += BeginStun;
        Brain.OnStunEnd += EndStun;
        Brain.OnFlyAwayInShame += FlyAwayInShame;
        Brain.OnDropEgg += DropEgg;

        // These calls match no running coroutine, so a burn or flash from the previous life is not
        // stopped here; the burn flag, material and particle are reset directly instead.
        StopCoroutine(BurnCoroutine());
        StopCoroutine(FlashMonsters());
        ResetEnemyMaterial();
        _isBurning = false;
        BurnParticle.SetActive(false);
    }
    private void ResetEnemyMaterial()
    {
        for (var i = 0; i < FlashableSprites.Length; ++i)
        {
            FlashableSprites[i].material = _normalMaterial;
        }
    }

    public void AddArmor(bool hasArmor)
    {
        IsArmored = hasArmor;
        ResetArmor();

    }
    private void ResetArmor()
    {
        ResetHelmet();
        ResetOtherArmor();
    }
    private void ResetOtherArmor()
    {
        if (IsArmored)
        {
            for (int n = 0; n < ArmorPieces.Length; n++)
            {
                ArmorPieces[n].SetActive(true);
                ThrowAwayArmorPieces[n].GetComponent<Rigidbody2D>().isKinematic = true;
                ThrowAwayArmorPieces[n].SetActive(false);

                ThrowAwayArmorPieces[n].transform.localPosition = _armorPiecesPosition[n];
                ThrowAwayArmorPieces[n].transform.localRotation = _initialarmorPiecesRotation[n];
            }
        }
        else
        {
            for (int n = 0; n < ArmorPieces.Length; n++)
            {
                ThrowAwayArmorPieces[n].SetActive(false);
                ArmorPieces[n].SetActive(false);
            }
        }
    }
    private void ResetHelmet()
    {
        if (IsArmored)
        {
            Hat.SetActive(true);
            ThrowAwayHat.SetActive(false);
            ThrowAwayHat.GetComponent<Rigidbody2D>().isKinematic = true;
            ThrowAwayHat.transform.localPosition = _initialHatPosition;
            ThrowAwayHat.transform.localRotation = _initialHatRotation;
        }
        else
        {
            Hat.SetActive(false);
            ThrowAwayHat.SetActive(false);
        }
    }

    private void DispelBuffs()
    {
        StunEffect.enableEmission = false;
        SpeedBuffParticle.SetActive(false);
        DamageBuffParticle.SetActive(false);
        ArmorBuffParticle.SetActive(false);
        _speedBuffCounter = 0;
        _damageBuffCounter = 0;
        _healthBuffCounter = 0;
    }
    protected virtual void OnDisable() 
    {
		// Removed before the Brain check so the nuke subscription ends even when Brain has been
		// destroyed, in which case the brain handlers are left as they are.
		God.OnNuke -= Kill;
		if (!Brain) 
		{
			return;
		}
		
        Brain.OnDeArmorize -= LoseArmor;
        Brain.OnDeHatify -= LoseHat;
        Brain.OnPlayAnimation -= AnimateMonster;
        Brain.OnTimeToDie -= OnDeath;
        Brain.OnAttack -= StartAttack;
        Brain.OnDeploy -= StartDeploy;
        Brain.OnSetSpeed -= SpeedChanged;
        Brain.OutOfAttackRange -= CancelDeploy;
        Brain.OnMove -= Move;
        Brain.OnStartMove -= StartMove;
        Brain.OnGetHit -= GetHit;
        Brain.OnCooldown -= CooldownAttack;
        Brain.OnStartCharge -= StartCharge;
        Brain.OnCharge -= Charge;
        Brain.OnChargeStop -= ChargeImpact;
        Brain.OnChargeRecover -= RecoverFromCharge;
        Brain.OnChargeHit -= ChargeHitJoe;
        Brain.OnStartHop -= StartHop;
        Brain.OnHop -= Hoppadoo;
        Brain.OnHopHit -= HitHop;
        Brain.OnTakeDamage -= TookDamage;
        Brain.OnStunned -= BeginStun;
        Brain.OnStunEnd -= EndStun;
        Brain.OnFlyAwayInShame -= FlyAwayInShame;
        Brain.OnDropEgg -= DropEgg;
		
		
		// Clearing the death state lets a pooled enemy be killed again after its next enable.
		_deathTimerCleanUp = 0;
		_isDead = false;
    }

    protected virtual void Update()
    {
        CheckDistanceFromJoe();
        CheckBuffs();
		CheckCLeanUpAfterDeath();		
    }
	
	private void CheckCLeanUpAfterDeath()
	{
		if(!_isDead){
			return;
		}
		
		// Counts only after OnDeath; after DeathTimeCleanUp seconds, Deactivate raises OnRemoved
		// and disables the object.
		_deathTimerCleanUp += Time.deltaTime;
		
		if(_deathTimerCleanUp >= DeathTimeCleanUp)
		{
			_isDead = false;
			Deactivate();
		}
	}
	
	protected virtual void SortMansters()
	{
		// With HeightOffset 1 and YPos 2.5, z becomes (1 + 6) * 10 + 2.5 = 72.5.
		transform.position = new Vector3(transform.position.x, transform.position.y, (HeightOffset + 6) * 10 + YPos);
	}

    void CheckBuffs()
    {

        // Expiry of any one buff hides all three buff particles, even if another buff is still
        // running. Only the health buff's expiry resets Brain.DamageReduction.
        if (IsSpeedBuffed)
        {
            _speedBuffCounter -= Time.deltaTime;
            if (_speedBuffCounter < 0)
            {
                IsSpeedBuffed = false;
                SpeedBuffParticle.SetActive(false);
                DamageBuffParticle.SetActive(false);
                ArmorBuffParticle.SetActive(false);
            }
        }
        if (_isDamageBuffed)
        {
            _damageBuffCounter -= Time.deltaTime;
            if (_damageBuffCounter < 0)
            {
                _isDamageBuffed = false;
                SpeedBuffParticle.SetActive(false);
                DamageBuffParticle.SetActive(false);
                ArmorBuffParticle.SetActive(false);
            }
        }
        if (_isHealthBuffed)
        {
            _healthBuffCounter -= Time.deltaTime;
            if (_healthBuffCounter < 0)
            {
                _isHealthBuffed = false;
                SpeedBuffParticle.SetActive(false);
                DamageBuffParticle.SetActive(false);
                ArmorBuffParticle.SetActive(false);
                Brain.DamageReduction = 0.0f;
            }
        }
    }
    protected virtual void CheckDistanceFromJoe()
    {
        // Distance in the x-y plane only, ignoring z. With an attack range of 15, a distance of 12
        // calls InAttackRange, while exactly 15 counts as out of range.
        _distanceFromJoe = Mathf.Sqrt(((transform.position.x - Joe.transform.position.x) * (transform.position.x - Joe.transform.position.x)) + ((transform.position.y - Joe.transform.position.y) * (transform.position.y - Joe.transform.position.y)));

        if (_attackRange > _distanceFromJoe)
            Sensor.InAttackRange();
        else
            Sensor.OutOfAttackRange();
    }

    #region Events

    /// <summary>
    /// Goes through the sensor and then OnHit, which gives knockback and a hit sound. Burn ticks
    /// call ApplyDamageToBrainFlashless directly and so skip OnHit.
    /// </summary>
    public void ApplyDamage(int value)
    {
        Sensor.ApplyDamageToBrain(value);
        OnHit();
    }

    public void RestoreHealth(int value)
    {
        Sensor.RestoreHealth(value);
    }

    public void OnHit()
    {
        KnockBack();
        Sensor.Hit();
        // Each branch is tried only after the ones above it fail, and Enemy_Hit_1 plays when all
        // four checks fail.
        if (MyTools.GetChance(40))
            SoundManager.PlaySoundFx("Enemy_Hit_3");
        else if (MyTools.GetChance(30))
            SoundManager.PlaySoundFx("Enemy_Hit_4");
        else if (MyTools.GetChance(30))
            SoundManager.PlaySoundFx("Enemy_Hit_2");
        else if (MyTools.GetChance(30))
            SoundManager.PlaySoundFx("Enemy_Hit_5");
        else
            SoundManager.PlaySoundFx("Enemy_Hit_1");
    }

    public void DoneDeploying()
    {
        Sensor.DoneDeployingAttack();
    }

    public void StartAttackCooldown()
    {
        Sensor.StartAttackCooldown();
    }

    #endregion


    #region Debuffs
    public void ApplyDebuff(CustomDataTypes.StatusEffect debuff)
    {
        Sensor.ApplyDebuff(debuff);

        // The sensor hears every debuff; only Burn has a local effect here.
        switch (debuff)
        {
            case CustomDataTypes.StatusEffect.Burn:
                {
                    Burn();
                }
                break;
            default:
                {
                    //do noting
                }
                break;
        }
    }
    public void ApplyBurnDuration(int burnDuration)
    {
        _burnDebuffDurationTimer = burnDuration;
    }

    public void ApplyBurnDamage(float burnDamagedps)
    {
        _burnDebuffDPS = burnDamagedps;
    }
    public void ApplyBurnDamageBase(int burnDamageBase)
    {
        _baseBurnDamage = burnDamageBase;
    }
    private void Burn()
    {
        // A new burn while one is running does not restart it. The running loop keeps reading the
        // duration and damage fields, so later Apply calls still change it.
        if (_isBurning)
            return;
        else
        {
            StopCoroutine(BurnCoroutine());
            _isBurning = true;
            StartCoroutine(BurnCoroutine());
        }
    }
    IEnumerator BurnCoroutine()
    {
        var ticks = 0;
        BurnParticle.SetActive(true);
        while (_isBurning)
        {
            ticks++;
            // Damage comes after the wait, so the first tick lands one second after the burn
            // starts. With duration 3, base 4 and dps 1.5, the burn deals three ticks of
            // CeilToInt(6) = 6.
            yield return new WaitForSeconds(1.0f);
            Sensor.ApplyDamageToBrainFlashless((Mathf.CeilToInt(_baseBurnDamage * _burnDebuffDPS)));
            _burnDebuffDurationTimer--;
            if (_burnDebuffDurationTimer <= 0)
            {
                _isBurning = false;
            }            
        }

        BurnParticle.SetActive(false);
    }
    #endregion

    #region Events

    protected virtual void OnDeath()
    {		
		// Stays set until OnDisable; CheckCLeanUpAfterDeath also uses it to time the deactivation.
		if (_isDead) return;
		_isDead = true;
		
        if (OnKilled != null)
            OnKilled(this);

        if(OnDied != null)
            OnDied();

        // OnKilled is cleared after firing, and a second Kill (nuke plus wave kill) returns above,
        // so the same enemy is not reported twice.
        OnKilled = null;		
		
        AnimateMonster((int)Monster.NewState.Dying);

		// After 0.2 s, makeKinematic sets isKinematic to false, handing the body to the physics
		// engine; OnEnable sets it back to true.
		Invoke ("makeKinematic", 0.2f);
    }
	
	void makeKinematic()
	{
		GetComponent<Rigidbody2D> ().isKinematic = false;
	}

    /// <summary>
    /// Subscribed to God.OnNuke while enabled, so an override here changes what a nuke does.
    /// </summary>
    public virtual void Kill()
    {
        OnDeath();
    }
    void InstaKill()
    {
        Kill();
    }

    protected virtual void KnockBack()
    {
        // Pushes along +x, the opposite of Move, which translates along -x.
        transform.Translate(0.1f, 0, 0);
    }
    protected virtual void StartAttack()
    {
        AnimateMonster((int)Monster.NewState.Attacking);
        StartAttackCooldown();
    }
	
	protected virtual void StartDeploy()
	{
		AnimateMonster((int)Monster.NewState.PreparingAttack);
		// Finishes the deploy after DeployAnimationDuration seconds, unless the brain reports out
		// of range first and CancelDeploy drops the pending call.
		Invoke ("DoneDeploying", DeployAnimationDuration);
	}
	
	protected virtual void CancelDeploy()
	{
		CancelInvoke ("DoneDeploying");
	}

    protected virtual void GetHit()
    {
        AnimateMonster((int)Monster.NewState.GettingHit);
    }
   
    /// <summary>
    /// The hooks below are empty, so the matching brain events do nothing for the base enemy unless
    /// a subclass overrides them.
    /// </summary>
    protected virtual void CooldownAttack() { }

    protected virtual void StartCharge() { }

    protected virtual void Charge() { }

    protected virtual void ChargeImpact() { }

    protected virtual void RecoverFromCharge() { }

    protected virtual void ChargeHitJoe() { }

    protected virtual void StartHop() { }

    protected virtual void Hoppadoo() { }

    protected virtual void HitHop() { }

    protected virtual void FlyAwayInShame() { }

    protected virtual void DropEgg() { }

    protected virtual void Move()
    {
        // With Brain.Speed 0.01, multiplier 1, variation 1.2 and a 0.02 s frame, the step is 0.01
        // * 1.2 * 0.02 * 20 = 0.0048 units left; a speed buff of 1.5 makes it 0.0072.
        if (IsSpeedBuffed)
            transform.Translate(-Brain.Speed * SpeedIncrease * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 20f, 0, 0);
        else
            transform.Translate(-Brain.Speed * MovementSpeedMultiplier * FinalSpeedVariation * Time.deltaTime * 20f, 0, 0);
    }

    protected virtual void StartMove()
    {
        AnimateMonster((int)Monster.NewState.Moving);
    }

    protected virtual void LoseHat()
    {
        // Enemies without armor pieces ignore this event; for them, LoseArmor throws the hat
        // instead.
        if (ArmorPieces.Length <= 0)
            return;

        ThrowHat();
    }

    protected virtual void LoseArmor()
    {
        if (ArmorPieces.Length <= 0)
        {
            ThrowHat();
        }
        else
        {
            // Here the hat stays on and only the pieces are thrown.
            ThrowArmor();
        }
    }
    private void ThrowArmor()
    {

        // ThrowAwayArmorPieces is indexed in step with ArmorPieces, so it needs at least as many
        // entries.
        for (int n = 0; n < ArmorPieces.Length; n++)
        {
            ArmorPieces[n].SetActive(false);
            ThrowAwayArmorPieces[n].GetComponent<Rigidbody2D>().isKinematic = false;
            ThrowAwayArmorPieces[n].SetActive(true);
            ThrowAwayArmorPieces[n].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(100f, 200f), Random.Range(300f, 500f)));
            ThrowAwayArmorPieces[n].GetComponent<Rigidbody2D>().AddTorque(Random.Range(-200, 200));
        }
    }
    private void ThrowHat()
    {
        SoundManager.PlaySoundFx("pop");
        Hat.SetActive(false);
        ThrowAwayHat.SetActive(true);
        ThrowAwayHat.GetComponent<Rigidbody2D>().isKinematic = false;
        ThrowAwayHat.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(50f, 100f), Random.Range(50f, 100f)));
        ThrowAwayHat.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-200, 200));
    }

    protected virtual void AnimateMonster(int a)
    {
        Ani.Play(Animations[a]);
    }

    protected virtual void ForceAnimate(string ani)
    {
        Ani.Play(ani);
    }

    protected virtual void SpeedChanged(float factor)
    {
        // Animator speed follows the brain's factor scaled by the same multiplier and variation
        // that Move uses, so animation pace matches walking pace.
        Ani.speed = factor * MovementSpeedMultiplier * FinalSpeedVariation;
    }

    protected virtual void BeginStun()
    {
        StunEffect.enableEmission = true;
    }

    protected virtual void EndStun()
    {
        StunEffect.enableEmission = false;
    }
    protected virtual void TookDamage()
    {
        // Both materials are needed for the swap; without either, hits show no flash.
        if (FlashMaterial == null)
            return;
        if(_normalMaterial == null)
            return;

        _flashTimeCounter = 0;
		
		StopCoroutine(FlashMonsters());
        // Each hit starts another flash coroutine, and each one restores the normal material 0.1 s
        // after its own start.
        StartCoroutine(FlashMonsters());
		
    }
	IEnumerator FlashMonsters()
	{
        for (int i = 0; i < FlashableSprites.Length; ++i)
        {
		    FlashableSprites[i].material = FlashMaterial;
        }
		yield return new WaitForSeconds(0.1f);
        for(int i = 0; i < FlashableSprites.Length; ++i)
        {
		    FlashableSprites[i].material = _normalMaterial;
        }
	}

    public virtual void Deactivate()
    {
        // Listeners are told while the object is still active; SetActive(false) then runs
        // OnDisable, which unsubscribes and clears the death state.
        if (OnRemoved != null)
            OnRemoved(this);

        gameObject.SetActive(false);
    }
    #endregion
	
	public void SortMonster()
	{		
		// Lower enemies draw on top: _ypos 1.25 gives SubLayer -1250, so a sprite whose starting
		// order was 3 gets -1247, above an enemy at 1.5 whose same sprite gets -1497.
		SubLayer = (int)(_ypos* -1000);
		
		for (var i = 0; i < _spriteElements.Length; i++)
		{
			var s = _spriteElements[i];
			if(s.sortingLayerName != "Monsters")
				continue;
			
			// Adds the starting order captured in Awake, not the current one, so repeated sorting
			// does not accumulate.
			s.sortingOrder = SubLayer + _indexedSpriteElements[i].Index;
		}
	}
	
	public void GetMonsterSpriteIndexes()
	{
		foreach(var s in _spriteElements)
		{
			var indexedSr = new IndexedSpriteRenderer
			{
				Sr = s,
				Index = s.sortingOrder

			};
			_indexedSpriteElements.Add(indexedSr);
		}
	}
	
	public void IncrementYPos()
	{
		_ypos += 0.1f;	
	}

    public virtual void Buff(int val)
    {
        // Every buff refreshes all three timers, so a new buff of any kind also extends a buff
        // already running.
        _speedBuffCounter = BuffDuration;
        _damageBuffCounter = BuffDuration;
        _healthBuffCounter = BuffDuration;

        // Values past the end of the sprite list use its last sprite; with three sprites, val 5
        // shows sprite 2.
        if(val < BuffSprites.Length)
            BuffStat.sprite = BuffSprites[val];
        else
            BuffStat.sprite = BuffSprites[BuffSprites.Length-1];

        switch (val)
        {
            case 0:
                {
                    SpeedBuffParticle.SetActive(true);
                    IsSpeedBuffed = true;
                    break;
                }
            case 1:
                {
                    DamageBuffParticle.SetActive(true);

                    _isDamageBuffed = true;
                    break;
                }
            case 2:
                {
                    ArmorBuffParticle.SetActive(true);

                    _isHealthBuffed = true;
                    RestoreHealth(MaxHealth);
                    Brain.DamageReduction = BuffedDamageReduction;
                    break;
                }
            // Any value above 2 gets the same armor buff as 2: full health and
            // BuffedDamageReduction until the health timer runs out.
            default:
                {
                    ArmorBuffParticle.SetActive(true);

                    _isHealthBuffed = true;
                    RestoreHealth(MaxHealth);
                    Brain.DamageReduction = BuffedDamageReduction;
                    break;
                }
        }
    }

}
