/*
 * Starts charging the death ray on the brain and, still inside its own entry, asks the machine for
 * ChargingWeapon, so it acts only as a hand-off.
 */
using UnityEngine;

public class BossStateOpenCharge : BossBehaviourState
{
    public BossStateOpenCharge(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartChargeDeathRay();
        Fsm.ChangeState(Fsm.ChargingWeapon);
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
    }

    public override void InitializeTransitionMap()
    {
        // Same four mappings as the charging state, so these events are routed alike in both.
        TransitionMap.Add("DeathRayReady", Fsm.FireWeapon);
        TransitionMap.Add("ChumpBossHitSensor", Fsm.OpenHit);
        TransitionMap.Add("TimeToHide", Fsm.CloseHatch);
        TransitionMap.Add("BossDie", Fsm.Die);
    }
}
