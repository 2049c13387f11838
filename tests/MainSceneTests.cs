using Xunit;

public class MainSceneTests
{
    [Fact]
    public void Escape_ends_the_game()
    {
        var run = new GameRun("wait 0.1\nkey Escape\nwait 1");
        Assert.Contains("Text FPS: 30 FPS", run.Screens[1]);
        Assert.Equal(3, run.Screens.Length);
    }
}
