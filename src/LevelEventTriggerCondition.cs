/// <summary>
/// Start rule for an event: wait TimeOffset seconds after the event with ID PreviousEventId
/// finishes.
/// </summary>
public class LevelEventTriggerCondition
{
    /// <summary>
    /// Counted down in place by the director each frame, so the value changes while waiting.
    /// </summary>
    public float TimeOffset;
    public float Delay;
    public int PreviousEventId;


    public LevelEventTriggerCondition(int previousEventId, float timeOffset)
    {
        PreviousEventId = previousEventId;
        TimeOffset = timeOffset;
        Delay = timeOffset;
    }
}
