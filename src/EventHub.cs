/*
 * Collects static events raised by gameplay, boss, tutorial, pickup and UI scripts, and re-raises
 * each one through a static event of its own, so listeners subscribe to EventHub alone. OnEnable
 * attaches one private relay method to each source event, and OnDisable detaches them again, so
 * relaying happens only while the component is enabled. Each relay checks its outgoing event for
 * null and passes its arguments on unchanged. Some relays are shared by several sources, as with
 * game over, the end of the crit tutorial and bounty collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventHub : MonoBehaviour
{
    /// <summary>
    /// Delegate shapes used by the relayed events. JoeInitDelegte and StringListTransmitter carry
    /// List references, so listeners receive the very List objects the sender passed in.
    /// </summary>
    public delegate void SimpleTransmitter();
    public delegate void SimpleFloatTransmitter(float val);
    public delegate void SimpleIntTransmitter(int val);
    /// <summary>
    /// Carries the win flag along with star and coin counts; both game-over sources match this
    /// shape, since both attach to the same relay.
    /// </summary>
    public delegate void GameOverDelegate(bool isWin, int stars, int coins);
    public delegate void SimpleBoolTransmitter(bool val);
    public delegate void JoeInitDelegte(int maxHealth, List<Weapon> weapons, int weaponIdx);
    public delegate void StringListTransmitter(List<string> unlockables);
    public delegate void DoubleIntTransmitter(int a, int b);
    public delegate void DoubleFloatTransmitter(float a, float b);
    public delegate void Vector3Transmitter(Vector3 vec);
    public delegate void BountyTransmitter(Vector3 pos, int amount);

    /// <summary>
    /// Outgoing events, raised only by the relay methods below. They are static, so one enabled
    /// EventHub serves every listener, while a second enabled instance would add its own handlers
    /// and relay each source event twice.
    /// </summary>
    public static event SimpleIntTransmitter OnJoeAffectHealth;
    public static event SimpleTransmitter OnJoeDeath;
    public static event SimpleFloatTransmitter OnChargeWeapon;
    public static event JoeInitDelegte OnJoeInit;
    public static event SimpleTransmitter OnBeginFire;
    public static event SimpleBoolTransmitter OnFire;
    public static event SimpleIntTransmitter OnChangeWeaponTo;
    public static event GameOverDelegate OnGameOver;
    public static event SimpleIntTransmitter OnMonsterInfo;
    public static event StringListTransmitter OnUnlockElements;
    public static event SimpleIntTransmitter OnWaveSpawned;
    public static event SimpleTransmitter OnBossSpawn;
    public static event SimpleIntTransmitter OnChangeBossState;
    public static event DoubleIntTransmitter OnAffectBossRage;
    public static event DoubleIntTransmitter OnAffectBossHealth;
    public static event DoubleFloatTransmitter OnBossRayGunCharge;
    public static event Vector3Transmitter OnYellowBossChargeWeapon;
    public static event DoubleIntTransmitter OnAffectDinoBossHealth;
    public static event Vector3Transmitter OnShootTutorial1Start;
    public static event Vector3Transmitter OnShootTutorial2Start;
    public static event SimpleTransmitter OnShootTutorial1End;
    public static event SimpleTransmitter OnShootTutorial2End;
    public static event SimpleTransmitter OnCritTutorialStart;
    public static event Vector3Transmitter OnCritTutorialShowHand;
    public static event SimpleTransmitter OnCritTutorialHit;
    public static event SimpleTransmitter OnCritEndTutorial;
    public static event SimpleTransmitter OnBombTutorialStart;
    public static event SimpleTransmitter OnBombTutorialEnd;
    public static event SimpleTransmitter OnSteroidTutorialStart;
    public static event SimpleTransmitter OnSteroidTutorialEnd;
    public static event BountyTransmitter OnCollectBounty;
    public static event SimpleTransmitter OnInitWeaponAnimEnd;
    public static event SimpleTransmitter OnSaveTimerOver;
    public static event SimpleTransmitter OnJoeGotSaved;
    public static event SimpleFloatTransmitter OnSaveMeTimerUpdate;

    /// <summary>
    /// Subscribing here and removing in OnDisable ties relaying to this component being enabled; a
    /// disabled hub forwards nothing, even though the source scripts keep raising their events.
    /// </summary>
    void OnEnable()
    {
        CharacterControl.OnAffectHealth += AffectHealth;
        CharacterControl.OnDeath += JoeDeath;
        CharacterControl.OnChargeWeapon += ChargeWeapon;
        CharacterControl.OnJoeInit += JoeInit;
        CharacterControl.OnBeginFire += BeginFire;
        Weapon.OnFire += FireWeapon;
        WeaponSystem.OnChangeWeaponTo += ChangeWeaponTo;
        LevelEventDirector.OnGameOver += GameOver;
        LevelEventDirector.OnMonsterInfoShow += ShowMonsterInfo;
        LevelEventDirector.OnUnlock += UnlockElements;
        LevelEventDirector.OnWaveSpawned += SpawnWave;


        // God.OnGameLose shares the GameOver relay with LevelEventDirector.OnGameOver, so both
        // reach listeners as OnGameOver.
        God.OnGameLose += GameOver;
        OverDorkBrain.OnAffectBossHealth += DamageBoss;
        OverDorkBrain.OnAffectBossRage += EnrageBoss;
        OverDorkBrain.OnBossRayGunCharge += ChargeDeathRay;
        OverDorkEnemy.OnBossSpawn += BossSpawned;
        OverDorkEnemy.OnChangeBossState += BossToggled;
        OverDorkEnemy.OnYellowBossStartCharge += YellowBossChargeWeapon;
        Bossosaurus.OnDinoBossAffectHealth += DinoBossAffectHealth;

        God.OnShootTutorial1Start += ShootTutorial1Start;
        God.OnShootTutorial2Start += ShootTutorial2Start;
        God.OnShootTutorial1End += ShootTutorial1End;
        God.OnShootTutorial2End += ShootTutorial2End;

        God.OnCritTutorialStart += StartCritTutorial;
        God.OnCritTutorialShowHand += ShowCritHand;
        // A hit on the tutorial spaceship reaches listeners as OnCritTutorialHit.
        SpaceshipTutorial.OnHit += HitSpaceShip;
        // The crit tutorial end arrives from two sources, SpaceshipTutorial.OnDie and
        // God.OnEndCritTutorial, and both come out as OnCritEndTutorial.
        SpaceshipTutorial.OnDie += EndCritTutorial;
        God.OnEndCritTutorial += EndCritTutorial;

        God.OnStartSteroidTutorial += StartSteroidTutorial;
        God.OnEndSteroidTutorial += EndSteroidTutorial;


        God.OnStartBombTutorial += StartBombTutorial;
        God.OnEndBombTutorial += EndBombTutorial;

        // Three pickup sources share CollectBounty, so OnCollectBounty listeners get only the
        // position and amount, not which source paid out.
        PowerUpCoins.GiveBounty += CollectBounty;
        PowerUpNickle.GiveBounty += CollectBounty;
        SpaceshipTutorial.GiveBounty += CollectBounty;

        //CurrentWeaponScript
        CurrentWeaponScript.OnInitWeaponAnimEnd += OnInitWeaponAnimEnding;

        // Save-me events: the timer running out, the rescue, and a float timer value on each
        // update are all forwarded.
        SaveCavemanScript.OnSaveTimerOver += SaveTimerOver;
        SaveCavemanScript.OnJoeGetsSaved += JoeGetsSaved;
        SaveCavemanScript.OnSaveMeTimerUpdate += OnSaveMeTimerUpdateLocal;
    }

    /// <summary>
    /// Must remove the same handlers OnEnable added; a static source event keeps any handler still
    /// attached after this component is disabled.
    /// </summary>
    void OnDisable()
    {
        CharacterControl.OnAffectHealth -= AffectHealth;
        CharacterControl.OnDeath -= JoeDeath;
        CharacterControl.OnChargeWeapon -= ChargeWeapon;
        CharacterControl.OnJoeInit -= JoeInit;
        CharacterControl.OnBeginFire -= BeginFire;
        Weapon.OnFire -= FireWeapon;
        WeaponSystem.OnChangeWeaponTo -= ChangeWeaponTo;
        LevelEventDirector.OnWaveSpawned -= SpawnWave;
        LevelEventDirector.OnGameOver -= GameOver;
        LevelEventDirector.OnMonsterInfoShow -= ShowMonsterInfo;
        LevelEventDirector.OnUnlock -= UnlockElements;
        LevelEventDirector.OnWaveSpawned -= SpawnWave;

        God.OnGameLose -= GameOver;
        OverDorkBrain.OnAffectBossHealth -= DamageBoss;
        OverDorkBrain.OnAffectBossRage -= EnrageBoss;
        OverDorkBrain.OnBossRayGunCharge -= ChargeDeathRay;
        OverDorkEnemy.OnBossSpawn -= BossSpawned;
        OverDorkEnemy.OnChangeBossState -= BossToggled;
        OverDorkEnemy.OnYellowBossStartCharge -= YellowBossChargeWeapon;
        Bossosaurus.OnDinoBossAffectHealth -= DinoBossAffectHealth;

        God.OnShootTutorial1Start -= ShootTutorial1Start;
        God.OnShootTutorial2Start -= ShootTutorial2Start;
        God.OnShootTutorial1End -= ShootTutorial1End;
        God.OnShootTutorial2End -= ShootTutorial2End;

        God.OnCritTutorialStart -= StartCritTutorial;
        God.OnCritTutorialShowHand -= ShowCritHand;
        SpaceshipTutorial.OnHit -= HitSpaceShip;
        SpaceshipTutorial.OnDie -= EndCritTutorial;
        God.OnEndCritTutorial -= EndCritTutorial;

        God.OnStartSteroidTutorial -= StartSteroidTutorial;
        God.OnEndSteroidTutorial -= EndSteroidTutorial;

        God.OnStartBombTutorial -= StartBombTutorial;
        God.OnEndBombTutorial -= EndBombTutorial;

        PowerUpCoins.GiveBounty -= CollectBounty;
        PowerUpNickle.GiveBounty -= CollectBounty;
        SpaceshipTutorial.GiveBounty -= CollectBounty;

        CurrentWeaponScript.OnInitWeaponAnimEnd -= OnInitWeaponAnimEnding;

        SaveCavemanScript.OnSaveTimerOver -= SaveTimerOver;
        SaveCavemanScript.OnJoeGetsSaved -= JoeGetsSaved;
        SaveCavemanScript.OnSaveMeTimerUpdate -= OnSaveMeTimerUpdateLocal;
    }

    /// <summary>
    /// Forwards current and maximum rage. The null check skips raising when no listener is
    /// attached, because invoking a null event throws NullReferenceException; every relay below
    /// follows this pattern.
    /// </summary>
    void EnrageBoss(int amount, int maxAmount)
    {
        if (OnAffectBossRage != null)
        {
            OnAffectBossRage(amount, maxAmount);
        }
    }

    /// <summary>
    /// Boss health is forwarded as given, so (40, 100) reaches listeners as (40, 100).
    /// </summary>
    void DamageBoss(int amount, int maxAmount)
    {
        if (OnAffectBossHealth != null)
        {
            OnAffectBossHealth(amount, maxAmount);
        }
    }

    /// <summary>
    /// Ray gun charge travels as a pair of floats, not ints.
    /// </summary>
    void ChargeDeathRay(float amount, float maxAmount)
    {
        if (OnBossRayGunCharge != null)
        {
            OnBossRayGunCharge(amount, maxAmount);
        }
    }

    /// <summary>
    /// Relays OverDorkEnemy.OnBossSpawn with no arguments.
    /// </summary>
    void BossSpawned()
    {
        if (OnBossSpawn!=null)
        {
            OnBossSpawn();
        }
    }

    /// <summary>
    /// Relays OverDorkEnemy.OnChangeBossState; the int state value passes through untouched.
    /// </summary>
    void BossToggled(int val)
    {
        if (OnChangeBossState!=null)
        {
            OnChangeBossState(val);
        }
    }

    /// <summary>
    /// The Vector3 from OverDorkEnemy.OnYellowBossStartCharge is passed on as is.
    /// </summary>
    void YellowBossChargeWeapon(Vector3 vec)
    {
        if (OnYellowBossChargeWeapon!=null)
        {
            OnYellowBossChargeWeapon(vec);
        }
    }

    /// <summary>
    /// The dino boss has its own health event, separate from OnAffectBossHealth, so a listener of
    /// one does not receive the other.
    /// </summary>
    void DinoBossAffectHealth(int currentHealth, int maxHealth)
    {
        if (OnAffectDinoBossHealth!=null)
        {
            OnAffectDinoBossHealth(currentHealth, maxHealth);
        }
    }

    /// <summary>
    /// Reached from both LevelEventDirector.OnGameOver and God.OnGameLose.
    /// </summary>
    void GameOver(bool isVictory, int stars, int coins)
    {
        if (OnGameOver != null)
        {
            OnGameOver(isVictory, stars, coins);
        }
    }

    void BeginFire()
    {
        if (OnBeginFire != null)
        {
            OnBeginFire();
        }
    }

    /// <summary>
    /// CurrentWeaponScript listens to OnChangeWeaponTo to swap its current-weapon image.
    /// </summary>
    void ChangeWeaponTo(int idx)
    {
        if (OnChangeWeaponTo != null)
        {
            OnChangeWeaponTo(idx);
        }
    }

    /// <summary>
    /// The crit flag from Weapon.OnFire is the single argument of OnFire.
    /// </summary>
    void FireWeapon(bool isCrit)
    {
        if (OnFire != null)
        {
            OnFire(isCrit);
        }
    }

    /// <summary>
    /// Forwards starting health, the weapon list and the selected weapon index in one call.
    /// </summary>
    void JoeInit(int maxHealth, List<Weapon> weapons, int weaponIdx)
    {
        if (OnJoeInit != null)
        {
            OnJoeInit(maxHealth, weapons, weaponIdx);
        }
    }

    /// <summary>
    /// HealthBarShake listens to OnJoeAffectHealth and shakes only for values of zero or less.
    /// </summary>
    void AffectHealth(int val)
    {
        if (OnJoeAffectHealth != null)
        {
            OnJoeAffectHealth(val);
        }
    }

    void JoeDeath()
    {
        if (OnJoeDeath != null)
        {
            OnJoeDeath();
        }
    }

    void ChargeWeapon(float power)
    {
        if (OnChargeWeapon != null)
        {
            OnChargeWeapon(power);
        }
    }

    /// <summary>
    /// The int from LevelEventDirector.OnMonsterInfoShow goes out as OnMonsterInfo.
    /// </summary>
    void ShowMonsterInfo(int type)
    {
        if (OnMonsterInfo != null)
        {
            OnMonsterInfo(type);
        }
    }

    void UnlockElements(List<string> unlockables)
    {
        if (OnUnlockElements != null)
        {
            OnUnlockElements(unlockables);
        }
    }

    /// <summary>
    /// The single int from LevelEventDirector.OnWaveSpawned is forwarded unchanged.
    /// </summary>
    void SpawnWave(int maxWaves)
    {
        if (OnWaveSpawned != null)
        {
            OnWaveSpawned(maxWaves);
        }
    }

    /// <summary>
    /// Both shooting-tutorial start events carry a Vector3, while their end events carry nothing.
    /// </summary>
    void ShootTutorial1Start(Vector3 vec)
    {
        if (OnShootTutorial1Start != null)
        {
            OnShootTutorial1Start(vec);
        }
    }

    void ShootTutorial2Start(Vector3 vec)
    {
        if (OnShootTutorial2Start != null)
        {
            OnShootTutorial2Start(vec);
        }
    }

    void ShootTutorial1End()
    {
        if (OnShootTutorial1End != null)
        {
            OnShootTutorial1End();
        }
    }

    void ShootTutorial2End()
    {
        if (OnShootTutorial2End != null)
        {
            OnShootTutorial2End();
        }
    }

    void StartCritTutorial()
    {
        if (OnCritTutorialStart != null)
        {
            OnCritTutorialStart();
        }
    }

    /// <summary>
    /// Forwards the Vector3 from God.OnCritTutorialShowHand.
    /// </summary>
    void ShowCritHand(Vector3 vec)
    {
        if (OnCritTutorialShowHand != null)
        {
            OnCritTutorialShowHand(vec);
        }
    }

    void HitSpaceShip()
    {
        if (OnCritTutorialHit != null)
        {
            OnCritTutorialHit();
        }
    }

    /// <summary>
    /// Reached from two sources, so listeners may receive OnCritEndTutorial more than once if both
    /// fire.
    /// </summary>
    void EndCritTutorial()
    {
        if (OnCritEndTutorial != null)
        {
            OnCritEndTutorial();
        }
    }

    void StartSteroidTutorial()
    {
        if (OnSteroidTutorialStart != null)
        {
            OnSteroidTutorialStart();
        }
    }

    void EndSteroidTutorial()
    {
        if (OnSteroidTutorialEnd != null)
        {
            OnSteroidTutorialEnd();
        }
    }

    void StartBombTutorial()
    {
        if (OnBombTutorialStart != null)
        {
            OnBombTutorialStart();
        }
    }

    void EndBombTutorial()
    {
        if (OnBombTutorialEnd != null)
        {
            OnBombTutorialEnd();
        }
    }

    /// <summary>
    /// Shared by PowerUpCoins, PowerUpNickle and SpaceshipTutorial.
    /// </summary>
    void CollectBounty(Vector3 pos, int amount)
    {
        if (OnCollectBounty != null)
        {
            OnCollectBounty(pos, amount);
        }
    }

    /// <summary>
    /// Relays CurrentWeaponScript.OnInitWeaponAnimEnd, which fires when the opening weapon
    /// presentation resumes play, under the same event name on EventHub.
    /// </summary>
    void OnInitWeaponAnimEnding()
    {
        if (OnInitWeaponAnimEnd != null)
        {
            OnInitWeaponAnimEnd();
        }
    }

    void SaveTimerOver()
    {
        if (OnSaveTimerOver != null)
        {
            OnSaveTimerOver();
        }
    }

    void JoeGetsSaved()
    {
        if (OnJoeGotSaved != null)
        {
            OnJoeGotSaved();
        }
    }

    /// <summary>
    /// Forwards the float from SaveCavemanScript.OnSaveMeTimerUpdate each time it is raised.
    /// </summary>
    void OnSaveMeTimerUpdateLocal(float x)
    {
        if (OnSaveMeTimerUpdate != null)
        {
            OnSaveMeTimerUpdate(x);
        }
    }

	/// <summary>
	/// Start and Update do nothing; all work happens in the relay handlers.
	/// </summary>
	void Start () {
	
	}

	void Update () {
	
	}
}
