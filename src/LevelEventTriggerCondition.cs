/// <summary>
/// Start rule for an event: wait TimeOffset seconds after the event with ID PreviousEventIndex
/// finishes.
/// </summary>
public class LevelEventTriggerCondition
{
    /// <summary>
    /// Counted down in place by the director each frame, so the value changes while waiting.
    /// </summary>
    public float TimeOffset;
    public float Delay;
    public int PreviousEventIndex;


    public LevelEventTriggerCondition(int previousEventIndex, float timeOffset)
    {
        PreviousEventIndex = previousEventIndex;
        TimeOffset = timeOffset;
        Delay = timeOffset;
    }
}
