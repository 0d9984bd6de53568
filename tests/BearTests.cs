/*
 * Runs one bear over small hand-built terrains in frames of 0.02 seconds and checks when it falls,
 * lands, walks, turns back, stops or is carried on. Scene loads a level named Bear whose builder
 * lays the test's terrain before making the bear at the given point and heading. A bear that
 * started heading right and has turned back gives false from GetMovement.
 */
using UnityEngine;
using Xunit;

public class BearTests : SceneTest
{
    Bear bear;

    void Scene(float x, float y, bool toRight, System.Action terrain)
    {
        Load("Bear", () => { terrain(); bear = ExampleLevel.MakeBear(new Vector3(x, y, 0), toRight ? Bear.directions.left_to_right : Bear.directions.right_to_left); });
    }

    static void Ground(float left, float right, float top, string tag = "Terrain")
    {
        // The box is 4 high with its top at top: Ground(16, 20, 6) spans x 16 to 20 and y 2 to 6.
        // A bear standing on a top of 2 sits at y 4.4.
        ExampleLevel.Box("Ground", new Vector3((left + right) / 2, top - 2, 0), new Vector3(right - left, 4, 4), tag);
    }

    [Fact]
    public void FallsLandsWalksTurnsAtAWallAndStopsOverATrap()
    {
        Scene(0, 16, true, () =>
        {
            Ground(-20, 24, 2);
            Ground(16, 20, 6);
            ExampleLevel.Box("Trap", new Vector3(-8, 2.5f, 0), new Vector3(4, 1, 2), "Trap").collider.isTrigger = true;
        });
        Frames(0.2f);
        Assert.Equal("Falling", Sprite(bear));
        Frames(1.6f);
        Assert.Equal(4.4f, bear.transform.position.y, 1);
        Assert.Equal("Walking", Sprite(bear));
        Frames(3.2f);
        Assert.False(bear.GetMovement());
        Frames(5);
        float stopped = bear.transform.position.x;
        Frames(1);
        Assert.Equal(stopped, bear.transform.position.x);
        Assert.InRange(stopped, -7, -6);
    }

    [Theory]
    [InlineData(1f, true)]
    [InlineData(0.5f, false)]
    [InlineData(-9f, false)]
    [InlineData(-9.5f, true)]
    public void TurnsAtARiseOrADeepDropAhead(float step, bool turns)
    {
        // A rise of 1 at x 3 turns the bear and a rise of 0.5 does not; a drop of 9 does not and a
        // drop of 9.5 does.
        Scene(0, 4.4f, true, () => { Ground(-20, 3, 2); Ground(3, 20, 2 + step); });
        Frames(0.6f);
        Assert.Equal(turns, !bear.GetMovement());
    }

    [Fact]
    public void LandingBesideADropDoesNotTurnItOnTheFirstWalkingFrame()
    {
        Scene(1.5f, 16, true, () => { Ground(-20, 3, 2); Ground(3, 20, -5.77f); });
        Frames(1.5f);
        Assert.True(bear.GetMovement());
    }

    [Fact]
    public void RunningIntoASolidHopperSideLaunchesIt()
    {
        Scene(0, 4.4f, true, () => { Ground(-20, 20, 2); ExampleLevel.Box("Hopper Side", new Vector3(4, 4, 0), new Vector3(1, 4, 2)).AddComponent<HopperTrigger>(); });
        Frames(0.6f);
        Assert.True(bear.transform.position.y > 6);
    }

    [Fact]
    public void TrampolineAheadKeepsItWalkingOverTheEdgeWithAPush()
    {
        Scene(0, 4.4f, true, () => { Ground(-20, 4, 2); Ground(4, 30, -14); ExampleLevel.Box("Cushion", new Vector3(6, -13, 0), new Vector3(4, 2, 4), "ENT_Trampo").collider.isTrigger = true; });
        Frames(1.1f);
        Assert.Equal("Falling", Sprite(bear));
        Assert.True(bear.G_falling.renderer.material.GetTextureOffset("_MainTex").x < 0.14f);
        Frames(3);
        Assert.True(bear.GetMovement());
        // The low ground's top of -14 plus the 2.4 at which a standing bear sits.
        Assert.Equal(-11.6f, bear.transform.position.y, 1);
    }
}
