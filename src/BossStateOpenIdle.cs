/*
 * Open-hatch pause: entry puts the brain into open idle, and after two seconds the machine moves
 * to ChargeWeapon unless a hit, TimeToHide or BossDie event redirects it first.
 */
using UnityEngine;

public class BossStateOpenIdle : BossBehaviourState
{
    public BossStateOpenIdle(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.GoIntoOpenIdle();

        StateDuration = 2f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // Example: at 0.02 s per frame the two seconds run out after 100 updates.
        StateDuration -= Time.deltaTime;

        if(StateDuration > 0f)
        {
            return;
        }

        Fsm.ChangeState(Fsm.ChargeWeapon);
    }

    public override void InitializeTransitionMap()
    {
        TransitionMap.Add("ChumpBossHitSensor", Fsm.OpenHit);
        TransitionMap.Add("TimeToHide", Fsm.CloseHatch);
        TransitionMap.Add("BossDie", Fsm.Die);
    }
}
