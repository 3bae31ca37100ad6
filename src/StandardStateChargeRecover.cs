/*
 * Short recovery after a charge hit: entry calls Brain.ChargeRecover, and when the timer ends the
 * monster returns to Move rather than to Charge.
 */
using UnityEngine;

public class StandardStateChargeRecover : BehaviourState
{
    public StandardStateChargeRecover(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.ChargeRecover();

        // 0.3 s, counted down by Time.deltaTime in UpdateState; only death leaves earlier.
        StateDuration = 0.3f;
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

        Fsm.ChangeState(Fsm.Move);
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }
}
