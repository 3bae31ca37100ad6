/*
 * Stun: entry begins the stun on the brain and sets a timer. Exit always calls EndStun, whether
 * the timer ran out or a hit, another stun or death cut it short.
 */
using UnityEngine;

public class StandardStateStunned : BehaviourState
{
    public StandardStateStunned(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }


    public override void EnterState()
    {
        base.EnterState();

        Brain.BeginStun();

        // 2 s, about 120 updates at 60 frames per second.
        StateDuration = 2;

    }

    public override void ExitState()
    {
        base.ExitState();

        Brain.EndStun();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if (StateDuration > 0)
        {
            return;
        }

        // A monster that was charging returns to Charge; any other monster goes to Move.
        if (Fsm.PreviousState == Fsm.Charge)
        {
            Fsm.ChangeState(Fsm.Charge);
        }
        else
        {
            Fsm.ChangeState(Fsm.Move);
        }

    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("justDiedSensor", Fsm.Die);

    }
}
