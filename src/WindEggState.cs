/*
 * Wind-up of an egg throw: entry calls Brain.DeployAttack, and after a timer the machine goes to
 * ThrowEgg. Dropping the egg, a head hit or death can interrupt it first.
 */
using UnityEngine;

public class WindEggState : BehaviourState
{
    public WindEggState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.DeployAttack();

        // 0.95 s; at 60 frames per second the throw comes after about 57 updates.
        StateDuration = 0.95f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if( StateDuration > 0)
        {
            return;
        }

        // Reached only when the countdown is zero or less.
        Fsm.ChangeState(Fsm.ThrowEgg);
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("DropEggSensor", Fsm.DropEgg);
        TransitionMap.Add("headHitSensor", Fsm.HitEgg);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
