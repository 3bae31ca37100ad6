/*
 * Bare state: every override only calls BehaviourState, and it declares no transitions of its own.
 */
using UnityEngine;

public class StandardState : BehaviourState
{
    public StandardState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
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
