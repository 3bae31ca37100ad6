/*
 * One-shot throw, reached when WindEgg's timer ends: entry fires Brain.Attack and switches at once
 * to PostAttaclFly.
 */
using UnityEngine;

public class ThrowEggState : BehaviourState
{
    public ThrowEggState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.Attack();

        Fsm.ChangeState(Fsm.PostAttaclFly);

    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        // Death is the only listed exit besides the switch made in EnterState.
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    /// <summary>
    /// Adds nothing to the base sensor handling.
    /// </summary>
    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
