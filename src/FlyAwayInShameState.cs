/*
 * Flight after the egg is dropped: entry starts movement, and each update calls
 * Brain.FlyAwayInShame instead of the usual Move. No timer ends it, so only the sensors below lead
 * out.
 */
using UnityEngine;

public class FlyAwayInShameState : BehaviourState
{
    public FlyAwayInShameState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {

    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.StartMove();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        Brain.FlyAwayInShame();

    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        // A head hit goes to HitEgg and death goes to Die.
        TransitionMap.Add("headHitSensor", Fsm.HitEgg);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

    /// <summary>
    /// Adds nothing to the base sensor handling.
    /// </summary>
    public override void SensorTriggered(string s)
    {
        base.SensorTriggered(s);
    }

}
