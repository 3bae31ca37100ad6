/*
 * Terminal state reached from Die: its overrides only call the base and it adds no transitions, so
 * it has no way out of its own.
 */
using UnityEngine;

public class StandardStateFinish : BehaviourState
{
    public StandardStateFinish(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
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
