/*
 * Bends game time for hit feedback: a short full freeze when an enemy is hit or dies, and a
 * gradual slowdown and recovery that a crit may trigger. Freezes set Time.timeScale to 0 and are
 * undone in Update by counting unscaled time. Slowdowns run as coroutines that step timeScale, the
 * physics step and music pitch once per frame. _canMessWithTime and _slowDownPhase act as a lock
 * so only one slowdown sequence runs, and a freeze that ends mid-sequence keeps the lock held.
 */
using UnityEngine;
using System.Collections;

public class TimeControlManager : MonoBehaviour
{
	public float TimeFreezeAmountOnHit = 0.01f;
	public float TimeFreezeAfterDeathAmount = 0.01f;
	public float CamAmplitude = 0.15f;
	public float CamShakeTime = 0.15f;
	
	public float SlowDownCooldown = 1f; //prevents the top crit powerup from spamming the slowdown
	public float FreezeCooldown = 1f;
	
	public float SlowDownRate = 0.125f;
	public float SlowDownClamp = 0.2f;
	public float SlowDownDuration = 0.3f;
	public float SpeedUpRate = 0.3f;
	
	public int SlowDownChance = 5;
	public int SlowDownDurationArmaggeddon = 10;
	
	/// <summary>
	/// Both cooldown timers grow by unscaled time in Update, so they keep running during a freeze
	/// or a slowdown.
	/// </summary>
	private float _slowDownCooldownTimer;
	private float _freezeCooldownTimer;
	
	private float _unscaledTimeCounter;
	
	private float _slowDownAmount = 1f;
	private bool _isFrozen;
	
	private int _slowDownPhase;
	public bool _canMessWithTime;

	void OnEnable()
	{
		MonsterBrain.OnEnemyHit += TimeFreeze;
		EnemyScript.OnDied += TimeFreezeOnDeath;
		Weapon.OnCrit += CritRegistered;
		_isFrozen = false;
		_unscaledTimeCounter = 0f;
		
		_slowDownPhase = 0;
		_slowDownAmount = 1f;
		_canMessWithTime = true;
	}

	void OnDisable()
	{
		MonsterBrain.OnEnemyHit -= TimeFreeze;
		EnemyScript.OnDied -= TimeFreezeOnDeath;
		Weapon.OnCrit -= CritRegistered;
	}

	void TimeFreeze()
	{
		// With FreezeCooldown at 1, hits less than a second after the last freeze cause no new
		// freeze. Enemy deaths freeze without this check.
		if(_freezeCooldownTimer > FreezeCooldown)
		{
			_freezeCooldownTimer = 0f;
			_unscaledTimeCounter = 0f;
			_isFrozen = true;
			Time.timeScale = 0f;
		}
	}

	void TimeFreezeOnDeath()
	{
		CustomUnitySingleton<CameraShakeV2>.Instance.Shake(CamAmplitude, CamShakeTime);
		_unscaledTimeCounter = 0f;
		_isFrozen = true;
		Time.timeScale = 0f;
	}

	void CritRegistered()
	{
		if(_slowDownCooldownTimer <= SlowDownCooldown)
		{
			return;
		}
		_slowDownCooldownTimer = 0f;
		if(MyTools.GetChance(SlowDownChance))
			TimeDecay();
	}

	void TimeDecay()
	{
		// Only one slowdown or armageddon sequence may run; TimeHeal clears the lock again, and the
		// end of a freeze only when no sequence holds it.
		if (!_canMessWithTime) return;
		_canMessWithTime = false;
		_slowDownPhase = 1;

		SoundManager.PlaySoundFx("Hadouken");
		StartCoroutine(TimeSlowDown());
	}

    void SetPitch(float p)
    {
        var currentMusicObject = AudioController.GetCurrentMusic();
        if (currentMusicObject == null) return;
        var source = currentMusicObject.gameObject.GetComponent<AudioSource>();
        if (source == null) return;
        source.pitch = p;
    }

