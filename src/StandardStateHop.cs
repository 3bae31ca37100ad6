/*
 * Hopping movement: entry starts the hop, and each update calls Brain.Hop until the StopHopping
 * sensor sends the monster to Move.
 */
using UnityEngine;

public class StandardStateHop : BehaviourState
{
    public StandardStateHop(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartHop();

    }

    public override void ExitState()
    {
        base.ExitState();

    }

    public override void UpdateState()
    {
        Brain.Hop();
        
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("justDiedSensor", Fsm.Die);
        // Only death or StopHopping lead out; hits and stuns are not listed for this state.
        TransitionMap.Add("StopHopping", Fsm.Move);
    }
}
