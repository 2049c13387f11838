/*
 * Plays the Level1 scene through GameRun scripts, one command per line, and checks the printed
 * screens and the timestamped log. Screens[0] is the scene as it opens, and each later index is
 * the screen after that line of the script, so every index below depends on the exact order of the
 * script.
 */
using Xunit;

/// <summary>The jobs of the Level1 scene (the prototype scripts), played through the start.</summary>
public class Level1Tests
{
    [Fact]
    public void The_level1_button_replaces_the_main_scene_and_an_unlisted_scene_is_refused()
    {
        var run = new GameRun(GameRun.ToMainMenu + "\nclick Level1");
        Assert.Contains("Button TapToFight", run.Last);
        Assert.DoesNotContain("Button Play", run.Last);
        Assert.DoesNotContain("AdsConsole", run.Last);

        // A scene outside the build settings logs the load error, but the run goes on with a
        // screen that holds only the clock line.
        var refused = new GameRun("wait 0.1", "Level2");
        Assert.Contains("Error: Scene 'Level2' couldn't be loaded because it has not been added to the build settings", refused.Log);
        Assert.Equal("time 0.10\n", refused.Last);
    }

    [Fact]
    public void Tap_to_fight_shows_the_fighters_that_sidestep_and_punch()
    {
        var run = new GameRun("click TapToFight\ndown A\nwait 0.3\nup A\nkey W\nwait 0.2", "Level1");
        Assert.DoesNotContain("TapToFight", run.Screens[1]);
        Assert.Contains("Sprite PlayerTest: player idle at (0.00, -2.00)", run.Screens[1]);
        Assert.Contains("Sprite EnemySprite: enemy idle", run.Screens[1]);
        // Holding A sidesteps one unit left, and 0.3 s later the player is back at x 0 though A is
        // still down.
        Assert.Contains("Sprite PlayerTest: player idle at (-1.00, -2.00)", run.Screens[2]);
        Assert.Contains("Sprite PlayerTest: player idle at (0.00, -2.00)", run.Screens[3]);
        Assert.Contains("Sprite PlayerTest: player punch", run.Screens[5]);
        Assert.Contains("Sprite PlayerHitBox: hit box", run.Screens[5]);
        // The enemy may block or take the hit, so either state passes.
        Assert.Matches("EnemySprite: enemy (block|damage)", run.Screens[5]);
        Assert.Contains("Sprite PlayerTest: player idle", run.Last);
        Assert.DoesNotContain("PlayerHitBox", run.Last);
    }

    [Fact]
    public void The_enemy_attacks_and_a_hit_blocks_the_players_input()
    {
        var run = new GameRun("click TapToFight\nwait 5.2\nwait 0.4\nkey A\nwait 0.5\ndown A", "Level1");
        Assert.Contains("EnemySprite: enemy wind-up", run.Screens[2]);
        Assert.Contains("EnemySprite: enemy punch", run.Screens[3]);
        Assert.Contains("Sprite EnemyHitBox: hit box", run.Screens[3]);
        // Screens[4] follows the A key: while hit, the player ignores it and stays at x 0, yet the
        // later hold of A does sidestep.
        Assert.Contains("Sprite PlayerTest: player damage at (0.00, -2.00)", run.Screens[4]);
        Assert.Contains("Sprite PlayerTest: player idle at (-1.00, -2.00)", run.Last);

        // W at 5.4 s falls within the enemy's attack, so 0.1 s later the player is in damage
        // rather than punching.
        var hitWhileAttacking = new GameRun("click TapToFight\nwait 5.4\nkey W\nwait 0.1\nwait 0.5", "Level1");
        Assert.Contains("Sprite PlayerTest: player damage", hitWhileAttacking.Screens[4]);
        Assert.Contains("Sprite PlayerTest: player idle", hitWhileAttacking.Last);
        Assert.DoesNotContain("PlayerHitBox", hitWhileAttacking.Last);
    }

    [Fact]
    public void Rounds_end_on_the_timer_and_next_round_starts_another()
    {
        // After 30.1 s the end art replaces the controls art, but the NextRound button only
        // appears within the next 2 s.
        var run = new GameRun("wait 30.1\nwait 2\nclick NextRound\nwait 30.1", "Level1");
        Assert.Contains("Image RoundEndArt", run.Screens[1]);
        Assert.DoesNotContain("ControlsArt", run.Screens[1]);
        Assert.DoesNotContain("NextRound", run.Screens[1]);
        Assert.Contains("Button NextRound", run.Screens[2]);
        Assert.Contains("Image ControlsArt", run.Screens[3]);
        Assert.DoesNotContain("RoundEndArt", run.Screens[3]);
        Assert.Contains("Image RoundEndArt", run.Last);
        Assert.DoesNotContain("ControlsArt", run.Last);
    }

    [Fact]
    public void Camera_obstacles_colour_broadcast_and_collider_tests_run()
    {
        var run = new GameRun("wait 0.1\nwait 0.1\nwait 1\nkey Mouse0\nwait 0.1\nwait 0.1\nclick Broadcast\nwait 0.5\ndown A\nwait 1.1\nup A", "Level1");
        // A shake may pass through the origin, so the check fails only if both screens show the
        // camera there.
        Assert.False(run.Screens[1].Contains("Camera Camera at (0.00, 0.00)") && run.Screens[2].Contains("Camera Camera at (0.00, 0.00)"));
        Assert.Contains("Camera Camera at (0.00, 0.00)", run.Screens[3]);
        Assert.Contains("Sprite Obstacle(Clone): obstacle at (0.00, 0.00)", run.Screens[3]);
        // Mouse0 adds two clones at y 5 and y 1, with any x, and the y 1 one is on the line after
        // the other.
        Assert.Matches(@"Obstacle\(Clone\): obstacle at \(-?\d\.\d\d, 5\.00\)\n.*Obstacle\(Clone\): obstacle at \(-?\d\.\d\d, 1\.00\)", run.Screens[4]);
        Assert.False(run.Screens[5].Contains("Camera Camera at (0.00, 0.00)") && run.Screens[6].Contains("Camera Camera at (0.00, 0.00)"));
        Assert.Contains("Sprite ColorTest: colour test at (-3.00, 0.00) colour RGBA(1.00, 0.00, 0.00, 1.00)", run.Screens[0]);
        Assert.Contains("Sprite BroadcastTest: broadcast body at (2.00, 3.00)", run.Screens[7]);
        // The broadcast body shows at (2, 3) after the click and is gone 0.5 s later.
        Assert.DoesNotContain("broadcast body at (2.00, 3.00)", run.Screens[8]);
        Assert.Contains("Rec: BroadcastTest from: Broadcast", run.Log);
        Assert.Contains("PlayerTestNeo: player box at (3.00, -1.00) box off", run.Screens[8]);
        Assert.Contains("PlayerTestNeo: player box at (3.00, -1.00) box on", run.Screens[9]);
        Assert.Contains("COL: EnemyTestNeo", run.Log);
        Assert.Contains("PlayerTestNeo: player box at (3.00, -1.00) box off", run.Last);

        // A Mouse0 press during the opening shake still ends with the camera back at the origin.
        var clickedDuringShake = new GameRun("wait 0.1\nkey Mouse0\nwait 1", "Level1");
        Assert.Contains("Camera Camera at (0.00, 0.00)", clickedDuringShake.Last);
    }
}
