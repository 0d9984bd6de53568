/*
 * Plays the example level through simulated mouse input and frame steps, checking item placement
 * and stock, what each item does to the bear, key pickup, the win, stuck and pause screens, and
 * the next-level gate. Level loads the example scene with a builder that builds the level, adds a
 * HUD button and a prefab item for each helper type except the marshmallow, and runs the test's
 * extra setup last; afterwards it keeps the level manager and the bear in fields. Place drives a
 * button press, a drag and a release over four frames, and Shown counts matching labels.
 */
using UnityEngine;
using Xunit;

/// <summary>The example level, with a button and an item prefab for every helper item.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Each entry sits at the number of its item type, and AddItem hands HUDControl that same
    /// number; slot 0 is never used, since the loop in Level starts at 1.
    /// </summary>
    static readonly string[] buttons = { "", "Balloon Button", "Hopper Button", "Stick Button", "Trampo Button", "Marsh Mallow Button", "Ladder Button" };
    GameLevelManager manager;
    Bear bear;

    void Level(System.Action extra = null)
    {
        Load(ExampleLevel.Name, () =>
        {
            ExampleLevel.Build();
            var gameManager = GameObject.Find("_GAME_LEVEL_MANAGER").GetComponent<GameLevelManager>();
            // The marshmallow gets no item here; Place looks for its clone under the name
            // MarshMallow(Clone) instead.
            for (int i = 1; i <= 6; i++)
                if (i != (int)GameEntity.types.Marsh) AddItem(gameManager, (GameEntity.types)i);
            if (extra != null) extra();
        });
        manager = Find<GameLevelManager>("_GAME_LEVEL_MANAGER");
        bear = Find<Bear>("Bear");
    }

    static GameObject Trigger(string name, float x, float y, float w, float h, GameObject parent, string tag = "Untagged")
    {
        // The box is offset from the parent's world position and made its child; as a trigger it
        // reports contacts but is never among the solids that stop a body in Physics.Step.
        var trigger = ExampleLevel.Box(name, parent.transform.position + new Vector3(x, y, 0), new Vector3(w, h, 2), tag, parent);
        trigger.collider.isTrigger = true;
        return trigger;
    }

    static void AddItem(GameLevelManager gameManager, GameEntity.types type)
    {
        int i = (int)type;
        // Buttons stand in a row 4 apart at height 14: the balloon (1) at x 12, the ladder (6) at
        // x -8.
        var button = ExampleLevel.Box(buttons[i], new Vector3(16 - 4 * i, 14, -8), new Vector3(3, 3, 1), "Untagged", GameObject.Find("ENTITIES")).AddComponent<HUDControl>();
        button.type = (HUDControl.types)i;
        button.HUDPoint = ExampleLevel.Box(buttons[i] + " Point", button.transform.position, Vector3.zero, "Untagged", button.gameObject);
        var item = ExampleLevel.Box(type + " Item", Vector3.zero, new Vector3(4, type == GameEntity.types.Ladder ? 12 : 4, 1));
        item.collider.isTrigger = true;
        // Balloon and stick are kinematic, so Physics.Step neither applies gravity to them nor
        // moves them by their velocity.
        item.AddComponent<Rigidbody>().isKinematic = type == GameEntity.types.Balloon || type == GameEntity.types.Stick;
        item.AddComponent<GameEntity>().type = type;
        switch (type)
        {
            case GameEntity.types.Balloon:
                var balloon = item.AddComponent<Balloon>();
                balloon.left = Trigger("Left", -1, 0, 2, 4, item, "ENT_Balloon");
                balloon.right = Trigger("Right", 1, 0, 2, 4, item, "ENT_Balloon");
                // The side triggers start switched off, and Physics.Colliders leaves disabled
                // colliders out, so they touch nothing until enabled.
                foreach (GameObject side in new[] { balloon.left, balloon.right }) { side.AddComponent<BalloonTrigger>(); side.collider.enabled = false; }
                gameManager.balloon = item; gameManager.balloonQuantity = 1;
                break;
            case GameEntity.types.Hopper:
                var hopper = item.AddComponent<HopperMain>();
                hopper.L = Trigger("L", -1.5f, 0, 1, 4, item);
                hopper.R = Trigger("R", 1.5f, 0, 1, 4, item);
                hopper.L.AddComponent<HopperTrigger>();
                hopper.R.AddComponent<HopperTrigger>();
                gameManager.hopper = item; gameManager.hopperQuantity = 1;
                break;
            case GameEntity.types.Stick:
                item.tag = "ENT_Stick";
                item.AddComponent<stick>();
                gameManager.stick = item; gameManager.stickQuantity = 1;
                break;
            case GameEntity.types.Trampoline:
                item.tag = "ENT_Trampo";
                item.AddComponent<Cushion>();
                gameManager.cushion = item; gameManager.CushionQuantity = 1;
                break;
            case GameEntity.types.Ladder:
                var ladder = item.AddComponent<Ladder>();
                ladder.base1 = Trigger("Base 1", -1, -4, 1, 4, item, "ENT_Ladder");
                ladder.base2 = Trigger("Base 2", 1, -4, 1, 4, item, "ENT_Ladder");
                foreach (GameObject side in new[] { ladder.base1, ladder.base2 }) { side.AddComponent<LadderTriggers>(); side.collider.enabled = false; }
                gameManager.ladder = item; gameManager.ladderQuantity = 1;
                break;
        }
        Host.MakePrefab(item);
    }

    /// <summary>Presses the type's item button, drags the item to a point and lets go.</summary>
    static GameObject Place(GameEntity.types type, float x, float y)
    {
        // Pressing on the button's own point for one frame makes the item, which is then found by
        // its clone name.
        Vector3 button = GameObject.Find(buttons[(int)type]).transform.position;
        Host.SetMouse(Screen(button.x, button.y), true);
        Host.Frame(0.02f);
        GameObject item = GameObject.Find((type == GameEntity.types.Marsh ? "MarshMallow" : type + " Item") + "(Clone)");
        Host.SetMouse(Screen(x, y), true);
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        // The camera's canMove flag must stay off while the press drags the item.
        Assert.False(Camera.main.GetComponent<CameraMovement>().canMove);
        Host.SetMouse(Screen(x, y), false);
        Host.Frame(0.02f);
        return item;
    }

    static int Shown(string count)
    {
        int shown = 0;
        // Counts the entries of Host.Labels that read exactly count.
        foreach (string label in Host.Labels) if (label == count) shown++;
        return shown;
    }

    [Theory]
    [InlineData(GameEntity.types.Balloon, -16, 14)]
    [InlineData(GameEntity.types.Hopper, -16, 4)]
    [InlineData(GameEntity.types.Stick, -14, 13)]
    [InlineData(GameEntity.types.Trampoline, -16, 3.102161f)]
    [InlineData(GameEntity.types.Marsh, -16, 4)]
    [InlineData(GameEntity.types.Ladder, -16, 8)]
    public void EachItemIsPlacedOnTheGridAndSpendsOne(GameEntity.types type, float x, float y)
    {
        Level();
        Frames(0.1f);
        Assert.Equal(5, Shown("0"));
        GameObject item = Place(type, -17, 7);
        Frames(1.5f);
        Assert.True(Camera.main.GetComponent<CameraMovement>().canMove);
        Assert.True(item.activeInHierarchy);
        Assert.Equal(x, item.transform.position.x, 3);
        // Dropped at (-17, 7), the item ends at the expected point; the balloon's height is
        // compared rounded to whole units, the others to three decimals.
        Assert.Equal(y, item.transform.position.y, type == GameEntity.types.Balloon ? 0 : 3);
        // Six stocks of one, the marshmallow's included, less the placed item give 5; the labels
        // reading 0 go from 5 to 10 and the spent button is switched off.
        Assert.Equal(5, manager.balloonQuantity + manager.hopperQuantity + manager.stickQuantity + manager.CushionQuantity + manager.marshMallowQuantity + manager.ladderQuantity);
        Assert.Equal(10, Shown("0"));
        Assert.False(GameObject.Find(buttons[(int)type]).collider.enabled);
    }

    [Fact]
    public void AnItemOnSomethingElseIsDiscardedAndOneLostBelowTheLevelGoesBackToStock()
    {
        // A two-tile floor and no trap: a marshmallow dropped at (-16, -3) is discarded with its
        // stock back at 1, and one dropped at (-7, 7) is gone within 3 seconds, with stock and
        // button restored.
        Level(() => { Find<GroundTile>("FloorTile").horizontalTiles = 2; GameObject.Find("Trap").SetActiveRecursively(false); });
        Frames(0.1f);
        GameObject item = Place(GameEntity.types.Marsh, -16, -3);
        Frames(0.1f);
        Assert.False(item.activeInHierarchy);
        Assert.Equal(1, manager.marshMallowQuantity);
        Assert.Equal(5, Shown("0"));

        item = Place(GameEntity.types.Marsh, -7, 7);
        Frames(0.1f);
        Assert.Equal(10, Shown("0"));
        Frames(3);
        Assert.False(item.activeInHierarchy);
        Assert.Equal(5, Shown("0"));
        Assert.True(GameObject.Find("Marsh Mallow Button").collider.enabled);
    }

    /// <summary>No trap in the bear's way, and a wall 12 high on the right.</summary>
    static void WallOnTheRight(float x, string tag)
    {
        GameObject.Find("Trap").SetActiveRecursively(false);
        // The wall is 4 wide and 12 high, centred at height 8, so it spans y 2 to 14 and x from x
        // - 2 to x + 2.
        ExampleLevel.Box("Wall", new Vector3(x, 8, 0), new Vector3(4, 12, 4), tag);
    }

    [Fact]
    public void ABalloonFliesTheBearUpAndAlongThenItWalksAgain()
    {
        Level(() => WallOnTheRight(24, "Terrain"));
        Place(GameEntity.types.Balloon, 8, 1);
        Frames(3);
        Assert.Equal("Balloon", Sprite(bear));
        Assert.True(bear.transform.position.y > 8.5f);
        Frames(4);
        Assert.False(bear.GetMovement());
        Frames(3);
        Assert.Equal("Walking", Sprite(bear));
        // Ground top 2 plus 2.4: the bear stands on the floor again.
        Assert.Equal(4.4f, bear.transform.position.y, 1);
    }

    [Fact]
    public void AHopperMakesTheBearHopTwice()
    {
        Level(() =>
        {
            WallOnTheRight(24, "Untagged");
            // The ceiling's underside is at y 14, level with the wall's top.
            ExampleLevel.Box("Ceiling", new Vector3(0, 16, 0), new Vector3(48, 4, 4));
        });
        Place(GameEntity.types.Hopper, 8, 1);
        int hops = 0;
        for (int i = 0; i < 300; i++)
        {
            float before = bear.rigidbody.velocity.y;
            Host.Frame(0.02f);
            // A hop counts on the frame when upward speed first passes 30; checking the previous
            // frame's speed keeps one launch from counting on several frames.
            if (bear.rigidbody.velocity.y > 30 && before < 30) hops++;
        }
        Assert.Equal(2, hops);
        Assert.Null(GameObject.Find("Hopper Item(Clone)"));
        Assert.Equal("Walking", Sprite(bear));
    }

    [Fact]
    public void ALadderWithAFreeSideAtItsTopIsClimbedAndSteppedOff()
    {
        Level(() => WallOnTheRight(22, "Terrain"));
        Place(GameEntity.types.Ladder, 16, 7);
        Frames(5);
        Assert.Equal("Climbing", Sprite(bear));
        Frames(4);
        Assert.Equal("Walking", Sprite(bear));
        Assert.True(bear.transform.position.x > 22);
        // With the wall at 22 its top is 14, and 14 plus 2.4 gives 16.4, so the bear stands on the
        // wall past the ladder.
        Assert.Equal(16.4f, bear.transform.position.y, 1);
    }

    [Fact]
    public void AMarshmallowTurnsTheBear()
    {
        Level();
        Place(GameEntity.types.Marsh, 8, 3);
        Frames(1.5f);
        Assert.False(bear.GetMovement());
    }

    static Overlay Overlay() { return Find<GameLevelManager>("_GAME_LEVEL_MANAGER").pause_ovr.GetComponent<Overlay>(); }

    void WalkingLeft() { Find<Bear>("Bear").direction = Bear.directions.right_to_left; }

    [Fact]
    public void AKeyIsCountedOnceAndShrinksTowardTheBearThenTheDoorWins()
    {
        Level(WalkingLeft);
        Frames(1);
        // Within a second the key is taken: the manager and the level statistics each count it
        // once, and it has shrunk below half its scale.
        Assert.Equal(1, manager.GetKeyCount());
        Assert.Equal(1, Find<LevelStatistics>("LevelStats").collectedKeys);
        Assert.Equal(35, Shown("1"));
        Assert.True(GameObject.Find("Key").transform.localScale.x < 0.5f);
        Frames(0.5f);
        Assert.Null(GameObject.Find("Key"));
        Assert.Equal(1, manager.GetKeyCount());
        // Time still runs 1.4 seconds later and has stopped 0.4 seconds after that, when the win
        // screen shows with Pause and ENTITIES hidden and the counts saved.
        Frames(1.4f);
        Assert.Equal(1, Time.timeScale);
        Frames(0.4f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Overlay().Congrats.activeInHierarchy && Overlay().NextLevel.activeInHierarchy);
        Assert.False(GameObject.Find("Pause") != null || GameObject.Find("ENTITIES") != null);
        Assert.Equal(9, Shown("1"));
        Assert.Equal(1, PlayerPrefs.GetInt("STG_1-LVL_1_KeyCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("STG_1-LVL_1_CompleteCount"));
    }

    [Fact]
    public void LeavingTheDoorEarlierShowsNothing()
    {
        // With the door's box narrowed to 2 wide, 5 seconds pass with no overlay and time still
        // running.
        Level(() => { WalkingLeft(); ((BoxCollider)GameObject.Find("Door").collider).size = new Vector3(2, 8, 4); });
        Frames(5);
        Assert.False(Overlay().gameObject.activeInHierarchy);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 3, 0, true)]
    [InlineData(1, 5, 9, false)]
    [InlineData(1, 5, 10, true)]
    [InlineData(2, 10, 19, false)]
    [InlineData(2, 10, 20, true)]
    [InlineData(1, 15, 29, false)]
    [InlineData(1, 15, 30, true)]
    [InlineData(1, 20, 99, false)]
    [InlineData(0, 10, 99, false)]
    public void NextLevelShowsOnlyWhenTheStageHasTheKeysForTheNextGate(int stage, int level, int stageKeys, bool shown)
    {
        Level();
        var stats = Find<LevelStatistics>("LevelStats");
        stats.stageNum = stage;
        stats.levelNum = level;
        // The rows set the gates: at level 5 the stage needs 10 keys (9 fall short), after level
        // 10 it needs 20, after 15 it needs 30; level 20 and stage 0 never show NextLevel, and
        // level 3 shows it with none.
        PlayerPrefs.SetInt("Stage" + stage + "Keys", stageKeys);
        PlayerPrefs.SetInt("STG_1-LVL_1_KeyCount", 2);
        manager.pause_ovr.SetActiveRecursively(true);
        Overlay().DisplayScreen("Win");
        Assert.Equal(shown, Overlay().NextLevel.activeInHierarchy);
        // MainMenu sits at x -6 when NextLevel shows and at 0 otherwise.
        Assert.Equal(shown ? -6 : 0, Overlay().MainMenu.transform.position.x);
        Assert.Equal(2, PlayerPrefs.GetInt("STG_1-LVL_1_KeyCount"));
    }

    [Fact]
    public void ALevelLoadedByNextLevelChecksItsOwnGate()
    {
        // Registers a second scene built like the example level, so the NextLevel click has a
        // scene to load.
        Host.Scene("STG_3-LVL_5", ExampleLevel.Build);
        Level(() => Overlay().NextLevel.GetComponent<BasicButton>().levelToLoad = "STG_3-LVL_5");
        Find<LevelStatistics>("LevelStats").levelNum = 4;
        PlayerPrefs.SetInt("Stage3Keys", 4);
        manager.pause_ovr.SetActiveRecursively(true);
        Overlay().DisplayScreen("Win");
        Host.Frame(0.02f);
        // The load asserted next shows that this click at (6, 0) pressed NextLevel, which showed
        // at level 4 with 4 stage keys.
        Click(6, 0);
        Assert.Equal("STG_3-LVL_5", Application.loadedLevelName);
        Overlay().gameObject.SetActiveRecursively(true);
        Overlay().DisplayScreen("Win");
        // In the loaded scene the same 4 stage keys no longer show NextLevel.
        Assert.False(Overlay().NextLevel.activeInHierarchy);
    }

    [Fact]
    public void AnItemButtonWithNoStockMakesNothing()
    {
        // With the hopper's stock set to 0 in the builder, the press makes no clone, the stock
        // stays 0, and ten labels read 0 against five in a stocked level.
        Level(() => Find<GameLevelManager>("_GAME_LEVEL_MANAGER").hopperQuantity = 0);
        Frames(0.1f);
        Vector3 button = GameObject.Find(buttons[(int)GameEntity.types.Hopper]).transform.position;
        Host.SetMouse(Screen(button.x, button.y), true);
        Host.Frame(0.02f);
        Assert.Null(GameObject.Find("Hopper Item(Clone)"));
        Assert.Equal(0, manager.hopperQuantity);
        Assert.Equal(10, Shown("0"));
    }

    [Fact]
    public void StayingOnATrapShowsTheStuckScreenAndSteppingOffStartsTheCountAgain()
    {
        Level();
        Frames(2.5f);
        // After 2 more seconds at (4, 4.4) time still runs; 0.7 seconds later it has stopped on
        // the stuck screen.
        bear.transform.position = new Vector3(4, 4.4f, 0);
        Frames(2);
        Assert.Equal(1, Time.timeScale);
        Frames(0.7f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Overlay().Stuck.activeInHierarchy && Overlay().TryAgain.activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("STG_1-LVL_1_StuckCount"));
        // The click at (0, 0) lets time run again, and the bear, looked up afresh, is past x 2
        // half a second later.
        Click(0, 0);
        Assert.Equal(1, Time.timeScale);
        Frames(0.5f);
        Assert.True(Find<Bear>("Bear").transform.position.x > 2);
    }

    [Fact]
    public void PauseStopsTheBearAndResumeBringsTheControlsBack()
    {
        // The pause button is a 3 by 3 box at (-16, 14) under NAVIGATION, where the click below
        // lands.
        Level(() => Find<GameLevelManager>("_GAME_LEVEL_MANAGER").pauseButton = ExampleLevel.Box("Pause Button", new Vector3(-16, 14, -8), new Vector3(3, 3, 1), "Untagged", GameObject.Find("NAVIGATION")));
        Frames(0.5f);
        Click(-16, 14);
        float x = bear.transform.position.x;
        Frames(1);
        Assert.Equal(x, bear.transform.position.x);
        Assert.True(Overlay().Pause.activeInHierarchy && Overlay().resumeButton.activeInHierarchy);
        Assert.Null(GameObject.Find("ENTITIES"));
        // The click at (0, 2) resumes, and a second later the bear has gone more than 4 units
        // further.
        Click(0, 2);
        Frames(1);
        Assert.False(Overlay().Pause.activeInHierarchy);
        Assert.NotNull(GameObject.Find("ENTITIES"));
        Assert.True(bear.transform.position.x > x + 4);
    }

    [Fact]
    public void WhileTheToolTipShowsTheBearStandsStillUntilAClick()
    {
        GameObject tip = null;
        Level(() => tip = ExampleLevel.Box("ToolTip", new Vector3(0, 6, -9), Vector3.zero));
        // Added after Load returns; AddComponent calls Host.Wake, so the tool tip wakes in the
        // running scene.
        tip.AddComponent<ToolTip>();
        Frames(0.5f);
        float x = bear.transform.position.x;
        Frames(0.5f);
        Assert.Equal(x, bear.transform.position.x);
        Click(-20, 6);
        Assert.False(tip.activeInHierarchy);
        Frames(1);
        // One second after the click the bear is about 4 units on, compared rounded to whole
        // units.
        Assert.Equal(x + 4, bear.transform.position.x, 0);
    }

    [Fact]
    public void StartingALevelMakesItsAnalyticObject()
    {
        Level(() =>
        {
            var analytic = new GameObject(ExampleLevel.Name + "_Analytic");
            Host.MakePrefab(analytic);
            // The prefab is named after the level and handed over by its transform; one frame
            // later an active clone of it exists.
            new GameObject("Analytics").AddComponent<CreateLevelAnalytics>().levelAnalytic = analytic.transform;
        });
        Host.Frame(0.02f);
        Assert.NotNull(GameObject.Find(ExampleLevel.Name + "_Analytic(Clone)"));
    }
}
