/*
 * Entry state of the boss machine that has no behaviour of its own and hands control to Move as
 * soon as it is entered.
 */
using UnityEngine;

public class BossStateStart : BossBehaviourState
{
    public BossStateStart(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Fsm.ChangeState(Fsm.Move);

    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
    }

    /// <summary>
    /// Adds no transitions and does not call the base version.
    /// </summary>
    public override void InitializeTransitionMap()
    {
        
    }
}
