/// <summary>
/// Game states from None (0) through GameOver (5), in written order.
/// </summary>
public enum StateID
{
    None,
    Splash,
    LoadUp,
    GameplayInit,
    Gameplay,
    GameOver
}
