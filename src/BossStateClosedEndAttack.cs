/*
 * Ends the brain's attack on entry, waits half a second, then returns the machine to the Idle
 * state.
 */
using UnityEngine;

public class BossStateClosedEndAttack : BossBehaviourState
{
    public BossStateClosedEndAttack(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.EndAttack();

        StateDuration = 0.5f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        // A timer that lands on exactly zero also switches, so the wait is never extended by one
        // frame.
        if(StateDuration > 0)
        {
            return;
        }

        Fsm.ChangeState(Fsm.Idle);
    }
}
