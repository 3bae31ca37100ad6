/*
 * Wind-up before an attack: entry calls Brain.DeployAttack, and the state waits for
 * deployReadySensor, which leads to Attack.
 */
using UnityEngine;

public class StandardStatePrepareAttack : BehaviourState
{
    public StandardStatePrepareAttack(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.DeployAttack();
    }

    public override void ExitState()
    {
        base.ExitState();

        // Runs on every exit, so CancelDeployAttack is called whether the wind-up finished, was
        // interrupted or the target left range.
        Brain.CancelDeployAttack();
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
        TransitionMap.Add("justDiedSensor", Fsm.Die);
        TransitionMap.Add("outOfAttackRangeSensor", Fsm.Move);
        TransitionMap.Add("deployReadySensor", Fsm.Attack);
    }


}
