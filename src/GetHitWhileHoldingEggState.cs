/*
 * Short hit reaction while the monster still carries its egg: entry plays the hit and sets a
 * timer, and when the timer runs out the machine returns to FlyWithEgg.
 */
using UnityEngine;

public class GetHitWhileHoldingEggState : BehaviourState
{
    public GetHitWhileHoldingEggState(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.GetHit();

        // With 0.2 s at 60 frames per second (deltaTime about 0.0167), the countdown in
        // UpdateState lasts about 12 updates.
        StateDuration = 0.2f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        // The switch happens on the first update where the remaining time is zero or less.
        if( StateDuration > 0)
        {
            return;
        }

        Fsm.ChangeState(Fsm.FlyWithEgg);
    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("DropEggSensor", Fsm.DropEgg);
        TransitionMap.Add("headHitSensor", Fsm.HitEgg);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

}
