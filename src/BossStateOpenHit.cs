/*
 * Open-hatch hit reaction: the brain plays its hit for half a second, and then the interrupted
 * state resumes, except that a hit taken during firing closes the hatch.
 */
using UnityEngine;

public class BossStateOpenHit : BossBehaviourState
{
    public BossStateOpenHit(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        base.EnterState();

        Brain.OpenGetHit();

        StateDuration = 0.5f;
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        StateDuration -= Time.deltaTime;

        if(StateDuration > 0)
        {
            return;
        }

        // When the hit interrupted FireWeapon, the machine closes the hatch instead of returning
        // there; any other previous state is resumed.
        if(Fsm.PreviousState == Fsm.FireWeapon)
        {
            Fsm.ChangeState(Fsm.CloseHatch);
        }
        else
        {
            Fsm.ChangeState(Fsm.PreviousState);
        }
    }

    public override void InitializeTransitionMap()
    {
        // Only hide and death events can cut this reaction short; a further hit event has no
        // mapping here.
        TransitionMap.Add("TimeToHide", Fsm.CloseHatch);
        TransitionMap.Add("BossDie", Fsm.Die);
    }
}
