// Does the engine's part for one level: builds what the scene would hold out of the game's own
// classes (blank boxes for the art), loads it on the engine stand-in and plays it as a player would.
using UnityEngine;

/// <summary>
/// Builds the first level from the game's own components, then drives it frame by frame with
/// scripted mouse input and prints what the level recorded.
/// </summary>
public static class ExampleLevel
{
    public const string Name = "STG_1-LVL_1";

    /// <summary>An object with a blank renderer and, where a size is given, a box collider.</summary>
    public static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = position;
        g.AddComponent<Renderer>();
        // A zero size means no collider, so sprites, anchors and markers take no part in raycasts
        // or contacts.
        if (size != Vector3.zero) g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    /// <summary>The bear with its five sprites, the falling one with its Tile.</summary>
    public static Bear MakeBear(Vector3 position, Bear.directions direction)
    {
        var bear = Box("Bear", position, new Vector3(3, 4.8f, 2), "Bear");
        bear.AddComponent<Rigidbody>();
        bear.AddComponent<AudioSource>();
        var script = bear.AddComponent<Bear>();
        script.direction = direction;
        // The five sprite objects sit at the bear's own spot and carry no collider, so only the
        // bear's box touches the level.
        script.G_walking = Box("Walking", position, Vector3.zero, "Untagged", bear);
        script.G_balloon = Box("Balloon", position, Vector3.zero, "Untagged", bear);
        script.G_hopping = Box("Hopping", position, Vector3.zero, "Untagged", bear);
        script.G_falling = Box("Falling", position, Vector3.zero, "Untagged", bear);
        script.G_falling.AddComponent<Tile>();
        script.G_climbing = Box("Climbing", position, Vector3.zero, "Untagged", bear);
        return script;
    }

    public static void Build()
    {
        var camera = Box("Main Camera", new Vector3(0, 6, -12), Vector3.zero, "MainCamera");
        // A half-height of 12 around the camera's y of 6 spans y -6 to 18, the same span as the
        // two CAMERA corner markers.
        camera.AddComponent<Camera>().orthographicSize = 12;
        camera.AddComponent<CameraMovement>();
        Box("CAMERA_Bottom_Left", new Vector3(-24, -6, 0), Vector3.zero);
        Box("CAMERA_Top_Right", new Vector3(24, 18, 0), Vector3.zero);
        Box("Back Plate", new Vector3(0, 6, 2.5f), new Vector3(48, 24, 0.2f), "BackPlate");

        new GameObject("ALLTERRAIN");
        foreach (float x in new[] { -20f, 0f })
        {
            var tile = Box("FloorTile", new Vector3(x, 0, 0), new Vector3(4, 4, 4), "Terrain");
            var ground = tile.AddComponent<GroundTile>();
            ground.horizontalTiles = x < 0 ? 5 : 6;
            ground.newTile = tile;
        }

        // The bear is 4.8 high, so a centre at y 4.4 puts its bottom at 2.0, the top of the floor
        // tiles, which are 4 high around y 0.
        MakeBear(new Vector3(0, 4.4f, 0), Bear.directions.left_to_right);

        // Key, door and trap are triggers, so they report contacts but never block the bear.
        Box("Key", new Vector3(-6, 4.4f, 0), new Vector3(2, 2, 2)).AddComponent<Key>().collider.isTrigger = true;
        Box("Door", new Vector3(-14, 6, 0), new Vector3(8, 8, 4)).AddComponent<ExitDoor>().collider.isTrigger = true;
        // The trap is 1 high at y 2.5, so it spans 2 to 3 and lies on the floor top.
        Box("Trap", new Vector3(12, 2.5f, 0), new Vector3(4, 1, 2), "Trap").AddComponent<TrapTile>().collider.isTrigger = true;

        var navigation = new GameObject("NAVIGATION");
        var keyHud = Box("KeyHud", new Vector3(-18, 15, -8), Vector3.zero, "Untagged", navigation).AddComponent<KeyHud>();
        keyHud.HUDPoint = Box("KeyHud Point", new Vector3(-18, 15, -8), Vector3.zero, "Untagged", keyHud.gameObject);
        var entities = new GameObject("ENTITIES");
        var button = Box("Marsh Mallow Button", new Vector3(16, 14, -8), new Vector3(3, 3, 1), "Untagged", entities).AddComponent<HUDControl>();
        button.type = HUDControl.types.Marsh;
        button.HUDPoint = Box("Marsh Point", button.transform.position, Vector3.zero, "Untagged", button.gameObject);

        var marsh = Box("MarshMallow", Vector3.zero, new Vector3(4, 4, 1));
        marsh.collider.isTrigger = true;
        marsh.AddComponent<Rigidbody>();
        marsh.AddComponent<GameEntity>().type = GameEntity.types.Marsh;
        marsh.AddComponent<Marsh>();
        Host.MakePrefab(marsh);

        var manager = new GameObject("_GAME_LEVEL_MANAGER").AddComponent<GameLevelManager>();
        manager.marshMallowQuantity = 1;
        manager.marshMallow = marsh;
        manager.keyHud = keyHud;
        manager.pause_ovr = Box("Overlay", new Vector3(0, 6, -10), Vector3.zero, "Untagged", manager.gameObject);
        var overlay = manager.pause_ovr.AddComponent<Overlay>();
        GameObject screens = manager.pause_ovr;
        overlay.Congrats = Box("Congrats", new Vector3(0, 6, -10), Vector3.zero, "Untagged", screens);
        overlay.Pause = Box("Pause", new Vector3(0, 6, -10), Vector3.zero, "Untagged", screens);
        overlay.Stuck = Box("Stuck", new Vector3(0, 6, -10), Vector3.zero, "Untagged", screens);
        overlay.Arrows = Box("Arrows", new Vector3(0, 6, -10), Vector3.zero, "Untagged", screens);
        overlay.resumeButton = Box("Resume", new Vector3(0, 2, -10), new Vector3(4, 2, 1), "Untagged", screens);
        overlay.NextLevel = Box("Next Level", new Vector3(6, 0, -10), new Vector3(4, 2, 1), "Untagged", screens);
        overlay.NextLevel.AddComponent<BasicButton>().levelToLoad = "STG_1-LVL_2";
        overlay.TryAgain = Box("Try Again", new Vector3(0, 0, -10), new Vector3(4, 2, 1), "Untagged", screens);
        // Try Again reloads this same level by its name.
        overlay.TryAgain.AddComponent<BasicButton>().levelToLoad = Name;
        overlay.MainMenu = Box("Main Menu", new Vector3(-6, 0, -10), new Vector3(4, 2, 1), "Untagged", screens);
        overlay.MainMenu.AddComponent<BasicButton>().levelToLoad = "StageSelection";
        overlay.Key = Box("Final Keys", new Vector3(0, 9, -10), Vector3.zero, "Untagged", screens);
        overlay.Key.AddComponent<KeyHudFinal>().HUDPoint = overlay.Key;
        overlay.Entities = entities;
        overlay.Navigation = navigation;
        // The overlay and its screens are switched off only after all of them are built. Play
        // stops as soon as the overlay is active, so leaving it on would end every Play call
        // before its first frame.
        manager.pause_ovr.SetActiveRecursively(false);

        new GameObject("LevelStats").AddComponent<LevelStatistics>();
        new GameObject("LevelLoader").AddComponent<LevelLoader>();
    }

