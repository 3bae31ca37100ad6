/*
 * Closes the trap, stops any death-ray charge and sets the brain to CLOSING mode, then after two
 * seconds hands over to the Idle state.
 */
using UnityEngine;

public class BossStateTransitionToClosed : BossBehaviourState
{
    public BossStateTransitionToClosed(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.CloseTrap();
        // The hatch may close while a charge is still under way, so the charge is stopped here.
        Brain.StopChargeDeathRay();
        Brain.ChangeBossMode(BossMode.CLOSING);

        StateDuration = 2f;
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

        Fsm.ChangeState(Fsm.Idle);
    }
}
