/// <summary>
/// The boss stages that OverDorkBrain.ChangeBossMode takes: closed (only enrages) and open (takes
/// damage).
/// </summary>
public static class BossMode
{
	public const int CLOSING = 0;
	public const int OPENING = 1;
}