    public static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    /// <summary>Runs frames of 20 ms for the given number of seconds, or until the overlay shows.</summary>
    public static void Play(float seconds)
    {
        GameObject overlay = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>().pause_ovr;
        // This runs 50 frames a second, so 0.1 s is 5 frames and 30 s is at most 1500. Find sees
        // only active objects, so this throws if the manager is missing or inactive.
        for (int i = 0; i < seconds * 50 && !overlay.activeInHierarchy; i++)
            Host.Frame(0.02f);
    }

    public static void Main()
    {
        Host.Scene(Name, Build);
        Host.Load(Name);
        Play(0.1f);

        // The player presses the marshmallow button, drags the item into the bear's way and lets go.
        Host.SetMouse(OnScreen(new Vector3(16, 14, 0)), true);
        // One frame per mouse step, so each position is read in its own frame while the button is
        // held.
        Host.Frame(0.02f);
        Host.SetMouse(OnScreen(new Vector3(12, 8, 0)), true);
        Host.Frame(0.02f);
        Host.SetMouse(OnScreen(new Vector3(8, 3, 0)), true);
        Host.Frame(0.02f);
        // The release happens in place at (8, 3), ahead of the bear, which starts at x 0 heading
        // left to right.
        Host.SetMouse(OnScreen(new Vector3(8, 3, 0)), false);
        // This runs for up to 30 s and stops early once an overlay screen is shown.
        Play(30);

        var manager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
        Overlay overlay = manager.pause_ovr.GetComponent<Overlay>();
        foreach (GameObject screen in new[] { overlay.Congrats, overlay.Stuck, overlay.Pause })
            if (screen.activeInHierarchy) System.Console.WriteLine("Screen shown: " + screen.name);
        // This shows the last label drawn, or "none" if no label was drawn at all.
        System.Console.WriteLine("Keys counted: " + manager.GetKeyCount() + ", shown: " + (Host.Labels.Count > 0 ? Host.Labels[Host.Labels.Count - 1] : "none"));
        // Both counts are stored under the level name plus a suffix. GetInt gives 0 for a key that
        // was never set.
        System.Console.WriteLine(Name + "_KeyCount: " + PlayerPrefs.GetInt(Name + "_KeyCount"));
        System.Console.WriteLine(Name + "_CompleteCount: " + PlayerPrefs.GetInt(Name + "_CompleteCount"));
    }
}
