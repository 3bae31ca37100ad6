/*
 * A charge that connects: entry stops the charge and applies the hit through Brain.ChargeHitJoe,
 * then a timer hands off to ChargeRecover.
 */
using UnityEngine;

public class StandardStateChargeImpactHit : BehaviourState
{
    public StandardStateChargeImpactHit(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.ChargeStop();
        Brain.ChargeHitJoe();

        // One second, about 60 updates at 60 frames per second; only death can cut it short.
        StateDuration = 1;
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

        Fsm.ChangeState(Fsm.ChargeRecover);
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }
}
