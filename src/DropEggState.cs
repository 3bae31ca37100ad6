/*
 * One-shot step for an egg carrier: entry makes the brain drop its egg, then switches at once to
 * FlyAwayInShame.
 */
using UnityEngine;

public class DropEggState : BehaviourState
{
    public DropEggState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.DropEgg();

        Fsm.ChangeState(Fsm.FlyAwayInShame);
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

        // Death is the only listed exit besides the switch made in EnterState.
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

}
