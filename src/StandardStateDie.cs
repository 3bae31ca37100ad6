/*
 * Calls Brain.Die once on entry and moves straight on to Finish.
 */
using UnityEngine;

public class StandardStateDie : BehaviourState
{
    public StandardStateDie(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.Die();
        // Finish declares no transitions, so the machine rests there afterwards.
        Fsm.ChangeState(Fsm.Finish);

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
