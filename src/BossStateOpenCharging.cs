/*
 * Open-hatch charging state: each update advances the death-ray charge on the brain, and it leaves
 * only through the named events DeathRayReady, a hit, TimeToHide or BossDie.
 */
using UnityEngine;

public class BossStateOpenCharging : BossBehaviourState
{
    public BossStateOpenCharging(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();


        // Charge advances once per frame, so its progress depends on how long the machine stays
        // here.
        Brain.ChargeDeathRay();
    }

    public override void InitializeTransitionMap()
    {
        TransitionMap.Add("DeathRayReady", Fsm.FireWeapon);
        TransitionMap.Add("ChumpBossHitSensor", Fsm.OpenHit);
        TransitionMap.Add("TimeToHide", Fsm.CloseHatch);
        TransitionMap.Add("BossDie", Fsm.Die);
    }
}
