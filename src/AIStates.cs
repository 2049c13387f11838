/// <summary>
/// Three AI modes, numbered 0 to 2 in the order written.
/// </summary>
public enum AIStates
{
    idle,
    monitor,
    attack
}
