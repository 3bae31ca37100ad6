/*
 * Stops a charge and then holds: entry calls Brain.ChargeStop and updates do nothing.
 */
using UnityEngine;

public class StandardStateChargeImpact : BehaviourState
{
    public StandardStateChargeImpact(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
        
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.ChargeStop();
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
        base.InitializeTransitionMap();

        // Death is the only exit this state declares.
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }
}
