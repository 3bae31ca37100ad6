/*
 * On entry the charge is stopped and the death ray is fired; after one second the machine closes
 * the hatch, unless a hit, TimeToHide or BossDie event comes first.
 */
using UnityEngine;

public class BossStateOpenFire: BossBehaviourState
{
    public BossStateOpenFire(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StopChargeDeathRay();
        Brain.FireDeathRay();

        StateDuration = 1f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // Example: at 0.02 s per frame the second runs out after 50 updates.
        StateDuration -= Time.deltaTime;

        if(StateDuration > 0f)
        {
            return;
        }

        Fsm.ChangeState(Fsm.CloseHatch);
    }

    public override void InitializeTransitionMap()
    {
        // There is no DeathRayReady entry here, unlike the two charging states.
        TransitionMap.Add("ChumpBossHitSensor", Fsm.OpenHit);
        TransitionMap.Add("TimeToHide", Fsm.CloseHatch);
        TransitionMap.Add("BossDie", Fsm.Die);
    }
}
