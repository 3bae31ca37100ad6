/// <summary>
/// Monster states, in the order of the animations in EnemyScript.Animations.
/// </summary>
public class Monster
{
	public enum NewState
	{
		Moving,
		GettingHit,
		Attacking,
		Dying,
		Stunned,
		PreparingAttack,
		EnteringCooldown
	}
}
