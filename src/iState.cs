/// <summary>
/// A state of a monster's or a boss's state machine.
/// </summary>
public interface iState
{
	void EnterState();
	void ExitState();
	void UpdateState();
}
