/*
 * Builds every scene in code and registers the builders in Engine.scenes: 0 is the menu, 1 to 8
 * are the levels and 9 is the results screen. Engine.Frame runs a builder after clearing the old
 * objects, so builders only create GameObjects and wire their components, and Start reaches those
 * components in the following frame. Objects get the names that Program.Find and the tests look
 * up.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    const int Ground = 6;

    public static void Register()
    {
        Engine.scenes[0] = Menu;
        for (int i = 1; i <= 8; i++)
        {
            // Every lambda shares the loop variable, so without this copy each level builder would
            // run Level(9), the value i holds after the loop.
            int index = i;
            Engine.scenes[i] = () => Level(index);
        }
        Engine.scenes[9] = Results;
    }

    static void Menu()
    {
        LevelManager levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
        for (int i = 1; i <= 8; i++)
        {
            Set(levelManager, "level" + i + "Best", Text("Level" + i + "Best"));
        }
        levelManager.gauntletBest = Text("GauntletBest");
        new GameObject("GauntletManager").AddComponent<GauntletManager>();
        MenuController menuController = new GameObject("MenuController").AddComponent<MenuController>();
        Set(menuController, "fovSlider", new GameObject("FovSlider").AddComponent<Slider>());
        Set(menuController, "fovValue", Text("FovValue"));
        for (int i = 1; i <= 9; i++)
        {
            Board(i);
        }
    }

    static void Board(int level)
    {
        // Board(9) gives GauntletBoard objects, while Board(2) gives Level2Board with texts
        // Level2BoardTime and Level2BoardName and rows Level2BoardName1 to 3 and Level2BoardScore1
        // to 3.
        string board = level < 9 ? "Level" + level + "Board" : "GauntletBoard";
        GameObject boardObject = new GameObject(board);
        ScoreManager scoreManager = boardObject.AddComponent<ScoreManager>();
        scoreManager.levelCount = level;
        scoreManager.gauntlet = level == 9;
        Set(scoreManager, "inputScore", Text(board + "Time"));
        Set(scoreManager, "inputName", Text(board + "Name"));
        Leaderboard leaderboard = boardObject.AddComponent<Leaderboard>();
        // The board's own name is its leaderboard key, so each board keeps its entries apart from
        // the others.
        Set(leaderboard, "leaderboardKey", board);
        List<TextMeshProUGUI> names = new List<TextMeshProUGUI>();
        List<TextMeshProUGUI> scores = new List<TextMeshProUGUI>();
        for (int row = 1; row <= 3; row++)
        {
            names.Add(Text(board + "Name" + row));
            scores.Add(Text(board + "Score" + row));
        }
        Set(leaderboard, "names", names);
        Set(leaderboard, "scores", scores);
        scoreManager.submitScoreEvent = new UnityEvent<string, int>();
        // ScoreManager and Leaderboard share one object, so a click on the board name reaches
        // every behaviour on it with that method, and a submitted score flows through this event
        // to SetLeaderboardEntry.
        scoreManager.submitScoreEvent.AddListener(leaderboard.SetLeaderboardEntry);
    }

    static void Level(int index)
    {
        Thing("Main Camera", 0, 1).AddComponent<Camera>();
        LevelController levelController = new GameObject("LevelController").AddComponent<LevelController>();
        levelController.timerText = Text("Timer");
        levelController.levelCount = index;
        levelController.winCount = 1;
        // Even levels count down from 60 and odd ones do not; all eight share the layout below.
        levelController.countDown = index % 2 == 0;
        levelController.countDownFrom = 60;

        GameObject player = Thing("Player", 0, 0.5f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>();
        PlayerControls playerControls = player.AddComponent<PlayerControls>();
        playerControls.speed = 50;
        playerControls.jumpForce = 12;
        playerControls.wallJumpForce = 10;
        playerControls.maxSpeed = 10;
        playerControls.dragSpeed = 5;
        playerControls.maxVertSpeed = 20;
        playerControls.wallJumpMoveDelay = 0.2f;
        playerControls.camSpeed = 5;
        // The mask 1 << 6 = 64 matches the layer given to the floor, the wall and the platform.
        playerControls.ground = 1 << Ground;
        // Child adds these offsets to the player's position (0, 0.5), so GroundCheck sits at (0,
        // 0) on the floor's top edge and the wall checks sit at x -0.5 and 0.5.
        playerControls.groundCheckPos = Child(player, "GroundCheck", 0, -0.5f);
        playerControls.wallCheckLeft = Child(player, "WallCheckLeft", -0.5f, 0);
        playerControls.wallCheckRight = Child(player, "WallCheckRight", 0.5f, 0);

        // The floor spans x -10 to 80 with its top at y 0, so the player's circle of radius 0.5 at
        // y 0.5 just touches it without overlapping.
        Box("Ground", 35, -0.5f, 90, 1).layer = Ground;
        Box("Wall", -3, 3, 1, 6).layer = Ground;
        Pickup("SpeedBoost", 5).AddComponent<SpeedBoost>();
        // The door is solid but left on the default layer, so it blocks the player without
        // counting as ground.
        Pickup("DoorButton", 10).AddComponent<DoorButton>().door = Box("Door", 15, 2, 1, 4);
        GameObject platform = Box("MovingPlatform", 20, 3, 2, 0.5f);
        platform.layer = Ground;
        // Kinematic, so gravity does not pull it and the physics step never undoes its moves.
        platform.AddComponent<Rigidbody2D>().isKinematic = true;
        MovingPlatform movingPlatform = platform.AddComponent<MovingPlatform>();
        movingPlatform.firstPos = Thing("PlatformFirstPos", 18, 3).transform;
        movingPlatform.secondPos = Thing("PlatformSecondPos", 24, 3).transform;
        movingPlatform.speed = 2;
        Pickup("WinCondition", 40).AddComponent<WinCondition>().levelController = levelController;
        GameObject threat = Box("RisingThreat", 35, -21, 90, 2);
        threat.GetComponent<BoxCollider2D>().isTrigger = true;
        threat.AddComponent<RisingThreat>().risingSpeed = 0.3f;
    }

    static void Results()
    {
        GauntletMenu gauntletMenu = new GameObject("GauntletMenu").AddComponent<GauntletMenu>();
        for (int i = 1; i <= 8; i++)
        {
            Set(gauntletMenu, "level" + i + "Data", Text("Level" + i + "Data", "Level " + i + ": "));
        }
        gauntletMenu.finalData = Text("FinalData", "Total: ");
    }

    static void Set(object target, string field, object value)
    {
        // GetField gives null for an unknown name, and SetValue on null then throws
        // NullReferenceException, so the field names passed here must match exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static TextMeshProUGUI Text(string name, string text = "")
    {
        TextMeshProUGUI textMesh = new GameObject(name).AddComponent<TextMeshProUGUI>();
        textMesh.text = text;
        return textMesh;
    }

    static GameObject Thing(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        return thing;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        Transform child = Thing(name, parent.transform.position.x + x, parent.transform.position.y + y).transform;
        child.parent = parent.transform;
        return child;
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        GameObject box = Thing(name, x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static GameObject Pickup(string name, float x)
    {
        GameObject pickup = Thing(name, x, 0.5f);
        pickup.AddComponent<CircleCollider2D>().isTrigger = true;
        return pickup;
    }
}
