/*
 * Boss state that passes straight on to opening the hatch: because its duration starts at zero,
 * the first update after entry requests OpenHatch.
 */
using UnityEngine;

public class BossStateClosedAngry : BossBehaviourState
{
    public BossStateClosedAngry(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        StateDuration = 0f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if(StateDuration > 0f)
        {
            return;
        }

        // Any deltaTime takes the timer below zero, so this line runs on the first update.
        Fsm.ChangeState(Fsm.OpenHatch);
    }
}
