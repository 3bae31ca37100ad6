/*
 * Closed-hatch hit reaction: the brain plays its hit, and after half a second the machine goes
 * back to the state that was interrupted.
 */
using UnityEngine;

public class BossStateClosedHit : BossBehaviourState
{
    public BossStateClosedHit(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        // Set before base.EnterState runs, the reverse of the order the other states use.
        StateDuration = 0.5f;
        base.EnterState();

        Brain.Hit();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if(StateDuration > 0)
        {
            return;
        }

        // PreviousState is read from the machine.
        Fsm.ChangeState(Fsm.PreviousState);
    }
}
