/*
 * Pause between attacks: entry calls Brain.CooldownAttack and loads the timer from
 * Brain.BaseAttackTime. When the timer runs out the machine returns to Attack, so while the target
 * stays in range it loops attack, cooldown, attack.
 */
using UnityEngine;

public class StandardStateCooldownAttack : BehaviourState
{

    public StandardStateCooldownAttack(StandardFSM fsm, MonsterBrain brain) : base(fsm, brain)
    {
        
    }


    public override void EnterState()
    {
        base.EnterState();

        Brain.CooldownAttack();

        // Read on every entry, so a change to BaseAttackTime applies to the next cooldown; a value
        // of zero or less ends the cooldown on the first update.
        StateDuration = Brain.BaseAttackTime;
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
        
        Fsm.ChangeState(Fsm.Attack);

    }

    public override void InitializeTransitionMap()
    {
        base.InitializeTransitionMap();

        TransitionMap.Add("headHitSensor", Fsm.GetHit);
        TransitionMap.Add("Stun", Fsm.Stunned);
        TransitionMap.Add("justDiedSensor", Fsm.Die);
        // Leaving range during the pause returns the monster to Move instead of attacking again.
        TransitionMap.Add("outOfAttackRangeSensor", Fsm.Move);
    }


}
