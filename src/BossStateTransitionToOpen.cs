/*
 * Opens the trap and puts the brain into OPENING mode, then after 2.5 seconds moves the machine to
 * OpenIdle.
 */
using UnityEngine;

public class BossStateTransitionToOpen : BossBehaviourState
{
    public BossStateTransitionToOpen(BossFSM fsm, OverDorkBrain brain):base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.OpenTrap();
        Brain.ChangeBossMode(BossMode.OPENING);

        // This wait is half a second longer than the 2 s closing transition.
        StateDuration = 2.5f;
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

        Fsm.ChangeState(Fsm.OpenIdle);
    }
}
