/// <summary>
/// Nested enum of infantry animation states, numbered from 1: RUNNING 1, FIRE 2, DEATH 3.
/// </summary>
public class ANIMSTATES
{
    public enum Infantry
    {
        RUNNING = 1,
        FIRE,
        DEATH
    }
}
