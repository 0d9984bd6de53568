using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty stand-in and joins the game's objects as a scene would.</summary>
public abstract class SceneTest
{
    protected SceneTest() { Host.Reset(); }

    protected static GameObject Box(string name, float x, float y, float z, float w, float h, string tag = "Untagged", GameObject parent = null)
    {
        return ExampleLevel.Box(name, new Vector3(x, y, z), w == 0 ? Vector3.zero : new Vector3(w, h, 2), tag, parent);
    }

    protected static void Load(string level, System.Action build)
    {
        Host.Scene(level, build);
        Host.Load(level);
    }

    protected static GameObject MainCamera(float x, float y, float size = 12)
    {
        GameObject camera = Box("Main Camera", x, y, -12, 0, 0, "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = size;
        return camera;
    }

    protected static void Frames(float seconds)
    {
        for (int i = 0; i < Mathf.Round(seconds / 0.02f); i++) Host.Frame(0.02f);
    }

    protected static Vector3 Screen(float x, float y) { return ExampleLevel.OnScreen(new Vector3(x, y, 0)); }

    /// <summary>A press of the left mouse button at a world point, then the release.</summary>
    protected static void Click(float x, float y)
    {
        Vector3 point = Screen(x, y);
        Host.SetMouse(point, true);
        Host.Frame(0.02f);
        Host.SetMouse(point, false);
        Host.Frame(0.02f);
    }

    /// <summary>A touch at a world point that moves by the given delta each frame, then the release.</summary>
    protected static void Touch(float x, float y, float deltaX = 0, int fingers = 1)
    {
        var touch = new Touch { position = Screen(x, y), deltaPosition = new Vector2(deltaX, 0) };
        Host.SetTouches(fingers == 1 ? new[] { touch } : new[] { touch, touch });
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        Host.SetTouches();
        Host.Frame(0.02f);
    }

    /// <summary>The names of the bear's sprites that show.</summary>
    protected static string Sprite(Bear bear)
    {
        string shown = "";
        foreach (GameObject sprite in new[] { bear.G_walking, bear.G_balloon, bear.G_hopping, bear.G_falling, bear.G_climbing })
            if (sprite.renderer.enabled) shown += sprite.name;
        return shown;
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
