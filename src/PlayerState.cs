/// <summary>
/// Player states, numbered 0 to 5 in the order written.
/// </summary>
public enum PlayerState
{
    Idle,
    Punch,
    Block,
    GetHit,
    Dodge,
    DodgeLeft
}
