/// <summary>
/// The per-monster state machine. Constructing it with a MonsterBrain creates one instance of each
/// of the twenty-one standard states, including the charge and egg states, so every brain gets its
/// own set. Transition maps are filled once all states exist, and Reset then enters Start, so
/// CurrentState is never null afterward. The brain ticks it through UpdateStates.
/// BehaviourState.SensorTriggered moves it on through ChangeState when a mapped sensor fires.
/// </summary>
public class StandardFSM 
{
	private readonly MonsterBrain _brain;

    public StandardStateStart Start;
    public StandardStateFinish Finish;
    public StandardStateMove Move;
    public StandardStateGetHit GetHit;
    public StandardStateDie Die;
    public StandardStateStunned Stunned;
    public StandardStateAttack Attack;
    public StandardStatePrepareAttack PrepareAttack;
    public StandardStateCooldownAttack AttackCD;
    public StandardStateChargeAttack Charge;
    public StandardStateChargeImpact ChargeImpact;
    public StandardStateChargeImpactHit ChargeHit;
    public StandardStateChargeRecover ChargeRecover;
    public StandardStateHop Hop;
    public FlyWithEggState FlyWithEgg;
    public GetHitWhileHoldingEggState HitEgg;
    public DropEggState DropEgg;
    public ThrowEggState ThrowEgg;
    public FlyAwayInShameState FlyAwayInShame;
    public PostAttaclFlyState PostAttaclFly;
    public WindEggState WindEgg;

    /// <summary>
    /// PreviousState keeps the state left by the last ChangeState, and after Reset it equals Start.
    /// </summary>
    public BehaviourState PreviousState;
    public BehaviourState CurrentState;
    public BehaviourState NextState;

	public StandardFSM(MonsterBrain brain){
		_brain = brain;
		InitStates();
	}

	private void InitStates(){
		Start = new StandardStateStart(this,_brain);
        Finish = new StandardStateFinish(this, _brain);
        Move = new StandardStateMove(this,_brain);
        GetHit = new StandardStateGetHit(this, _brain);
        Die = new StandardStateDie(this, _brain);
        Stunned = new StandardStateStunned(this, _brain);
        Attack = new StandardStateAttack(this, _brain);
        PrepareAttack = new StandardStatePrepareAttack(this, _brain);
        AttackCD = new StandardStateCooldownAttack(this, _brain);
        Charge = new StandardStateChargeAttack(this, _brain);
        ChargeImpact = new StandardStateChargeImpact(this, _brain);
        ChargeRecover = new StandardStateChargeRecover(this, _brain);
        ChargeHit = new StandardStateChargeImpactHit(this, _brain);
        Hop = new StandardStateHop(this,_brain);
        FlyWithEgg = new FlyWithEggState(this, _brain);
        HitEgg = new GetHitWhileHoldingEggState(this, _brain);
        DropEgg = new DropEggState(this, _brain);
        ThrowEgg = new ThrowEggState(this, _brain);
        FlyAwayInShame = new FlyAwayInShameState(this, _brain);
        PostAttaclFly = new PostAttaclFlyState(this, _brain);
        WindEgg = new WindEggState(this, _brain);
		
		// This must follow every construction above, because a state's map stores the field values
		// that exist when it is filled.
		Start.InitializeTransitionMap();
        Finish.InitializeTransitionMap();
		Move.InitializeTransitionMap();
        GetHit.InitializeTransitionMap();
        Die.InitializeTransitionMap();
        Stunned.InitializeTransitionMap();
        Attack.InitializeTransitionMap();
        PrepareAttack.InitializeTransitionMap();
        AttackCD.InitializeTransitionMap();
        Charge.InitializeTransitionMap();
        ChargeImpact.InitializeTransitionMap();
        ChargeRecover.InitializeTransitionMap();
        ChargeHit.InitializeTransitionMap();
        Hop.InitializeTransitionMap();
        FlyWithEgg.InitializeTransitionMap();
        HitEgg.InitializeTransitionMap();
        DropEgg.InitializeTransitionMap();
        ThrowEgg.InitializeTransitionMap();
        FlyAwayInShame.InitializeTransitionMap();
        PostAttaclFly.InitializeTransitionMap();
        WindEgg.InitializeTransitionMap();
		Reset();
	}

	public void UpdateStates(){
		CurrentState.UpdateState();
	}
	/// <summary>
	/// PreviousState is assigned first, so it is already set when both the exit and enter hooks
	/// run.
	/// </summary>
	public void ChangeState(BehaviourState state){
		PreviousState = CurrentState;
        PreviousState.ExitState();
        CurrentState = state;
        CurrentState.EnterState();
	}
	/// <summary>
	/// Called at the end of construction. Calling it later skips ExitState on the active state.
	/// </summary>
	public void Reset(){
        PreviousState = Start;
        CurrentState = Start;
        CurrentState.EnterState();
	}
}
