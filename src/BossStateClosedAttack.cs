/*
 * Closed-mode attack state: entry starts the brain's attack, then two seconds of frame time are
 * counted down before the machine moves to EndBattleCry.
 */
using UnityEngine;

public class BossStateClosedAttack : BossBehaviourState
{
    public BossStateClosedAttack(BossFSM fsm, OverDorkBrain brain) :base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartAttack();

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

        // At 60 frames per second the two seconds last about 120 updates.
        if(StateDuration > 0f)
        {
            return;
        }

        Fsm.ChangeState(Fsm.EndBattleCry);
    }
}
