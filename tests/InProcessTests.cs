/*
 * Checks game rules (menus, the state machine, singletons, rounds and the runner's taps, hurdles
 * and scoring) inside this process, driving frames by hand through Host.Step. xUnit builds a new
 * class instance for each test, so the constructor runs first every time. Because the collection
 * is not parallel, the shared static world and game statics never see two tests at once.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that need no scene, run in this process through the engine stand-in; one sequential
/// collection, the world ended before each test.
/// </summary>
[CollectionDefinition("In-process", DisableParallelization = true)]
public class InProcessCollection { }

[Collection("In-process")]
public class InProcessTests
{
    /// <summary>
    /// Host.Reset drops every object and coroutine. GameManager's static delegates are cleared so
    /// handlers added by an earlier test never fire here. UNITY_PERSISTENT_DATA_PATH gets a fresh
    /// empty temp directory for each test.
    /// </summary>
    public InProcessTests()
    {
        Host.Reset();
        GameManager.OnGameStateSwitched = null;
        GameManager.IsGamePlaying = null;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("boxing").FullName);
    }

    /// <summary>
    /// The new object is active, so Awake and OnEnable run inside AddComponent. menuID is therefore
    /// set only after they have run.
    /// </summary>
    static Menu AddMenu(MenuID id)
    {
        Menu menu = new GameObject(id.ToString()).AddComponent<Menu>();
        menu.menuID = id;
        return menu;
    }

    [Fact]
    public void Menus_stack_and_close_back_to_the_one_below()
    {
        Menu main = AddMenu(MenuID.MainMenu), settings = AddMenu(MenuID.SettingsMenu);
        GUIManager gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        // Adding the GUIManager must leave every menu hidden.
        Assert.False(main.gameObject.activeSelf || settings.gameObject.activeSelf);

        gui.OpenMenu(MenuID.MainMenu);
        gui.OpenMenu(MenuID.SettingsMenu);
        // Reopening Settings and opening HUD, which has no Menu here, must leave just Main then
        // Settings open, as the two closes below show.
        gui.OpenMenu(MenuID.SettingsMenu);
        gui.OpenMenu(MenuID.HUD);
        Assert.True(main.gameObject.activeSelf && settings.gameObject.activeSelf);

        gui.CloseMenu();
        Assert.False(settings.gameObject.activeSelf);
        Assert.True(main.gameObject.activeSelf);
        gui.CloseMenu();
        Assert.False(main.gameObject.activeSelf);

        gui.OpenMenu(MenuID.MainMenu);
        gui.OpenMenu(MenuID.SettingsMenu);
        gui.CloseAllActiveMenus();
        Assert.False(main.gameObject.activeSelf || settings.gameObject.activeSelf);
        // After CloseAllActiveMenus a menu opens on its own.
        gui.OpenMenu(MenuID.SettingsMenu);
        Assert.True(settings.gameObject.activeSelf);
    }

    [Fact]
    public void Switching_to_the_same_state_enters_again_without_exit()
    {
        StateMachine machine = new GameObject("FSM").AddComponent<StateMachine>();
        string calls = "";
        State a = new State("a") { OnEnter = () => calls += "+a", OnExit = () => calls += "-a", OnUpdate = () => calls += "a" };
        State b = new State("b") { OnEnter = () => calls += "+b", OnExit = () => calls += "-b" };

        // Trace of calls: the first switch gives "+a", and the same-state switch gives "+a" again
        // with no "-a". The one step adds "a" through OnUpdate, and the switch to b gives "-a+b".
        machine.SwitchState(a);
        machine.SwitchState(a);
        Host.Step();
        machine.SwitchState(b);
        Assert.Equal("+a+aa-a+b", calls);
    }

    [Fact]
    public void A_second_copy_of_a_singleton_is_destroyed_and_the_first_stays_the_instance()
    {
        SocialMediaManager first = new GameObject("First").AddComponent<SocialMediaManager>();
        GameObject copy = new GameObject("Copy");
        copy.AddComponent<SocialMediaManager>();
        // Only Awake and OnEnable, then OnDisable, reach the copy before it goes inactive, so the
        // duplicate must be caught there. It is removed at the end of the step.
        copy.SetActive(false);
        Host.Step();
        Assert.True(copy == null);
        Assert.Same(first, SocialMediaManager.Instance);
    }

    [Fact]
    public void A_disabled_ai_or_hud_no_longer_hears_the_rounds()
    {
        GameObject aiObject = new GameObject("AIController"), playerObject = new GameObject("Player"), hudObject = new GameObject("HUD");
        // The objects stay inactive while components are added, so nothing awakes before
        // plrController, attackDelay and roundCounter are set.
        aiObject.SetActive(false);
        playerObject.SetActive(false);
        hudObject.SetActive(false);
        AIController ai = aiObject.AddComponent<AIController>();
        ai.plrController = playerObject.AddComponent<PlayerNeo>();
        ai.attackDelay = 2;
        HUD hud = hudObject.AddComponent<HUD>();
        hud.roundCounter = new GameObject("Round").AddComponent<Text>();
        aiObject.SetActive(true);
        hudObject.SetActive(true);
        DataManager.roundNumber = 1;
        SessionManager.Instance.BeginRound();
        // One round takes attackDelay from 2 to 1.8, compared to three decimals.
        Assert.Equal(1.8f, ai.attackDelay, 3);
        Assert.Equal("1", hud.roundCounter.text);

        // Once disabled, the AI and HUD must miss the second BeginRound: delay and text stay as
        // they were.
        aiObject.SetActive(false);
        hudObject.SetActive(false);
        hud.roundCounter.text = "";
        SessionManager.Instance.BeginRound();
        Assert.Equal(1.8f, ai.attackDelay, 3);
        Assert.Equal("", hud.roundCounter.text);
    }

    // The runner prototype: a tagged player with PlayerMovements and PlayerPhysics, a camera and
    // PlayerController, after its first frame.
    static GameObject Runner()
    {
        new GameObject("Camera").AddComponent<Camera>();
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().isTrigger = true;
        PlayerMovements movements = player.AddComponent<PlayerMovements>();
        movements.horizontalSpeed = 100;
        movements.verticalSpeed = 200;
        player.AddComponent<PlayerPhysics>();
        PlayerController controller = new GameObject("PlayerController").AddComponent<PlayerController>();
        controller.shakeDuration = 1;
        controller.shakeMagnitude = 1;
        // This step sends Start to every script before gameplay begins.
        Host.Step();
        GameManager.Instance.SwitchGameState(StateID.Gameplay);
        GameManager.Instance.StartGameplay(true);
        return player;
    }

    static GameObject Box(string tag)
    {
        // The box's collider is not a trigger. The pair still counts because the runner's collider
        // is.
        GameObject box = new GameObject(tag) { tag = tag };
        box.AddComponent<BoxCollider2D>();
        return box;
    }

    [Fact]
    public void A_tap_pushes_the_runner_up_and_left_or_right()
    {
        Rigidbody2D body = Runner().GetComponent<Rigidbody2D>();
        InputManager.Instance.BroadCastEvent(TapRegion.Center);
        Assert.True(body.velocity.x == 0 && body.velocity.y > 0);
        InputManager.Instance.BroadCastEvent(TapRegion.Left);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        InputManager.Instance.BroadCastEvent(TapRegion.Center);
        Assert.True(body.velocity.x < 0);
        InputManager.Instance.BroadCastEvent(TapRegion.Right);
        Assert.True(body.velocity.x > 0);

        // A longer frame gives the same push.
        Vector2 push = body.velocity;
        // With timeScale 0.5 the step's deltaTime is half of Frame, about 0.0167. The tap must
        // still leave exactly the same velocity, so the push does not depend on frame time.
        Time.timeScale = 0.5f;
        Host.Step();
        InputManager.Instance.BroadCastEvent(TapRegion.Right);
        Assert.True(body.velocity == push);
    }

    [Fact]
    public void A_hurdle_stops_input_shakes_the_camera_and_ends_the_game_later()
    {
        GameObject player = Runner();
        StateID last = StateID.None;
        GameManager.OnGameStateSwitched += state => last = state;
        Box("Hurdle");
        Host.Step();
        Host.Step();
        Assert.NotEqual(0, CameraController.mainCam.transform.localPosition.x);
        InputManager.Instance.BroadCastEvent(TapRegion.Left);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(player.GetComponent<Collider2D>().enabled);

        // Game over must not have come 42 steps after the hurdle (about 1.4 s at 30 per second),
        // but must have come by 52 (about 1.73 s).
        for (int frame = 0; frame < 40; frame++) Host.Step();
        Assert.Equal(StateID.None, last);
        for (int frame = 0; frame < 10; frame++) Host.Step();
        Assert.Equal(StateID.GameOver, last);
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void A_score_box_scores_once_and_keeps_the_high_score()
    {
        Runner();
        // DataManager's scores are static and survive Host.Reset, so they are zeroed here.
        DataManager.currentScore = 0;
        DataManager.highScore = 0;
        int updates = 0;
        DataManager.Instance.OnScoreUpdated += score => updates++;
        GameObject scoreBox = Box("ScoreBox");
        // Two steps: the overlap must score exactly once and hide the box, and the high score of 1
        // must reach PlayerPrefs.
        Host.Step();
        Host.Step();
        Assert.False(scoreBox.activeSelf);
        Assert.Equal(1, DataManager.currentScore);
        Assert.Equal(1, updates);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void Gameplay_resets_and_shows_the_runner_and_game_over_hides_it()
    {
        GameObject player = Runner();
        // The runner is moved and its collider disabled, so that entering Gameplay has to undo
        // both.
        player.transform.position = new Vector3(4, 5, 0);
        player.GetComponent<Collider2D>().enabled = false;
        GameManager.Instance.SwitchGameState(StateID.GameOver);
        Assert.False(player.activeSelf);

        GameManager.Instance.SwitchGameState(StateID.Gameplay);
        Assert.True(player.activeSelf);
        Assert.True(player.transform.position == Vector3.zero);
        Assert.True(player.GetComponent<Collider2D>().enabled);
    }
}
