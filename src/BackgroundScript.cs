/*
 * Runs the main scene background through its Animator, covering instant or animated day/night
 * changes, darkening during tutorials and armageddon, crit shakes and a spaceship fly-by. It owns
 * the static IsNight flag that BackgroundDinosaurs also reads and writes, so whichever object
 * changed it last decides which instant clip the next Start plays. All handlers are attached to
 * Weapon, God, SpaceshipTutorial and LevelEventDirector events in OnEnable and detached in
 * OnDisable. The Z, X and C keys trigger night, day and the fly-by directly.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    public SpriteRenderer Back;
    public SpriteRenderer BackNight;

    /// <summary>
    /// Static, so it outlives scene loads and any single instance; false means day.
    /// </summary>
    public static bool IsNight = false;
    
    private Animator _ani;
    private bool _isDark;

    public ParticleSystem FireFlies;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        _ani = GetComponent<Animator>();
        BackNight.gameObject.SetActive(false);
        Back.gameObject.SetActive(false);
    }

    void Start()
    {
        if (IsNight)
        {
            InstaNight();
        }
        else
        {
            InstaDay();
        }
    }

    void OnEnable()
    {
        // Each enable starts bright, so a crit plays the normal shake until a darkening event
        // arrives.
        _isDark = false;
        Weapon.OnCrit += CritRegistered;

        God.OnCritTutorialStart += DarkenBack;
        God.OnShootTutorial1Start += ShootTutorialStart;
        God.OnStartBombTutorial += BombTutorialStart;
        God.OnShootTutorial2End += BrightenBack;
        // Several tutorial endings, including the tutorial ship's death, all return the screen to
        // its bright state.
        SpaceshipTutorial.OnDie += BrightenBack;
        God.OnEndBombTutorial += BrightenBack;

        God.OnSpawnSteroidPwrUp += DarkenBack;
        God.OnEndSteroidTutorial += BrightenBack;

        LevelEventDirector.OnToggleDay += LetThereBeLight;
        LevelEventDirector.OnToggleNight += LetThereBeNight;

        LevelEventDirector.OnSpawnBackAnimation += AnimateBackground;

        God.OnArmaggeddon += Armaggeddon;
        God.OnEndArmaggeddon += EndArmaggeddon;


    }

    void OnDisable()
    {
        Weapon.OnCrit -= CritRegistered;

        God.OnCritTutorialStart -= DarkenBack;
        God.OnShootTutorial1Start -= ShootTutorialStart;
        God.OnStartBombTutorial -= BombTutorialStart;
        God.OnShootTutorial2End -= BrightenBack;
        SpaceshipTutorial.OnDie -= BrightenBack;
        God.OnEndBombTutorial -= BrightenBack;

        God.OnSpawnSteroidPwrUp -= DarkenBack;
        God.OnEndSteroidTutorial -= BrightenBack;

        LevelEventDirector.OnToggleDay -= LetThereBeLight;
        LevelEventDirector.OnToggleNight -= LetThereBeNight;

        LevelEventDirector.OnSpawnBackAnimation -= AnimateBackground;

        God.OnArmaggeddon -= Armaggeddon;
        God.OnEndArmaggeddon -= EndArmaggeddon;

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            NightTime();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            DayTime();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            SpaceShipAnimation1();
        }
    }


    private void NightTime()
    {
        IsNight = true;
        _ani.Play("DayNightTransition");
        FireFlies.enableEmission = true;
        SoundManager.PlaySoundFx("timberWolf");
    }

    private void InstaNight()
    {
        IsNight = true;
        _ani.Play("InstaNight");
    }

    private void InstaDay()
    {
        IsNight = false;
        _ani.Play("InstaDay");
    }

    private void DayTime()
    {
        IsNight = false;
        _ani.Play("NightDayTransition");
        FireFlies.enableEmission = false;
        SoundManager.PlaySoundFx("rooster");
    }

    /// <summary>
    /// Armageddon reuses the same darken and brighten clips as the tutorials.
    /// </summary>
    public void Armaggeddon()
    {
        DarkenBack();
    }

    public void EndArmaggeddon()
    {
        BrightenBack();
    }

    /// <summary>
    /// _isDark picks between the bright shake and the darker crit clip, so every darkening path
    /// sets it together with its clip.
    /// </summary>
    public void CritRegistered()
    {
        if (!_isDark)
        {
            _ani.Play("BackShakeAniamtion");
        }
        else
        {
            _ani.Play("CritEffect2");
        }

    }

    public void DarkenBack()
    {
        _isDark = true;
        _ani.Play("DarkenScreen");
    }

    public void BrightenBack()
    {
        _isDark = false;
        _ani.Play("BrightenScreen");
    }

    /// <summary>
    /// Same effect as DarkenBack. The Vector3 passed to ShootTutorialStart is not used.
    /// </summary>
    public void BombTutorialStart()
    {
        _isDark = true;
        _ani.Play("DarkenScreen");
    }

    public void ShootTutorialStart(Vector3 vec)
    {
        _isDark = true;
        _ani.Play("DarkenScreen");
    }

    private void LetThereBeLight()
    {
        DayTime();
    }

    private void LetThereBeNight()
    {
        NightTime();
    }

    public void SpaceShipAnimation1()
    {
        _ani.Play("SpaceShipANimation1");
    }

    /// <summary>
    /// Any idx plays the spaceship clip, the same one the C key triggers.
    /// </summary>
    public void AnimateBackground(int idx)
    {
        switch (idx)
        {
            case 0:
                _ani.Play("SpaceShipANimation1");
                break;
            default:
                _ani.Play("SpaceShipANimation1");
                break;
        }
    }
}
