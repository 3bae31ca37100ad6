/*
 * Default walking state: entry sets speed 1 and starts movement, each update calls Brain.Move, and
 * its sensors decide what comes next. Several timed states fall back here when their timer ends.
 */
using UnityEngine;

public class StandardStateMove : BehaviourState
{
    public StandardStateMove(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // Speed is reset to 1 on both entry and exit.
        Brain.SetSpeed(1f);
        Brain.StartMove();
    }

    public override void ExitState()
    {
        base.ExitState();

        Brain.SetSpeed(1f);
    }

    public override void UpdateState()
    {
        base.UpdateState();

        Brain.Move();
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        // Entering range starts the PrepareAttack wind-up rather than an immediate attack.
        TransitionMap.Add("inAttackRangeSensor", Fsm.PrepareAttack);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
