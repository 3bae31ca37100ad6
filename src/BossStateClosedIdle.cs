/*
 * Closed-hatch idle: entry puts the brain into idle, each update advances the attack cooldown, and
 * three named events lead to the hit, battle-cry and angry states.
 */
using UnityEngine;

public class BossStateClosedIdle : BossBehaviourState
{
    public BossStateClosedIdle(BossFSM fsm, OverDorkBrain brain) : base(fsm, brain) { }

    public override void EnterState()
    {
        // when we enter state, we force idle mode
        base.EnterState();

        Brain.GoIntoIdle();
    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // UpdateState itself never changes state, so leaving idle depends entirely on the events
        // mapped below.
        Brain.UpdateDorkAttackCooldown();
    }

    public override void InitializeTransitionMap()
    {
        TransitionMap.Add("DorkBossHitHeadSensor", Fsm.Hit);
        TransitionMap.Add("BossAttackCDReady", Fsm.BattleCry);
        TransitionMap.Add("BossEnrage", Fsm.Angry);
    }
}
