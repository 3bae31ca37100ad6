/*
 * Attack step of the standard cycle: entry triggers Brain.Attack once, updates do nothing, and
 * only its sensors lead out.
 */
using UnityEngine;

public class StandardStateAttack : BehaviourState
{
    public StandardStateAttack(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.Attack();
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

        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("outOfAttackRangeSensor", Fsm.Move);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
        // AtackCDSensor starts the cooldown, whose timer sends the machine back to Attack; leaving
        // range returns it to Move.
        TransitionMap.Add("AtackCDSensor", Fsm.AttackCD);
    }


}
