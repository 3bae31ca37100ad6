/// <summary>
/// Holds one instance of each of the fifteen boss states, all sharing this FSM and the
/// OverDorkBrain. Construction builds every state first, then fills their transition maps, then
/// enters Start, so CurrentState is set before any update or change. UpdateStates forwards the tick
/// to CurrentState. ChangeState runs the old state's exit before the new state's enter.
/// </summary>
public class BossFSM 
{
	private readonly OverDorkBrain _brain;
    public BossBehaviourState PreviousState;
    public BossBehaviourState CurrentState;
    public BossBehaviourState NextState;

    public BossStateStart Start;
    public BossStateClosedMove Move;
    public BossStateClosedIdle Idle;
    public BossStateClosedAttack BattleCry;
    public BossStateClosedEndAttack EndBattleCry;
    public BossStateClosedHit Hit;
    public BossStateClosedAngry Angry;
    public BossStateOpenIdle OpenIdle;
    public BossStateOpenCharge ChargeWeapon;
    public BossStateOpenCharging ChargingWeapon;
    public BossStateOpenHit OpenHit;
    public BossStateOpenFire FireWeapon;
    public BossStateTransitionToOpen OpenHatch;
    public BossStateTransitionToClosed CloseHatch;
    public BossStateDie Die;

	public BossFSM(OverDorkBrain brain){
		_brain = brain;
		InitStates();
	}

	private void InitStates(){
		Start = new BossStateStart(this,_brain);
		Move = new BossStateClosedMove(this,_brain);
		Idle = new BossStateClosedIdle(this,_brain);
		BattleCry = new BossStateClosedAttack(this,_brain);
		EndBattleCry = new BossStateClosedEndAttack(this,_brain);
		Hit = new BossStateClosedHit(this,_brain);
		Angry = new BossStateClosedAngry(this,_brain);
		OpenIdle = new BossStateOpenIdle(this,_brain);
		OpenHit = new BossStateOpenHit(this,_brain);
		ChargeWeapon = new BossStateOpenCharge(this,_brain);
		ChargingWeapon = new BossStateOpenCharging(this,_brain);
		FireWeapon = new BossStateOpenFire(this,_brain);
		OpenHatch = new BossStateTransitionToOpen(this,_brain);
		CloseHatch = new BossStateTransitionToClosed(this,_brain);
		Die = new BossStateDie(this,_brain);

		// Maps are filled only after all states exist, because an entry built earlier would hold a
		// still-null field.
		Start.InitializeTransitionMap();
		Move.InitializeTransitionMap();
		Idle.InitializeTransitionMap();
		BattleCry.InitializeTransitionMap();
		EndBattleCry.InitializeTransitionMap();
		Hit.InitializeTransitionMap();
		Angry.InitializeTransitionMap();
		OpenIdle.InitializeTransitionMap();
		OpenHit.InitializeTransitionMap();
		ChargeWeapon.InitializeTransitionMap();
		ChargingWeapon.InitializeTransitionMap();
		FireWeapon.InitializeTransitionMap();
		OpenHatch.InitializeTransitionMap();
		CloseHatch.InitializeTransitionMap();
		Die.InitializeTransitionMap();
		
		Reset();
	}

	public void UpdateStates(){
		CurrentState.UpdateState();
	}
	/// <summary>
	/// There is no check for the same state, so changing to the current state runs its ExitState
	/// and then its EnterState again.
	/// </summary>
	public void ChangeState(BossBehaviourState state){
		PreviousState = CurrentState;
        PreviousState.ExitState();
        CurrentState = state;
        CurrentState.EnterState();
	}
	/// <summary>
	/// Enters Start without calling ExitState on whatever was current, and sets PreviousState to
	/// Start as well.
	/// </summary>
	public void Reset(){
        PreviousState = Start;
        CurrentState = Start;
        CurrentState.EnterState();
	}
}
