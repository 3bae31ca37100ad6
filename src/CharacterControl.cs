using UnityEngine;

/// <summary>
/// The player: a press charges the shot and the release fires the current weapon toward the
/// pointer. Monsters hurt him through ApplyDamage; health and steroid power-ups help him.
/// He takes no shot before the level-start weapon presentation ends, nor from a press on a power-up.
/// </summary>
public class CharacterControl : MonoBehaviour
{
	public static event EventHub.SimpleIntTransmitter OnAffectHealth;
	public static event EventHub.SimpleTransmitter OnDeath;
	public static event EventHub.SimpleFloatTransmitter OnChargeWeapon;
	public static event EventHub.JoeInitDelegte OnJoeInit;
	public static event EventHub.SimpleTransmitter OnBeginFire;
	public static event EventHub.SimpleTransmitter OnFiredBadlyTutorial;
	public static event EventHub.SimpleTransmitter OnFiredCorrectlyTutorial;

	public WeaponSystem Weapons;
	public GameObject Slash;

	/// <summary>
	/// Health at character level 1; each level above adds HealthIncreasePerLevel of it.
	/// </summary>
	public int MaxHealth = 100;
	public float HealthIncreasePerLevel = 0.25f;
	/// <summary>
	/// Seconds of holding that take the shot from no power to full power.
	/// </summary>
	public float ChargeTime = 1f;

	private int _maxHealth;
	private int _health;
	private bool _isDead;
	private bool _isLocked;
	private bool _isPresented;
	private int _powerUpPressFrame;
	private bool _isCoordLocked;
	private Vector3 _lockedCoordinates;
	private bool _isCharging;
	private float _power;

	private float _steroidTimer;
	private float _damageMultiplier = 1f;
	private float _damageReduction;
	private float _attackSpeed;

	void OnEnable()
	{
		EventHub.OnJoeGotSaved += Revive;
		PowerUpScript.OnCollectPowerUp += CollectPowerUp;
		EventHub.OnInitWeaponAnimEnd += EndPresentation;
		PowerUpScript.OnClickedPowerUp += PressPowerUp;
	}

	void OnDisable()
	{
		EventHub.OnJoeGotSaved -= Revive;
		PowerUpScript.OnCollectPowerUp -= CollectPowerUp;
		EventHub.OnInitWeaponAnimEnd -= EndPresentation;
		PowerUpScript.OnClickedPowerUp -= PressPowerUp;
	}

	void Start()
	{
		int level = CustomUnitySingletonPersistent<DataStorage>.Instance.persistentObject.Character.CurrentCharacterLevel;
		_maxHealth = MaxHealth + (int)(MaxHealth * HealthIncreasePerLevel * (level - 1));
		_health = _maxHealth;
		if (OnJoeInit != null)
		{
			OnJoeInit(_maxHealth, Weapons.SelectedWEaponsList, Weapons.WeaponIndex);
		}
	}

	void Update()
	{
		if (_steroidTimer > 0)
		{
			_steroidTimer -= Time.deltaTime;
			if (_steroidTimer <= 0)
			{
				_damageMultiplier = 1f;
				_damageReduction = 0f;
				_attackSpeed = 0f;
			}
		}

		if (_isDead || Time.timeScale <= 0)
		{
			return;
		}
		// A power-up hears its press before this Update, in the same frame.
		if (Input.GetMouseButtonDown(0) && !_isLocked && _isPresented && _powerUpPressFrame != Time.frameCount)
		{
			_isCharging = true;
			_power = 0;
			if (OnBeginFire != null)
			{
				OnBeginFire();
			}
		}
		if (!_isCharging)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			_power = Mathf.Clamp01(_power + Time.deltaTime * (1f + _attackSpeed) / ChargeTime);
			if (OnChargeWeapon != null)
			{
				OnChargeWeapon(_power);
			}
		}
		else
		{
			_isCharging = false;
			Fire();
		}
	}

	/// <summary>
	/// A shot released at full power is a crit. While the tutorials lock the aim, a release with
	/// the power between the two tutorial thresholds is a correct shot.
	/// </summary>
	private void Fire()
	{
		if (_isCoordLocked)
		{
			if (_power >= CustomDataTypes.TUTORIAL_PHASE_1_THRESHOLD && _power <= CustomDataTypes.TUTORIAL_PHASE_2_THRESHOLD)
			{
				if (OnFiredCorrectlyTutorial != null)
				{
					OnFiredCorrectlyTutorial();
				}
			}
			else if (OnFiredBadlyTutorial != null)
			{
				OnFiredBadlyTutorial();
			}
		}
		if (_power >= 1f)
		{
			Weapons.MakeNextHitACrit();
		}
		Weapons.SendJimsBuffsToWeapon(_damageMultiplier);
		Weapons.FireWeapon(_power, _isCoordLocked, _lockedCoordinates);
	}

	public void ApplyDamage(float damage)
	{
		if (_isDead)
		{
			return;
		}
		int amount = (int)(damage * (1f - _damageReduction));
		_health -= amount;
		if (OnAffectHealth != null)
		{
			OnAffectHealth(-amount);
		}
		if (_health > 0)
		{
			return;
		}
		_health = 0;
		_isDead = true;
		_isCharging = false;
		if (OnDeath != null)
		{
			OnDeath();
		}
	}

	public void PlaySlash()
	{
		// Switched off and on, so the slash plays from its start every time.
		Slash.SetActive(false);
		Slash.SetActive(true);
	}

	private void Revive()
	{
		int healed = _maxHealth - _health;
		_health = _maxHealth;
		_isDead = false;
		if (OnAffectHealth != null)
		{
			OnAffectHealth(healed);
		}
	}

	private void EndPresentation()
	{
		_isPresented = true;
	}

	private void PressPowerUp()
	{
		_powerUpPressFrame = Time.frameCount;
	}

	private void CollectPowerUp(PowerUpScript powerUp, Vector3 position)
	{
		// The tapped power-ups collect on the press itself, which is then no shot either.
		PressPowerUp();
		PowerUpHealth health = powerUp as PowerUpHealth;
		if (health != null && !_isDead)
		{
			int healed = Mathf.Min(health.Heal, _maxHealth - _health);
			_health += healed;
			if (OnAffectHealth != null)
			{
				OnAffectHealth(healed);
			}
		}
		PowerUpSteroids steroids = powerUp as PowerUpSteroids;
		if (steroids != null)
		{
			_steroidTimer = steroids.Duration;
			_damageMultiplier = 1f + steroids.Damage;
			_damageReduction = Mathf.Clamp01(steroids.DamageReduction);
			_attackSpeed = steroids.AttackSpeed;
		}
	}

	public void Lock()
	{
		_isLocked = true;
		_isCharging = false;
	}

	public void Unlock()
	{
		_isLocked = false;
	}

	public void LockToCoordinates(Vector3 coordinates)
	{
		_isCoordLocked = true;
		_lockedCoordinates = coordinates;
	}

	public void UnLockToCoordinates()
	{
		_isCoordLocked = false;
	}
}
