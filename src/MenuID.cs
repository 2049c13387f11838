/// <summary>
/// Identifies each menu; MainScene names every menu object after these names.
/// </summary>
public enum MenuID
{
    SplashScreen,
    MainMenu,
    SettingsMenu,
    Preround,
    HUD,
    GamePauseMenu,
    Postround,
    GameOverMenu
}
