/*
 * Runs the Main scene through GameRun scripts and checks the screens and the log, where each log
 * line carries its time in brackets and LoggedAt gives the time of the line matching a pattern.
 * ToMainMenu and ToRound are script prefixes of two and five commands, ending at the main menu and
 * in the first round, so indexes such as Screens[3] or Screens[6] count on from them. A run's
 * DataPath holds what the game saved and can be handed to a later run.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The jobs of the Main scene, each played through the start as a child process.</summary>
public class MainSceneTests
{
    [Fact]
    public void Splash_shows_the_intro_then_the_main_menu_with_the_lobby_music()
    {
        var run = new GameRun("wait 1.9\nwait 0.3\nclick TapToContinue");
        Assert.Contains("Image TitleArt: title", run.Screens[1]);
        Assert.DoesNotContain("TapToContinue", run.Screens[1]);
        Assert.DoesNotContain("TitleArt", run.Screens[2]);
        Assert.Contains("Button TapToContinue", run.Screens[2]);
        foreach (string button in new[] { "Play", "Settings", "SFX", "BGM", "Level1", "Quit" })
            Assert.Contains("Button " + button + "\n", run.Screens[3]);
        // The intro cues play at about 1 s, 1.1 s and 2.1 s into the run.
        Assert.InRange(run.LoggedAt("title plays once"), 0.95, 1.1);
        Assert.InRange(run.LoggedAt("eagle plays once"), 1.05, 1.2);
        Assert.InRange(run.LoggedAt("punch plays once"), 2.05, 2.2);
        Assert.Contains("lobby music plays in a loop at volume 0.00", run.Log);
    }

    [Fact]
    public void Settings_change_what_plays_and_are_saved_for_the_next_run()
    {
        var run = new GameRun(GameRun.ToMainMenu + "\nclick Settings\nslide Volume 0.6\ntoggle Music\ntoggle Music\ntoggle SFX\nclick Back");
        Assert.Contains("Slider Volume: 1\n  Toggle Music: on\n  Toggle SFX: on", run.Screens[3]);
        Assert.Contains("lobby music muted at volume 0.60", run.Log);
        // Searching only after the mute line proves the music came back after being muted.
        Assert.Contains("lobby music plays in a loop at volume 0.60", run.Log.Substring(run.Log.IndexOf("muted at volume 0.60")));
        Assert.Contains("Slider Volume: 0.6\n  Toggle Music: on", run.Screens[6]);
        Assert.Contains("Button Play", run.Last);

        // A new process given the same DataPath opens with the saved volume and toggles.
        var again = new GameRun(GameRun.ToMainMenu + "\nclick Settings", dataPath: run.DataPath);
        Assert.Contains("Slider Volume: 0.6\n  Toggle Music: on\n  Toggle SFX: off", again.Last);
    }

    [Fact]
    public void Play_leads_through_the_preround_screen_to_round_one()
    {
        // Fight is absent 1.4 s after Play and present 0.1 s later, so the preround screen waits
        // between those times.
        var run = new GameRun(GameRun.ToMainMenu + "\nclick Play\nwait 1.4\nwait 0.1\nclick Fight\nwait 1");
        Assert.DoesNotContain("Fight", run.Screens[3]);
        Assert.DoesNotContain("Fight", run.Screens[4]);
        Assert.Contains("Button Fight", run.Screens[5]);
        Assert.Contains("Text Round: 1\n  Text RoundOf: 1/11\n  Text Timer: 30\n  Slider PlayerHealth: 100\n  Slider EnemyHealth: 100", run.Screens[6]);
        Assert.Contains("Text Timer: 29", run.Last);
        Assert.Contains("in-game music plays in a loop", run.Log);
    }

    [Fact]
    public void A_punch_is_blocked_or_lands()
    {
        var run = new GameRun(GameRun.ToRound + "\nwait 3.1\nkey W\nwait 1.5");
        // W comes at 3.1 s, after the jab has begun; a block leaves 100 health and a hit takes 10.
        bool blocked = run.Log.Contains("ENEMY_STATE: Enemy (EnemyBlock)");
        Assert.Contains(blocked ? "EnemyHealth: 100" : "EnemyHealth: 90", run.Last);
        // The punch cut the enemy's wind-up short, so its blow never comes.
        Assert.True(run.LoggedAt(@"Enemy \(EnemyInitJab\)") < run.LoggedAt("Punch$"));
        Assert.DoesNotContain("ENEMY_STATE: Enemy (EnemyPunch)", run.Log);
        // The player is back in idle (the AI watches again) the punch offset, 0.3 s, after the 1 s clip.
        Match idleAgain = Regex.Match(run.Log, @"\[([\d.]+)\] Punch\n(?:.*\n)*?\[([\d.]+)\] AI_FSM_ENTER: Monitor");
        Assert.Equal(1.3, double.Parse(idleAgain.Groups[2].Value, CultureInfo.InvariantCulture) - double.Parse(idleAgain.Groups[1].Value, CultureInfo.InvariantCulture), 2);
    }

    [Fact]
    public void An_idle_player_is_punched()
    {
        var run = new GameRun(GameRun.ToRound + "\nwait 3.8");
        // The enemy's jab starts 3 to 3.1 s after gameplay begins and is followed by its punch,
        // which costs 10 health.
        Assert.InRange(run.LoggedAt(@"Enemy \(EnemyInitJab\)") - run.LoggedAt("Switching state: Gameplay$"), 3, 3.1);
        Assert.True(run.LoggedAt(@"Enemy \(EnemyInitJab\)") < run.LoggedAt(@"Enemy \(EnemyPunch\)"));
        Assert.Contains("PlayerHealth: 90", run.Last);
    }

    [Fact]
    public void A_dodge_steps_aside_from_the_counter_punch()
    {
        // Screens[7] follows the A key, so the dodge is at x -1; 1.5 s later the player is back
        // and the enemy's punch has missed.
        var run = new GameRun(GameRun.ToRound + "\nwait 0.5\nkey A\nwait 1.5");
        Assert.Contains("PlayerSprite: player at (-1.00, -2.00)", run.Screens[7]);
        Assert.Contains("ENEMY_STATE: Enemy (EnemyPunch)", run.Log);
        Assert.Contains("PlayerSprite: player at (0.00, -2.00)", run.Last);
        Assert.Contains("PlayerHealth: 100", run.Last);
    }

    [Fact]
    public void The_timer_ends_the_round_and_next_round_starts_round_two()
    {
        var run = new GameRun(GameRun.ToRound + "\nwait 31\nkey W\nwait 0.6\nclick Continue\nclick NextRound");
        Assert.Contains("Image Winner: enemy portrait\n  Text Comment: Enemy leads: comment 2\n  Text FPS", run.Screens[6]);
        Assert.Contains("Button Continue", run.Screens[8]);
        Assert.Contains("Button NextRound\n  Button PlayAgain\n  Button Home\n  Button Share\n  Button Screenshot", run.Screens[9]);
        Assert.Contains("Text Round: 2", run.Last);
        // Between rounds the player takes no input.
        Assert.DoesNotMatch(@"\] Punch\n", run.Log);
    }

    [Fact]
    public void A_knock_out_ends_the_game_and_main_menu_hides_the_fighters()
    {
        // Round two ends with the player's loss well within the 18 s wait, before its 30 s timer
        // runs out.
        var run = new GameRun(GameRun.ToRound + "\nwait 31.6\nclick Continue\nclick NextRound\nwait 18\nclick MainMenu");
        Assert.Contains("Image WinStatus: you lose", run.Screens[9]);
        // GameOver is logged at the end of each round, here round one and the knock-out.
        Assert.Equal(2, Regex.Matches(run.Log, "Switching state: GameOver").Count);
        Assert.Contains("Button Play", run.Last);
        Assert.DoesNotContain("Sprite", run.Last);
    }

    [Fact]
    public void Pause_freezes_the_timer_until_resume()
    {
        // The timer reads 29 before the pause, still 29 after 2 paused seconds, and 28 one second
        // after resuming.
        var run = new GameRun(GameRun.ToRound + "\nwait 1\nclick Pause\nwait 2\nclick Resume\nwait 1\nclick Pause\nclick Home");
        Assert.Contains("Timer: 29", run.Screens[6]);
        Assert.Contains("Button Resume", run.Screens[8]);
        Assert.Contains("Timer: 29", run.Screens[8]);
        Assert.DoesNotContain("Resume", run.Screens[9]);
        Assert.Contains("Timer: 28", run.Screens[10]);
        Assert.Contains("Button Play", run.Last);
    }

    [Fact]
    public void Share_and_screenshot_start_the_share_sheet()
    {
        var run = new GameRun(GameRun.ToRound + "\nwait 31.6\nclick Continue\nclick Share\nwait 0.1\nclick Screenshot\nwait 0.1");
        Assert.Matches(@"\[share sheet\] .*createChooser.*EXTRA_TEXT, text body", run.Log);
        // Single requires exactly one PNG in the data folder, and the share log must name it as a
        // file URI.
        string png = Directory.GetFiles(run.DataPath, "*.png").Single();
        Assert.Contains("file://" + png, run.Log);
        byte[] header = File.ReadAllBytes(png).Take(24).ToArray();
        // The PNG signature and the IHDR chunk header fill the first 16 bytes, so bytes 16 to 23
        // are the image width and height as big-endian 32-bit integers.
        Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, header.Skip(16));
    }

    [Fact]
    public void Ads_show_their_steps_in_the_console()
    {
        var run = new GameRun("wait 0.1\nclick ShowBanner\nclick ShowInterstitial\nclick ShowBanner");
        // Each ad step appends its message after a semicolon, so the console keeps the whole
        // history.
        Assert.Contains("Text AdsConsole: ;Disp banr;Banner load;Disp inter;Disp banr;Banner load", run.Last);
        Assert.Contains("[ads] banner", run.Log);
        Assert.Contains("[ads] interstitial", run.Log);
    }

    [Fact]
    public void Escape_or_quit_ends_the_game()
    {
        var run = new GameRun("wait 0.1\nkey Escape\nwait 1");
        Assert.Contains("Text FPS: 30 FPS", run.Screens[1]);
        // Escape after the first wait leaves three screens and the trailing wait prints none; Quit
        // after the menu likewise ends the output.
        Assert.Equal(3, run.Screens.Length);
        Assert.Equal(4, new GameRun(GameRun.ToMainMenu + "\nclick Quit\nwait 1").Screens.Length);
    }

    [Fact]
    public void A_mistake_prints_one_error_and_the_game_goes_on()
    {
        var run = new GameRun("click Nothing\ndance\nwait 0.1");
        // The error for the missing button is printed once, and the run still reaches 0.1 s.
        Assert.Single(Regex.Matches(run.Screens[0], "^error: no Button 'Nothing' on screen", RegexOptions.Multiline));
        Assert.Contains("error: unknown command 'dance'", run.Screens[1]);
        Assert.Contains("time 0.10", run.Last);
    }

    [Fact]
    public void Main_menu_sfx_and_bgm_switch_their_volumes_off_and_on()
    {
        // Screens[5] is the settings panel opened after SFX and BGM were clicked; the second pair
        // of clicks restores the defaults.
        var run = new GameRun(GameRun.ToMainMenu + "\nclick SFX\nclick BGM\nclick Settings\nclick Back\nclick BGM\nclick SFX\nclick Settings");
        Assert.Contains("lobby music muted", run.Log);
        Assert.Contains("Slider Volume: 0\n  Toggle Music: off\n  Toggle SFX: off", run.Screens[5]);
        Assert.Contains("Slider Volume: 1\n  Toggle Music: on\n  Toggle SFX: on", run.Last);
    }

    [Fact]
    public void A_match_lasts_max_rounds_then_the_game_is_over()
    {
        // Twenty-one dodges of 1.5 s each span 31.5 s, longer than a round, so every round runs
        // out its timer.
        string dodging = string.Concat(Enumerable.Repeat("\nkey A\nwait 1.5", 21));
        string round = dodging + "\nclick Continue\nclick NextRound";
        // Ten rounds end with Continue and NextRound, then an eleventh, the RoundOf limit, is
        // played out, after which the game is over.
        var run = new GameRun(GameRun.ToRound + string.Concat(Enumerable.Repeat(round, 10)) + dodging);
        Assert.DoesNotContain("error", run.Output);
        Assert.Contains("Text Round: 11", run.Output);
        Assert.Equal(11, Regex.Matches(run.Log, "Switching state: GameOver").Count);
        Assert.Contains("Image WinStatus", run.Last);
    }
}
