/*
 * Builds the Level1 scene in code through SceneBuilder. Every root is created inactive, then its
 * children, sprites, colliders and scripts are added and their fields set, and the closing
 * Activate call switches the roots on in creation order. The player, the enemy and the Prefabs
 * root are left out of that call, so they stay inactive after Build. The player and enemy reach
 * DummyManager through its objects array, and the obstacle is reachable only through Test's
 * obstacle field. Canvas buttons call into DummyManager and BroadcastTest through lambdas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level1, MainMenuMngr's scene: the prototype scripts (sprite-swapping fighters, DummyManager's
/// rounds, camera shake, obstacles, colour, broadcast and collider tests).
/// </summary>
static class Level1Scene
{
    /// <summary>
    /// Program registers this method under the scene name Level1.
    /// </summary>
    public static void Build()
    {
        var scene = new SceneBuilder();

        GameObject camera = scene.Root("Camera");
        camera.AddComponent<Camera>();
        CamShake shake = camera.AddComponent<CamShake>();
        // These values are set before Activate, so they are already in place when the camera's
        // scripts wake.
        shake.dur = 0.5f;
        shake.mag = 0.1f;

        GameObject canvas = scene.Root("Canvas");
        GameObject tapToFight = SceneBuilder.Child(canvas, "TapToFightPanel");
        GameObject controls = SceneBuilder.Child(canvas, "Controls");
        SceneBuilder.Image(controls, "ControlsArt", SceneBuilder.Art("controls"));
        GameObject roundEnd = SceneBuilder.Child(canvas, "RoundEnd");
        SceneBuilder.Image(roundEnd, "RoundEndArt", SceneBuilder.Art("round over"));
        // The panel is switched off on itself, so it stays hidden after the Canvas root is
        // activated.
        roundEnd.SetActive(false);
        Text fps = SceneBuilder.Text(canvas, "FPS", "");
        fps.gameObject.AddComponent<FPSCounter>().display_Text = fps;

        GameObject player = scene.Root("PlayerTest", 0, -2);
        // Local (0, 4) under a root at y = -2 puts the hit box at world (0, 2), which is the enemy
        // root's position.
        GameObject playerHitBox = SceneBuilder.Child(player, "PlayerHitBox", 0, 4);
        SceneBuilder.Sprite(playerHitBox, "hit box");
        SceneBuilder.Box(playerHitBox, true);
        SceneBuilder.Sprite(player, "player idle");
        SceneBuilder.Box(player, false);
        PlayerTest playerTest = player.AddComponent<PlayerTest>();
        playerTest.punchSprite = SceneBuilder.Art("player punch");
        playerTest.takeDamageSprite = SceneBuilder.Art("player damage");

        GameObject enemy = scene.Root("EnemyBehavior", 0, 2);
        SceneBuilder.Sprite(SceneBuilder.Child(enemy, "EnemySprite"), "enemy idle");
        // This mirrors the player: local (0, -4) under y = 2 lands at world (0, -2), on the
        // player.
        GameObject enemyHitBox = SceneBuilder.Child(enemy, "EnemyHitBox", 0, -4);
        SceneBuilder.Sprite(enemyHitBox, "hit box");
        SceneBuilder.Box(enemyHitBox, true);
        SceneBuilder.Box(enemy, false);
        EnemyBehavior enemyBehavior = enemy.AddComponent<EnemyBehavior>();
        enemyBehavior.damageSprite = SceneBuilder.Art("enemy damage");
        enemyBehavior.atkInitSprite = SceneBuilder.Art("enemy wind-up");
        enemyBehavior.atkLandSprite = SceneBuilder.Art("enemy punch");
        enemyBehavior.blockSprite = SceneBuilder.Art("enemy block");
        enemyBehavior.hitBox = enemyHitBox;

        DummyManager dummy = scene.Root("DummyManager").AddComponent<DummyManager>();
        dummy.mainCanvas = tapToFight;
        dummy.objects = new[] { player, enemy };
        dummy.roundTimer = 30;
        dummy.hudControls = controls;
        dummy.roundEndPanel = roundEnd;
        // The field stores the button's GameObject, which sits inside the inactive round-end
        // panel.
        dummy.tapButton = SceneBuilder.Button(roundEnd, "NextRound", () => dummy.OnActive_NextRound()).gameObject;
        SceneBuilder.Button(tapToFight, "TapToFight", () => dummy.OnActive_EnableObjects());

        // The obstacle is a prefab: active itself, under a root that is never activated.
        GameObject prefabs = scene.Root("Prefabs");
        GameObject obstacle = SceneBuilder.Child(prefabs, "Obstacle");
        SceneBuilder.Sprite(obstacle, "obstacle");
        Test test = scene.Root("Test").AddComponent<Test>();
        test.obstacle = obstacle;
        test.number = 1;
        test.maxVerticalLimit = 3;
        test.maxHorizontalLimit = 2;

        GameObject colorTest = scene.Root("ColorTest", -3, 0);
        SceneBuilder.Sprite(colorTest, "colour test");
        colorTest.AddComponent<ColorTest>();
        scene.Root("ColorTestUI").AddComponent<ColorTestUI>().colors = new Color(1, 0, 0);

        GameObject broadcastBody = scene.Root("BroadcastTest", 2, 3);
        SceneBuilder.Sprite(broadcastBody, "broadcast body");
        broadcastBody.AddComponent<Rigidbody>().useGravity = false;
        BroadcastTest broadcast = broadcastBody.AddComponent<BroadcastTest>();
        SceneBuilder.Button(canvas, "Broadcast", () => broadcast.RecBroadcast("Broadcast"));

        GameObject playerBox = scene.Root("PlayerTestNeo", 3, -1);
        SceneBuilder.Sprite(playerBox, "player box");
        SceneBuilder.Box(playerBox, false);
        playerBox.AddComponent<PlayerTestNeo>();
        GameObject enemyBox = scene.Root("EnemyTestNeo", 3, -0.5f);
        SceneBuilder.Sprite(enemyBox, "enemy box");
        SceneBuilder.Box(enemyBox, true);
        enemyBox.AddComponent<EnemyTestNeo>().counter = 1;

        // Activate compares by reference, so these three roots are skipped and every other root
        // turns on.
        scene.Activate(player, enemy, prefabs);
    }
}
