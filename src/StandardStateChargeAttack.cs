/*
 * Charging run: entry starts the charge and each update advances it with Brain.ChargeAttack. No
 * timer ends it, so only its sensors lead out.
 */
using UnityEngine;

public class StandardStateChargeAttack : BehaviourState
{
    public StandardStateChargeAttack(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartCharge();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        Brain.ChargeAttack();

    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
        // Reaching attack range goes to ChargeHit. StandardStateGetHit and StandardStateStunned
        // check PreviousState against Fsm.Charge, so they resume charging after an interruption.
        TransitionMap.Add("inAttackRangeSensor", Fsm.ChargeHit);
    }


}