    IEnumerator TimeSlowDown()
	{
		while(_slowDownAmount > SlowDownClamp)
		{
			_slowDownAmount -= SlowDownRate;
			if(_slowDownAmount < SlowDownClamp)
				_slowDownAmount = SlowDownClamp;

			// Stepping down from 1 by 0.125 gives 0.875, 0.75 and so on down to 0.25, then clamps
			// to 0.2. That takes seven frames, and the physics step shrinks from 0.02 to 0.004 to
			// keep pace.
			Time.timeScale = _slowDownAmount;

		    SetPitch(Mathf.Clamp(_slowDownAmount, 0.65f, 1f));

			Time.fixedDeltaTime = _slowDownAmount * 0.02f;
			yield return new WaitForEndOfFrame();
		}

	    // WaitForSeconds counts scaled time, so 0.3 seconds at timeScale 0.2 lasts about 1.5 real
	    // seconds if nothing else changes timeScale.
	    yield return new WaitForSeconds(SlowDownDuration);
		StartCoroutine(TimeHeal());
	}

	IEnumerator TimeHeal()
	{
		// Runs until the amount passes 1 (0.2 + 0.3 steps gives 0.5, 0.8, 1.1), so one frame can
		// overshoot; the lines after the loop pin it back to 1 and the physics step to 0.02.
		while(_slowDownAmount <= 1f)
		{
			_slowDownAmount += SpeedUpRate;

			Time.timeScale = _slowDownAmount;

		    SetPitch(Mathf.Clamp(_slowDownAmount, 0.75f, 1f));

			Time.fixedDeltaTime = _slowDownAmount * 0.02f;
			yield return new WaitForEndOfFrame();
		}

		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
	    SetPitch(1f);
        _slowDownAmount = 1f;
		_slowDownPhase = 0;
		_canMessWithTime = true;

	}

	void Armaggeddon()
	{
		TimeDecayArmaggeddon();
	}

	void TimeDecayArmaggeddon()
	{
		if (!_canMessWithTime) return;
		_canMessWithTime = false;
		_slowDownPhase = 1;
		StartCoroutine(TimeSlowDownArmaggeddon());
	}

	IEnumerator TimeSlowDownArmaggeddon()
	{
		while(_slowDownAmount > SlowDownClamp)
		{
			_slowDownAmount -= SlowDownRate;
			if(_slowDownAmount < SlowDownClamp)
				_slowDownAmount = SlowDownClamp;

			Time.timeScale = _slowDownAmount;
            SetPitch(Mathf.Clamp(_slowDownAmount, 0.65f, 1f));

			Time.fixedDeltaTime = _slowDownAmount * 0.02f;
			yield return new WaitForEndOfFrame();
		}

		// SlowDownDurationArmaggeddon of 10 at timeScale 0.2 holds for about 50 real seconds
		// before TimeHeal starts.
		yield return new WaitForSeconds(SlowDownDurationArmaggeddon);
		StartCoroutine(TimeHeal());
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// Update keeps running while timeScale is 0, which is why the freeze is undone here using
		// unscaled time.
		TimeRestoreAfterDeath();
		TimeSlowDownCooldown();
		TimeFreezeCooldown();
	}

	void TimeFreezeCooldown()
	{
		_freezeCooldownTimer += Time.unscaledDeltaTime;
	}

	void TimeSlowDownCooldown()
	{
		_slowDownCooldownTimer += Time.unscaledDeltaTime;
	}

	void TimeRestoreAfterDeath()
	{
		if(_isFrozen)
		{
			_unscaledTimeCounter += Time.unscaledDeltaTime;
			// Both kinds of freeze end here, after TimeFreezeAfterDeathAmount unscaled seconds. If
			// a slowdown is running, timeScale stays at 1 until one of its coroutines writes the
			// next value.
			if(_unscaledTimeCounter > TimeFreezeAfterDeathAmount)
			{
				Time.timeScale = 1f;
				_isFrozen = false;
                _canMessWithTime = _slowDownPhase == 0;

			}
		}		
	}

	void TimeRestore()
	{
		if(_isFrozen)
		{
			_unscaledTimeCounter += Time.unscaledDeltaTime;
			if(_unscaledTimeCounter > TimeFreezeAmountOnHit)
			{
				Time.timeScale = 1f;
				_isFrozen = false;
                _canMessWithTime = true;

			}
		}		
	}
}
