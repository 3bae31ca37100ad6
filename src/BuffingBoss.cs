/*
 * Drives a boss that appears when LevelEventDirector raises its summon event. It walks toward the
 * player object and stops once in range, then idles, rises slowly and screams to broadcast a buff
 * value. Finally it sinks away and snaps back to where it started. Update runs a stage-numbered
 * state machine in DoTheThing. One-shot stages play an animation or effect and advance in the
 * switch itself. Timed stages add up Time.deltaTime, or check distance, and advance from inside
 * their own methods. Stage 0 idles until StartTheGuy sets stage 1.
 */
using UnityEngine;

public class BuffingBoss : MonoBehaviour
{
    /// <summary>
    /// Selects the DoTheThing case; 0 means idle, waiting for StartTheGuy.
    /// </summary>
    int _stage = 0;
    /// <summary>
    /// Value passed to OnScream, capped at 3 by StartTheGuy.
    /// </summary>
    int _buff = 0;

    public Animator Ani;
    private Vector3 _initialPosition;

    internal GameObject Joe;

    private float _distanceFromJoe;
    private float _attackRange = 20f;
    private float _waitingForScreamCounter = 0;
    private float _waitingForScreamTime = 2f;
    private float _screamingDuration = 2f;
    private float _screamingCounter = 0;
    private float _leavingDuration = 6f;
    private float _leavingCounter = 0;
    private float _popUpSpeed = 3;
    /// <summary>
    /// Counts down from 3 seconds during stage 7; Reset puts it back to 3.
    /// </summary>
    private float _popUpCounter = 3;

    public static event EventHub.SimpleIntTransmitter OnScream;

    void OnEnable()
    {
        // The event is static, so unsubscribing in OnDisable keeps it from holding a handler for a
        // disabled boss.
        LevelEventDirector.OnSummonBuffingBoss += StartTheGuy;
    }

    void OnDisable()
    {
        LevelEventDirector.OnSummonBuffingBoss -= StartTheGuy;
    }

    void Start()
    {
        Joe = FindObjectOfType<CharacterControl>().gameObject;
        // Captured once, so Reset always returns the boss to its position at Start.
        _initialPosition = transform.position;
    }


	// Update is called once per frame
	void Update ()
	{
	    DoTheThing();
	}

    void DoTheThing()
    {
        // Stages run in the order 1, 2, 3, 4, 7, 5, 6, 9, 10, 11, then back to 0.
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
                Reset();
                break;
        }
    }
    void Reset()
    {
        _waitingForScreamCounter = 0;
        _screamingCounter = 0;
        _leavingCounter = 0;
        _popUpCounter = 3;
        _stage = 0;
        transform.position = _initialPosition;
    }

    void Leaving()
    {
         // Sinks 1.5 units per second for 6 seconds, about 9 units, before stage 11 snaps it back.
         transform.Translate(0, -Time.deltaTime * 1.5f, 0);
         _leavingCounter += Time.deltaTime;
        if (_leavingCounter > _leavingDuration)
        {
            _stage = 11;
        }
    }

    private void Leave()
    {
        Ani.Play("BossAttackStop");        
    }

    private void StopScreaming()
    {
        Ani.Play("BossAttackStop");
    }

    private void Screaming()
    {
        _screamingCounter += Time.deltaTime;
        if (_screamingCounter > _screamingDuration)
        {
            _stage = 9;
        }
    }

    private void PopUpTheGuy()
    {
        _popUpCounter -= Time.deltaTime;        
        // Rises 0.1 units per second for the 3-second countdown, about 0.3 units in total.
        transform.Translate(0, Time.deltaTime *.1f, 0);
        if (_popUpCounter < 0)
        {
            _stage = 5;
        }
    }

    private void Scream()
    {
        SoundManager.PlaySoundFx("Boss_Battlecry");
        CameraShakeV2.Instance.Shake(.2f, 2.5f);
        Ani.Play("BossAttackStart");
        if (OnScream != null) OnScream(_buff);        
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
        Ani.Play("BossIdle");
    }

    void ApproachJoe()
    {
        // Moves left 3 units per second in local space and re-checks range every frame.
        transform.Translate(-Time.deltaTime * 3f, 0, 0);
        CheckDistanceFromJoe();
    }

    protected virtual void CheckDistanceFromJoe()
    {
        _distanceFromJoe = Vector3.Distance(transform.position, Joe.transform.position);
        // The comparison is strict, so at exactly 20 units the boss keeps walking.
        if (_attackRange > _distanceFromJoe)
        {
            _stage = 3;
        }
    }

    void WalkIn()
    {
        Ani.Play("BossWalk");
    }

    public void StartTheGuy(int buffType)
    {
        _stage = 1;
        // Values above 3 become 3; lower or negative values pass through. Calling this
        // mid-sequence restarts at stage 1 without clearing the timers.
        _buff = (buffType > 3) ? 3 : buffType;
    }
}
