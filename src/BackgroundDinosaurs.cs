/*
 * Drives a persistent dinosaur-themed background through its Animator, switching between day and
 * night, darkening for armageddon and playing shake or passing-by clips. Its day/night flag lives
 * in BackgroundScript.IsNight, so it matches the other background and carries across scene loads,
 * and Start reads it to snap to the right look without a transition. Handlers for Weapon, God and
 * LevelEventDirector events are added in OnEnable and removed in OnDisable. The Z and X keys
 * trigger the night and day transitions by hand.
 */
using UnityEngine;

public class BackgroundDinosaurs : MonoBehaviour
{
    public SpriteRenderer Back;
    public SpriteRenderer BackNight;

    private Animator _ani;
    private bool _isDark;

    public ParticleSystem FireFlies;

    void Awake()
    {
        // Kept alive across scene loads. Awake hides both sprite objects, and Start then plays the
        // instant clip that matches the stored flag.
        DontDestroyOnLoad(transform.gameObject);
        _ani = GetComponent<Animator>();
        BackNight.gameObject.SetActive(false);
        Back.gameObject.SetActive(false);
    }

    void Start()
    {
        if (BackgroundScript.IsNight)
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
        Weapon.OnCrit += CritRegistered;
        God.OnArmaggeddon += Armaggeddon;
        God.OnEndArmaggeddon += EndArmaggeddon;
        God.OnStartArmaggeddonTutorial += DarkenBack;

        LevelEventDirector.OnToggleDay += LetThereBeLight;
        LevelEventDirector.OnToggleNight += LetThereBeNight;
        LevelEventDirector.OnSpawnBackAnimation += AnimateBackground;
    }

    void OnDisable()
    {
        Weapon.OnCrit -= CritRegistered;

        God.OnArmaggeddon -= Armaggeddon;
        God.OnEndArmaggeddon -= EndArmaggeddon;
        God.OnStartArmaggeddonTutorial -= DarkenBack;
        LevelEventDirector.OnToggleDay -= LetThereBeLight;
        LevelEventDirector.OnToggleNight -= LetThereBeNight;
        LevelEventDirector.OnSpawnBackAnimation -= AnimateBackground;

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
    }

    /// <summary>
    /// This is the animated switch to night: it sets the shared flag, turns firefly emission on and
    /// plays a sound, while InstaNight only sets the flag and plays a clip.
    /// </summary>
    private void NightTime()
    {
        BackgroundScript.IsNight = true;
        _ani.Play("DinoDayNightTransition");
        FireFlies.enableEmission = true;
        SoundManager.PlaySoundFx("timberWolf");
    }

    private void InstaNight()
    {
        BackgroundScript.IsNight = true;
        _ani.Play("DinoInstaNight");
    }

    private void InstaDay()
    {
        BackgroundScript.IsNight = false;
        _ani.Play("DinoInstaDay");
    }

    private void DayTime()
    {
        BackgroundScript.IsNight = false;
        _ani.Play("DinoNightDayTransition");
        FireFlies.enableEmission = false;
        SoundManager.PlaySoundFx("rooster");
    }

    public void Armaggeddon()
    {
        _isDark = true;
        _ani.Play("DinoDarkenScreen");
    }

    public void EndArmaggeddon()
    {
        _isDark = false;
        _ani.Play("DinoBrightenScreen");
    }

    /// <summary>
    /// The shake clip depends on _isDark, which Armaggeddon and DarkenBack set and EndArmaggeddon
    /// and BrightenBack clear.
    /// </summary>
    public void CritRegistered()
    {
        if(!_isDark)
        {
            _ani.Play("DinoShakeAnimation");
        }
        else
        {
            _ani.Play("DinoShakeAnimationDark");
        }
    }

    public void DarkenBack()
    {
        print("ceplmman");
        _isDark = true;
        _ani.Play("DinoDarkenScreen");
    }

    public void BrightenBack()
    {
        _isDark = false;
        _ani.Play("DinoBrightenScreen");
    }

    private void LetThereBeLight()
    {
        DayTime();
    }

    private void LetThereBeNight()
    {
        NightTime();
    }

    public void BrontoPassingBy()
    {
        _ani.Play("DinoBackAnimation1");
    }

    /// <summary>
    /// Every idx, 0 or any other, plays DinoBackAnimation1.
    /// </summary>
    public void AnimateBackground(int idx)
    {
        switch (idx)
        {
            case 0:
                _ani.Play("DinoBackAnimation1");
                break;
            default:
                _ani.Play("DinoBackAnimation1");
                break;
        }
    }
}
