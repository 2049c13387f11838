/*
 * Builds the Main scene in code: the camera and manager roots, one Canvas child per MenuID
 * carrying its Menu script, the two fighters with their state scripts, and the AI wired to both.
 * Components are wired while every root is inactive. The final Activate, called with nothing to
 * keep inactive, turns all roots on in creation order, so GameManager, made last, wakes after the
 * rest. Objects built in one place reach another through fields: the HUD health sliders are passed
 * into BuildPlayer and BuildEnemy, and the lobby music clip is shared by SettingsMenu and
 * GameManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Main scene, built from code: managers, the canvas with every menu, the two fighters and the AI.
/// Roots are activated in the order they are made here.
/// </summary>
static class MainScene
{
    /// <summary>
    /// Three places must agree on this value: the session's round limit, the HUD's "1/11" label and
    /// the comment arrays, which get MaxRounds + 1 = 12 entries.
    /// </summary>
    const int MaxRounds = 11;

    public static void Build()
    {
        var scene = new SceneBuilder();
        AudioClip bgmLobby = SceneBuilder.Clip("lobby music");

        GameObject mainCamera = scene.Root("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraController>();

        DataManager data = scene.Root("DataManager").AddComponent<DataManager>();
        // Both comment arrays come from Comments and differ only in the leader word.
        data.strBidenComments = Comments("Player");
        data.strTrumpComment = Comments("Enemy");

        scene.Root("InputManager").AddComponent<InputManager>();

        SessionManager session = scene.Root("SessionManager").AddComponent<SessionManager>();
        session.roundTime = 30;
        session.maxRounds = MaxRounds;

        GameObject canvas = scene.Root("Canvas");

        SplashScreen splash = Menu<SplashScreen>(canvas, MenuID.SplashScreen);
        splash.introDelay = 2;
        splash.introAssets = new[]
        {
            SceneBuilder.Image(splash.gameObject, "TitleArt", SceneBuilder.Art("title")).gameObject,
            SceneBuilder.Image(splash.gameObject, "EagleArt", SceneBuilder.Art("eagle")).gameObject,
        };
        splash.continueButton = SceneBuilder.Button(splash.gameObject, "TapToContinue", () => splash.OnActive_TapToContinue()).gameObject;
        splash.sfxTitle = SceneBuilder.Clip("title");
        splash.sfxEagle = SceneBuilder.Clip("eagle");
        splash.sfxPunch = SceneBuilder.Clip("punch");

        MainMenu mainMenu = Menu<MainMenu>(canvas, MenuID.MainMenu);
        // The manager shares the MainMenu's object, so the Level1 and Quit buttons reach a second
        // script on the same menu.
        MainMenuMngr mainMenuMngr = mainMenu.gameObject.AddComponent<MainMenuMngr>();
        SceneBuilder.Button(mainMenu.gameObject, "Play", () => mainMenu.OnActive_Play());
        SceneBuilder.Button(mainMenu.gameObject, "Settings", () => mainMenu.OnActive_CloseSettingsMenu());
        SceneBuilder.Button(mainMenu.gameObject, "SFX", () => mainMenu.OnActive_SFX());
        SceneBuilder.Button(mainMenu.gameObject, "BGM", () => mainMenu.OnActive_BGM());
        SceneBuilder.Button(mainMenu.gameObject, "Level1", () => mainMenuMngr.OnPlayBtn());
        SceneBuilder.Button(mainMenu.gameObject, "Quit", () => mainMenuMngr.OnQuitBtn());

        SettingsMenu settings = Menu<SettingsMenu>(canvas, MenuID.SettingsMenu);
        settings.bgmLobby = bgmLobby;
        // The slider starts at its maximum of 1 before the listener is attached, so building it
        // calls nothing. The lambdas drop the new value, and the menu handlers run without
        // arguments.
        settings.AudioSlider = SceneBuilder.Slider(settings.gameObject, "Volume", 1, value => settings.OnAudioSlider());
        settings.MusicToggle = SceneBuilder.Toggle(settings.gameObject, "Music", on => settings.OnActive_MusicToggle());
        settings.SFXToggle = SceneBuilder.Toggle(settings.gameObject, "SFX", on => settings.OnToggle_SFX());
        SceneBuilder.Button(settings.gameObject, "Back", () => settings.OnActive_Back());

        PreroundMenu preround = Menu<PreroundMenu>(canvas, MenuID.Preround);
        // Unlike most button fields here, this one holds the Button component itself.
        preround.btnRoundStart = SceneBuilder.Button(preround.gameObject, "Fight", () => preround.OnActive_BtnPlay());

        HUD hud = Menu<HUD>(canvas, MenuID.HUD);
        hud.roundCounter = SceneBuilder.Text(hud.gameObject, "Round", "1");
        hud.txtRoundNumber = SceneBuilder.Text(hud.gameObject, "RoundOf", "1/" + MaxRounds);
        // The timer text sits under the HUD panel but is handed to SessionManager rather than to
        // the HUD.
        session.hudTimer = SceneBuilder.Text(hud.gameObject, "Timer", "30");
        // The health bars run from 0 to 100, start full and have no listener; they are passed to
        // the fighters later.
        Slider playerHealth = SceneBuilder.Slider(hud.gameObject, "PlayerHealth", 100);
        Slider enemyHealth = SceneBuilder.Slider(hud.gameObject, "EnemyHealth", 100);
        SceneBuilder.Button(hud.gameObject, "Pause", () => hud.OnActive_Pause());
        // This is left empty here: the Punch and Dodge buttons are added once BuildPlayer has made
        // the PlayerIdle they call.
        GameObject hudControls = SceneBuilder.Child(hud.gameObject, "Controls");

        PauseMenu pause = Menu<PauseMenu>(canvas, MenuID.GamePauseMenu);
        SceneBuilder.Button(pause.gameObject, "Home", () => pause.OnActive_Home());
        SceneBuilder.Button(pause.gameObject, "Resume", () => pause.OnActive_Resume());

        PostRoundMenu postround = Menu<PostRoundMenu>(canvas, MenuID.Postround);
        postround.currentScore = SceneBuilder.Text(postround.gameObject, "Score", "0");
        postround.highScore = SceneBuilder.Text(postround.gameObject, "HighScore", "0");
        GameObject result = SceneBuilder.Child(postround.gameObject, "RoundResult");
        // The image starts with no sprite; imgActors below holds the portraits in the order enemy,
        // then player.
        postround.imgWinner = SceneBuilder.Image(result, "Winner", null);
        postround.txtWinComment = SceneBuilder.Text(result, "Comment", "");
        postround.btnEndRound = SceneBuilder.Button(result, "Continue", () => postround.OnActive_OnClosePanelJabs()).gameObject;
        GameObject choices = SceneBuilder.Child(postround.gameObject, "RoundChoices");
        SceneBuilder.Button(choices, "NextRound", () => postround.OnActive_BeginRound());
        SceneBuilder.Button(choices, "PlayAgain", () => postround.OnActive_PlayAgain());
        SceneBuilder.Button(choices, "Home", () => postround.OnActive_Home());
        SceneBuilder.Button(choices, "Share", () => postround.OnActive_ShareScore());
        SceneBuilder.Button(choices, "Screenshot", () => postround.OnActive_PostScreenshot());
        postround.roundEndPanels = new[] { result, choices };
        postround.imgActors = new[] { SceneBuilder.Art("enemy portrait"), SceneBuilder.Art("player portrait") };

        MenuGameOver gameOver = Menu<MenuGameOver>(canvas, MenuID.GameOverMenu);
        gameOver.imgWinStatus = SceneBuilder.Image(gameOver.gameObject, "WinStatus", null);
        // Index 0 is the win art and index 1 is the lose art.
        gameOver.imgWinStatuses = new[] { SceneBuilder.Art("you win"), SceneBuilder.Art("you lose") };
        SceneBuilder.Button(gameOver.gameObject, "MainMenu", () => gameOver.OnActive_MainMenu());

        Text fps = SceneBuilder.Text(canvas, "FPS", "");
        fps.gameObject.AddComponent<FPSCounter>().display_Text = fps;
        Text adsConsole = SceneBuilder.Text(canvas, "AdsConsole", "");

        GUIManager gui = scene.Root("GUIManager").AddComponent<GUIManager>();
        gui.sfxButtonClick = SceneBuilder.Clip("button click");

        PlayerNeo player = BuildPlayer(scene, playerHealth);
        EnemyNeo enemy = BuildEnemy(scene, enemyHealth);
        postround.ctrPlayer = player;
        postround.ctrEnemy = enemy;
        // BuildPlayer adds PlayerIdle to the same root as PlayerNeo, so GetComponent on the
        // returned controller finds it.
        PlayerIdle playerIdle = player.GetComponent<PlayerIdle>();
        SceneBuilder.Button(hudControls, "Punch", () => playerIdle.Punch());
        SceneBuilder.Button(hudControls, "DodgeLeft", () => playerIdle.Dodge(-1));
        SceneBuilder.Button(hudControls, "DodgeRight", () => playerIdle.Dodge(1));

        AIController ai = scene.Root("AIController").AddComponent<AIController>();
        ai.plrController = player;
        // There are two enemy fields: enemyController takes the EnemyIdle script and enemyCtlr
        // takes the EnemyNeo controller on the same root.
        ai.enemyController = enemy.GetComponent<EnemyIdle>();
        ai.enemyCtlr = enemy;
        ai.playerInactivityTime = 3;
        ai.attackInitDelay = 0.6f;
        ai.attackDelay = 2;
        ai.blockProbability = 7;

        scene.Root("SocialMediaManager").AddComponent<SocialMediaManager>();

        AdsManager ads = scene.Root("AdsManager").AddComponent<AdsManager>();
        ads.consoleUI = adsConsole;
        SceneBuilder.Button(canvas, "ShowBanner", () => ads.ShowBanner());
        SceneBuilder.Button(canvas, "ShowInterstitial", () => ads.ShowInterstitial());

        // This root is created last, so with activation in creation order its Awake runs after
        // every other root's.
        GameManager game = scene.Root("GameManager").AddComponent<GameManager>();
        game.bgmLobby = bgmLobby;
        game.bgmInGame = SceneBuilder.Clip("in-game music");

        scene.Activate();
    }

    /// <summary>
    /// Builds the player root at (0, -2) with its state scripts, a sprite child with a one-second
    /// animation clip, a punch box and a body box. It then wires the cross references and returns
    /// the controller.
    /// </summary>
    static PlayerNeo BuildPlayer(SceneBuilder scene, Slider healthBar)
    {
        GameObject root = scene.Root("Player", 0, -2);
        PlayerNeo player = root.AddComponent<PlayerNeo>();
        PlayerIdle idle = root.AddComponent<PlayerIdle>();
        root.AddComponent<PlayerPunch>().sfxPunch = SceneBuilder.Clip("player punch");
        root.AddComponent<PlayerBlock>();
        root.AddComponent<PlayerGetHit>().sfxGetHit = new[] { SceneBuilder.Clip("player hit 1"), SceneBuilder.Clip("player hit 2") };
        PlayerDodge dodge = root.AddComponent<PlayerDodge>();
        dodge.sfxDodge = SceneBuilder.Clip("dodge");

        GameObject sprite = SceneBuilder.Child(root, "PlayerSprite");
        SceneBuilder.Sprite(sprite, "player");
        SceneBuilder.Animator(sprite, "player animation", 1);
        GameObject punchBox = SceneBuilder.Child(root, "PlayerPunchBox", 0, 4);
        // Local (0, 4) from y = -2 places the punch box at world (0, 2), where the enemy root
        // stands; the box is a trigger tagged Player.
        SceneBuilder.Box(punchBox, true, "Player");
        GameObject body = SceneBuilder.Child(root, "PlayerBody");
        PlayerPhyx physx = body.AddComponent<PlayerPhyx>();
        physx.playerController = player;

        player.healthBar = healthBar;
        player.hitBoxPunch = punchBox;
        // The body's trigger collider is stored once, and the same object is given to PlayerDodge
        // at the end, so both scripts refer to one collider.
        player.hitBoxBody = SceneBuilder.Box(body, true);
        idle.physx = physx;
        dodge.playerHitBoxBody = player.hitBoxBody;
        return player;
    }

    /// <summary>
    /// Builds the enemy root at (0, 2) with a solid box, a sprite child, a punch box and eight
    /// state scripts, each pointed at the EnemyNeo controller through its controller field.
    /// </summary>
    static EnemyNeo BuildEnemy(SceneBuilder scene, Slider healthBar)
    {
        GameObject root = scene.Root("Enemy", 0, 2);
        SceneBuilder.Box(root, false);
        EnemyNeo enemy = root.AddComponent<EnemyNeo>();
        root.AddComponent<EnemyIdle>().controller = enemy;
        EnemyPunch punch = root.AddComponent<EnemyPunch>();
        punch.controller = enemy;
        punch.sfxPunch = SceneBuilder.Clip("enemy punch");
        EnemyBlock block = root.AddComponent<EnemyBlock>();
        block.controller = enemy;
        block.sfxBlock = SceneBuilder.Clip("block");
        EnemyGetHit getHit = root.AddComponent<EnemyGetHit>();
        getHit.controller = enemy;
        getHit.sfxGetHit = new[] { SceneBuilder.Clip("enemy hit 1"), SceneBuilder.Clip("enemy hit 2") };
        root.AddComponent<EnemyUpperCut>().controller = enemy;
        EnemyDodge dodge = root.AddComponent<EnemyDodge>();
        dodge.controller = enemy;
        dodge.sfxDodge = SceneBuilder.Clip("enemy dodge");
        root.AddComponent<EnemyKnockedOut>().controller = enemy;
        EnemyInitJab initJab = root.AddComponent<EnemyInitJab>();
        initJab.controller = enemy;
        initJab.sfxInitPunch = SceneBuilder.Clip("wind-up");

        GameObject sprite = SceneBuilder.Child(root, "EnemySprite");
        SceneBuilder.Sprite(sprite, "enemy");
        SceneBuilder.Animator(sprite, "enemy animation", 1);
        GameObject punchBox = SceneBuilder.Child(root, "EnemyPunchBox", 0, -4);

        enemy.healthBar = healthBar;
        // From y = 2, local (0, -4) puts this trigger at world (0, -2), on the player. Unlike the
        // player's GameObject field, hitBox here takes the collider itself.
        enemy.hitBox = SceneBuilder.Box(punchBox, true, "Enemy");
        return enemy;
    }

    /// <summary>
    /// The child is named after the enum value, so MenuID.GamePauseMenu becomes an object called
    /// GamePauseMenu, and menuID is set before the canvas is activated.
    /// </summary>
    static T Menu<T>(GameObject canvas, MenuID id) where T : Menu
    {
        T menu = SceneBuilder.Child(canvas, id.ToString()).AddComponent<T>();
        menu.menuID = id;
        return menu;
    }

    // Placeholder text, one entry per round number up to the last round.
    static string[] Comments(string leader)
    {
        // Range(0, MaxRounds + 1) yields 0 to 11, so index 0 exists too: "Player leads: comment 0"
        // up to "Player leads: comment 11".
        return Enumerable.Range(0, MaxRounds + 1).Select(round => leader + " leads: comment " + round).ToArray();
    }
}
