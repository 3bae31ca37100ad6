/*
 * Entry point of the standard machine: it picks the first real state from the brain's flags and
 * switches to it at once.
 */
using UnityEngine;

public class StandardStateStart : BehaviourState
{
    public StandardStateStart(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // The flags are checked in the order Charger, Hoper, Bomber, so a brain with several set
        // takes the first; with none set it goes to Move.
        if(Brain.IsCharger)
        {
            Fsm.ChangeState(Fsm.Charge);
            return;
        }
        else if (Brain.IsHoper)
        {
            Fsm.ChangeState(Fsm.Hop);
            return;
        }
        else if (Brain.IsBomber)
        {
            Fsm.ChangeState(Fsm.FlyWithEgg);
            return;
        }

        Fsm.ChangeState(Fsm.Move);

    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
    }
}
