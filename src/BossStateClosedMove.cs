/*
 * Runs the boss's closed movement: entry starts the brain moving, each update advances it with
 * Brain.Move, and the BossInRage sensor sends the machine to Idle.
 */
using UnityEngine;

public class BossStateClosedMove : BossBehaviourState
{
    public BossStateClosedMove(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartMoving();

    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        Brain.Move();

    }

    public override void InitializeTransitionMap()
    {
        // Rage is the only listed way out of this movement.
        TransitionMap.Add("BossInRage", Fsm.Idle);
    }
}
