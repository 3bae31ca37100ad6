/*
 * Hit reaction for standard monsters: entry plays the hit and sets a timer. When the timer
 * expires, the machine returns to the activity recorded in PreviousState.
 */
using UnityEngine;

public class StandardStateGetHit : BehaviourState
{
    public StandardStateGetHit(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        Brain.GetHit();

        // Charging monsters recoil longer: 0.5 s after Charge and 0.2 s after any other state,
        // which is about 30 or 12 updates at 60 frames per second.
        StateDuration = Fsm.PreviousState == Fsm.Charge ? 0.5f : 0.2f; 
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if( StateDuration > 0)
        {
            return;
        }

        // A stunned monster resumes the stun and a charger resumes charging; anything else, such
        // as Move or Attack, falls back to Move.
        if (Fsm.PreviousState == Fsm.Stunned)
        {
            Fsm.ChangeState(Fsm.Stunned);
        }
        else if (Fsm.PreviousState == Fsm.Charge)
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

        // A further head hit or stun can interrupt the recoil.
        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
    }

}
