/*
 * Scripted boss that walks in on the summon-buff event, screams to announce a buff, then walks
 * off, driven by a stage number checked every frame. Stages run 1 walk animation, 2 approach Joe,
 * 3 idle, 4 wait, 7 rise, 5 scream, 6 wait, 9 walk animation, 10 leave, then 11 resets to 0.
 * Stages 1, 3, 5 and 9 last one frame because DoTheThing moves on right after them. Stage 0 does
 * nothing until StartTheGuy runs.
 */
using UnityEngine;

public class DinoBuffGuy : MonoBehaviour
{
    private int _stage;
    private int _buff;
    public Animator Ani;
    private Vector3 _initialPosition;
    internal GameObject Joe;
    private float _distanceFromJoe;
    private float _attackRange = 20f;
    /// <summary>
    /// Timers in seconds, counted up with Time.deltaTime against these limits.
    /// </summary>
    private float _waitingForScreamTime = 2f;
    private float _waitingForScreamCounter;
    private float _screamingDuration = 2.5f;
    private float _screamingCounter;
    private float _leavingDuration = 6f;
    private float _leavingCounter;
    private float _popUpSpeed = 2f; 
    /// <summary>
    /// Counted down during the rise. It starts at 2, but Reset sets 3, so later rises last longer.
    /// </summary>
    private float _popUpCounter = 2;
    public static event EventHub.SimpleIntTransmitter OnScream;
    private void OnEnable()
    {
        LevelEventDirector.OnSummonBuffingBoss += StartTheGuy;
    }
    private void OnDisable()
    {
        LevelEventDirector.OnSummonBuffingBoss -= StartTheGuy;
    }
    // Use this for initialization
    private void Start()
    {
        // Looks up the CharacterControl object once; the approach stage measures its distance to
        // that object.
        Joe = FindObjectOfType<CharacterControl>().gameObject;
        _initialPosition = transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        DoTheThing();
    }

    private void DoTheThing()
    {
        switch (_stage)
        {
            case 0:
                break;
            case 1:
                WalkIn();
                _stage = 2;
                break;
            case 2:
                ApproachJoe();
                break;
            case 3:
                WaitForScream();
                _stage = 4;
                break;
            case 4:
                WaitingForScream();
                break;
            case 5:
                Scream();
                _stage = 6;
                break;
            case 6:
                Screaming();
                break;
            case 7:
                PopUpTheGuy();
                break;
            case 8:
                StopScreaming();
                _stage = 9;
                break;
            case 9:
                Leave();
                _stage = 10;
                break;
            case 10:
                Leaving();
                break;
            case 11:
                // Returns to stage 0 and the starting position, so another summon can replay the
                // whole sequence.
                Reset();
                break;
        }
    }

    private void Reset()
    {
        _waitingForScreamCounter = 0;
        _screamingCounter = 0;
        _leavingCounter = 0;
        _popUpCounter = 3;
        _stage = 0;
        transform.position = _initialPosition;
    }

    private void Leaving()
    {
        // Drifts right and slightly down at 2.3 and 0.3 units per second; over six seconds that is
        // about 13.8 by 1.8 units.
        transform.Translate((Time.deltaTime*2.3f), -(Time.deltaTime*0.3f), 0);
        _leavingCounter += Time.deltaTime;
        if (_leavingCounter > _leavingDuration)
        {
            _stage = 11;
        }
    }

    private void Leave()
    {
        Ani.Play("DinoBossWalk2");
    }

    private void StopScreaming()
    {
        Ani.Play("DinoBossIdle");
    }
    private void Screaming()
    {
        _screamingCounter += Time.deltaTime;
        if (_screamingCounter > _screamingDuration)
        {
            // Goes to 9, the walk-off, once 2.5 seconds have passed.
            _stage = 9;
        }
    }

    private void PopUpTheGuy()
    {
        _popUpCounter -= Time.deltaTime;
        // Rises 0.05 units per second, so a 2-second rise lifts it only 0.1 units.
        transform.Translate(0, Time.deltaTime*0.05f, 0);
        if (_popUpCounter < 0)
        {
            _stage = 5;
        }
    }
    private void Scream()
    {
        SoundManager.PlaySoundFx("DinoBossScream");
        CustomUnitySingleton<CameraShakeV2>.Instance.Shake(.2f, 2f);
        Ani.Play("DinoBossBattleCry");
        if (OnScream != null)
        {
            // Listeners receive the buff type stored by StartTheGuy.
            OnScream(_buff);
        }
    }

    private void WaitingForScream()
    {
        _waitingForScreamCounter += Time.deltaTime;
        if (_waitingForScreamCounter > _waitingForScreamTime)
        {
            _stage = 7;
        }
    }

    private void WaitForScream()
    {
        Ani.Play("DinoBossIdle");
    }
    
    private void ApproachJoe()
    {
        transform.Translate(-Time.deltaTime * 3f, 0f, 0f);
        CheckDistanceFromJoe();
    }

    protected virtual void CheckDistanceFromJoe()
    {
        _distanceFromJoe = Vector3.Distance(transform.position, Joe.transform.position);
        // Within 20 units of Joe the approach ends; at 3 units per second from 50 units away, that
        // takes 10 seconds.
        if (_attackRange > _distanceFromJoe)
        {
            _stage = 3;
        }
    }

    private void WalkIn()
    {
        Ani.Play("DinoBossWalk");
    }

    public void StartTheGuy(int buffType)
    {
        _stage = 1;
        // Buff types above 3 are capped at 3; lower values, negatives included, pass through
        // unchanged.
        _buff = buffType > 3 ? 3 : buffType;
    }
}
