/*
 * Entry tells the brain to die; this state adds no timer and no transition map of its own.
 */
using UnityEngine;

public class BossStateDie : BossBehaviourState
{
    public BossStateDie(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.Die();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
    }
}
