/*
 * Default flight of an egg-carrying monster, chosen by StandardStateStart for bombers. Each update
 * moves it with Brain.Move at speed 1, and only its sensors lead out.
 */
using UnityEngine;

public class FlyWithEggState : BehaviourState
{
    public FlyWithEggState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // Speed is set to 1 on both entry and exit, so this state neither inherits nor leaves
        // behind another speed.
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

        // Four exits: drop the egg, take a head hit, wind up a throw once in range, or die.
        TransitionMap.Add("DropEggSensor", Fsm.DropEgg);
        TransitionMap.Add("headHitSensor", Fsm.HitEgg);
        TransitionMap.Add("inAttackRangeSensor", Fsm.WindEgg);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
