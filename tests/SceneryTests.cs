/*
 * Checks the level camera and the scenery components frame by frame. The camera pans with the
 * arrow keys, moves faster with shift, keeps gliding after a drag, is held inside the two CAMERA
 * marker objects and jumps to a Bear object once CamFollow is added. The scenery objects bob,
 * wander, wrap clouds around, size a two-part progress bar and lay floor tiles in a row.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
    /// <summary>
    /// The markers bound the camera to x from -100 to 100 and y from -20 to 40; the cloud ranges
    /// checked below fall inside them.
    /// </summary>
    void Markers()
    {
        Box("CAMERA_Bottom_Left", -100, -20, 0, 0, 0);
        Box("CAMERA_Top_Right", 100, 40, 0, 0, 0);
    }

    [Fact]
    public void TheCameraPansByKeysAndDragGlidesAfterStaysInsideTheMarkersAndFollowsTheBear()
    {
        GameObject camera = null;
        Load("Level", () =>
        {
            Markers();
            camera = MainCamera(0, 10);
            camera.AddComponent<CameraMovement>();
            ExampleLevel.Box("Back Plate", new Vector3(0, 10, -3), new Vector3(200, 60, 0.2f), "BackPlate");
        });
        Host.SetKey(KeyCode.RightArrow, true);
        Frames(1);
        // One second of RightArrow moves the camera 25 units.
        Assert.Equal(25, camera.transform.position.x, 1);
        Host.SetKey(KeyCode.LeftShift, true);
        Frames(1);
        // With shift, the camera stops where its right edge meets the marker: 100 - 21.33 ≈ 78.67.
        Assert.Equal(100 - 12 * 1280f / 720, camera.transform.position.x, 1);
        Host.SetKey(KeyCode.RightArrow, false);
        Host.SetKey(KeyCode.LeftShift, false);

        // Half a second of drag with a delta of 5 moves the camera back to about 68.7.
        Host.SetTouches(new Touch { position = Screen(70, 10), deltaPosition = new Vector2(5, 0) });
        Frames(0.5f);
        float x = camera.transform.position.x;
        Assert.Equal(68.7f, x, 1);
        Host.SetTouches();
        Frames(1);
        // After release it keeps gliding 3 to 4 more units over a second.
        Assert.InRange(camera.transform.position.x, x - 4, x - 3);

        Box("Bear", 30, 12, 0, 0, 0);
        camera.AddComponent<CamFollow>();
        Frames(0.1f);
        // CamFollow places the camera on the bear's x and y at z = -12.
        Assert.Equal(new Vector3(30, 12, -12), camera.transform.position);
    }

    [Fact]
    public void SceneryMovesAndSizesItsObjects()
    {
        Graphics bar = null;
        GameObject bounce = null, fly = null, clouds = null;
        Load("Level", () =>
        {
            Markers();
            new GameObject("ALLTERRAIN");
            var tile = Box("FloorTile", -8, 0, 0, 4, 4, "Terrain");
            tile.AddComponent<GroundTile>().horizontalTiles = 3;
            tile.GetComponent<GroundTile>().newTile = tile;
            bounce = Box("Bounce", 5, 5, 0, 0, 0);
            bounce.AddComponent<Bounce>();
            fly = Box("Fly", 10, 10, 0, 0, 0);
            fly.AddComponent<FireFlies>();
            clouds = new GameObject("Clouds");
            for (int i = 0; i < 5; i++) Box("Cloud", 0, 0, 0, 0, 0, "Untagged", clouds).AddComponent<Scroll>();
            clouds.AddComponent<CloudSystem>();
            bar = new GameObject("Bar").AddComponent<Graphics>();
            bar.grey = new GameObject("Grey");
            bar.colour = new GameObject("Colour");
        });
        foreach (Transform cloud in clouds.transform)
        {
            Assert.InRange(cloud.position.x, -100, 100);
            Assert.InRange(cloud.position.y, 5, 35);
        }
        Transform first = clouds.transform.GetComponentsInChildren<Transform>()[1];
        // A cloud just inside the right marker must wrap past -99 within one second.
        first.position = new Vector3(99.9f, 20, 10);
        bar.percentage = 30;
        Frames(1);
        // Bounce follows a sine of amplitude 2 around its start height; after one second the phase
        // is 2.
        Assert.Equal(5 + Mathf.Sin(2) * 2, bounce.transform.position.y, 3);
        Assert.InRange(fly.transform.position.x, 8, 12);
        Assert.InRange(fly.transform.position.y, 8, 12);
        Assert.True(first.position.x < -99);
        // At 30 percent the grey part scales to 0.3 and the colour part to 0.7; at 150 percent the
        // colour part clamps to 0.
        Assert.Equal(0.3f, bar.grey.transform.localScale.y, 3);
        Assert.Equal(0.7f, bar.colour.transform.localScale.y, 3);
        bar.percentage = 150;
        Host.Frame(0.02f);
        Assert.Equal(0, bar.colour.transform.localScale.y);

        Transform[] row = GameObject.Find("ALLTERRAIN").GetComponentsInChildren<Transform>();
        // ALLTERRAIN's own transform plus three tiles from horizontalTiles = 3. The last one,
        // FloorTile1, lies 8 units right of the source tile at -8.
        Assert.Equal(4, row.Length);
        Assert.Equal("FloorTile1", row[3].name);
        Assert.Equal(0, row[3].position.x);
    }
}
