/*
 * Flight after an egg throw, reached from ThrowEggState: each update moves the monster with
 * Brain.Move at speed 1. Unlike FlyWithEgg, it has no range or drop sensor, so it cannot start
 * another throw.
 */
using UnityEngine;

public class PostAttaclFlyState : BehaviourState
{
    public PostAttaclFlyState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // Speed is pinned to 1 on both entry and exit.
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

        // Only a head hit or death leads out.
        TransitionMap.Add("headHitSensor", Fsm.HitEgg);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
