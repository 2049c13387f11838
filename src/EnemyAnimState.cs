/// <summary>
/// Enemy animations; each value is the animator's AnimId.
/// </summary>
public enum EnemyAnimState
{
    Idle,
    Punch,
    Block,
    GetHit,
    Dodge,
    UpperCut,
    InitJab
}
