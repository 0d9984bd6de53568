/*
 * Builds the stage selection and level selection screens and checks how taps, clicks, swipes and
 * keys change LevelStatistics, the loaded level and PlayerPrefs. StageSelection lays four stage
 * buttons 20 units apart in a scrolling row between end markers at -10 and 70. It reuses one
 * LevelStats object across calls, and its stageNum marks the stage to start on. LevelSelect fills
 * a level-button prefab's fields by reflection and lets LevelSelection create a button for each
 * open level. Saved counts under STG_<stage>-LVL_<level>_KeyCount drive the stage key total, which
 * icons show, and how many levels open.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : SceneTest
{
    /// <summary>
    /// The Stages row, kept so tests can move it and read its position.
    /// </summary>
    GameObject row;

    void StageSelection(int lastStage)
    {
        // LevelStats is created only if missing, so a second call keeps the same object and the
        // stats a test already holds.
        if (GameObject.Find("LevelStats") == null) new GameObject("LevelStats").AddComponent<LevelStatistics>();
        Find<LevelStatistics>("LevelStats").stageNum = lastStage;
        Load("StageSelection", () =>
        {
            MainCamera(0, 0);
            new GameObject("Manager").AddComponent<Stage_Selection_Manager>().loadMat = new Material();
            row = new GameObject("Stages");
            var scroller = new GameObject("Scroller").AddComponent<ScrollingButtons>();
            scroller.Buttons = row;
            scroller.left = Box("Left End", -10, 0, 0, 0, 0, "Untagged", row);
            scroller.right = Box("Right End", 70, 0, 0, 0, 0, "Untagged", row);
            for (int s = 0; s < 4; s++)
            {
                var stage = Box("Stage " + s, 20 * s, 0, 0, 1, 1, "Untagged", row);
                stage.transform.localScale = new Vector3(6, 6, 1);
                var button = stage.AddComponent<BasicButton>();
                button.stageSelectBut = true;
                button.levelToLoad = "Stage_" + s + "_LevelSelect";
                stage.AddComponent<ButtonSize>().banner = Box("Banner " + s, 20 * s, 8, 0, 0, 0);
            }
            Box("Back Button Top", -18, 9, 0, 3, 3).AddComponent<BasicButton>().levelToLoad = "MainMenu";
            new GameObject("Back").AddComponent<StageBack>();
        });
        Host.Frame(0.02f);
    }

    [Fact]
    public void ATapOnAStageSetsTheStageAndLoadsItsLevelSelectButASwipeDoesNot()
    {
        StageSelection(2);
        var stats = Find<LevelStatistics>("LevelStats");
        stats.stageNum = 9;
        // The three-argument touch acts as a swipe and must not load anything.
        Touch(0, 0, 10);
        Assert.Equal("StageSelection", Application.loadedLevelName);
        Touch(0, 0);
        // With the row at -40, the stage 2 button sits at x = 0, so the tap selects stage 2 and
        // loads its level select.
        Assert.Equal(2, stats.stageNum);
        Assert.Equal("Stage_2_LevelSelect", Application.loadedLevelName);

        StageSelection(1);
        Application.isEditor = true;
        Click(0, 0);
        Assert.Equal(1, stats.stageNum);
        Assert.Equal("Stage_1_LevelSelect", Application.loadedLevelName);

        StageSelection(1);
        Click(-18, 9);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheRowStartsAtTheLastStageScrollsAndIsPushedBackPastItsEnds()
    {
        StageSelection(2);
        // Starting on stage 2 shifts the row by -40 so that stage is centred.
        Assert.Equal(-40, row.transform.position.x);
        Touch(0, 0, 10);
        Assert.True(row.transform.position.x > -38);
        Application.isEditor = true;
        Host.SetKey(KeyCode.RightArrow, true);
        Frames(1);
        Host.SetKey(KeyCode.RightArrow, false);
        // In the editor, one second of RightArrow scrolls the row below -55.
        Assert.True(row.transform.position.x < -55);

        row.transform.position = new Vector3(20, 0, 0);
        Frames(2);
        // Pushed past its end, the row is drawn back to between 10 and 12 within two seconds.
        Assert.InRange(row.transform.position.x, 10, 12);

        row.transform.position = new Vector3(-65, 0, 0);
        Host.Frame(0.02f);
        Transform stage = GameObject.Find("Stage 3").transform;
        // With the row at -65, stage 3 sits at x = -5, near the centre, and ButtonSize enlarges it
        // from 6 to 15.
        Assert.Equal(new Vector3(15, 15, 1), stage.localScale);
        // Its banner is expected to rise from 8 to 16.
        Assert.Equal(8 + 30 - 22, GameObject.Find("Banner 3").transform.position.y, 3);
    }

    /// <summary>
    /// Creates a fresh LevelStats and a level-select scene. The button prefab's six child fields
    /// and seven materials are set by reflection, and each material is named after its field so
    /// assertions can read which one is shown.
    /// </summary>
    void LevelSelect(int stage)
    {
        new GameObject("LevelStats").AddComponent<LevelStatistics>();
        Load("Stage_" + stage + "_LevelSelect", () =>
        {
            var menu = MainCamera(0, 0).AddComponent<MenuButtons>();
            menu.backButtonTarget = "StageSelection";
            menu.backButton = Box("Back", 0, 0, 0, 0, 0);
            var prefab = Box("Level Button", 0, 0, 0, 4, 4, "BT_LevelButton");
            var button = prefab.AddComponent<LevelButton>();
            foreach (var field in new[] { "numIcon", "eyes", "sleeping", "main", "LockNum", "hudLoc" })
                typeof(LevelButton).GetField(field).SetValue(button, Box(field, 0, 0, 0, 0, 0, "Untagged", prefab));
            foreach (var field in new[] { "zero", "one", "two", "three", "ten", "twenty", "thirty" })
                typeof(LevelButton).GetField(field).SetValue(button, new Material { name = field });
            Host.MakePrefab(prefab);
            var selection = new GameObject("_Level_Selection").AddComponent<LevelSelection>();
            selection.stageNumber = stage;
            selection.button = prefab;
            new GameObject("Background");
            new GameObject("LevelLoader").AddComponent<LevelLoader>();
            var counter = new GameObject("KeyCounterLevel").AddComponent<KeyHudLevelSelect>();
            counter.HUDPoint = counter.gameObject;
            menu.KeyCounter = counter.gameObject;
            var loading = new GameObject("LoadingScreen");
            loading.AddComponent<Container>();
            Box("Loading", 0, 0, 0, 0, 0, "Untagged", loading);
        });
        Frames(0.1f);
    }

    /// <summary>
    /// Finds a created level button by its STG_&lt;stage&gt;-LVL_&lt;level&gt; name.
    /// </summary>
    static LevelButton Level(int stage, int level) { return Find<LevelButton>("STG_" + stage + "-LVL_" + level); }

    [Fact]
    public void SavedKeysGiveTheIconsAddUpForTheStageAndOpenTheLevelGates()
    {
        // 3 + 3 + 2 + 1 + 1 = 10 keys, saved as Stage2Keys and shown as a label. Each icon's
        // material is named by its level's count, buttons run five to a row, level 10 is open with
        // its lock showing ten, and level 11 is shut with its lock showing twenty.
        int[] keys = { 3, 3, 2, 1, 1 };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("STG_2-LVL_" + (i + 1) + "_KeyCount", keys[i]);
        LevelSelect(2);
        Assert.Equal(10, PlayerPrefs.GetInt("Stage2Keys"));
        Assert.Contains("10", Host.Labels);
        Assert.Equal("three", Level(2, 1).numIcon.renderer.material.name);
        Assert.Equal("one", Level(2, 5).numIcon.renderer.material.name);
        Vector3 first = Level(2, 1).transform.position, fifth = Level(2, 5).transform.position, sixth = Level(2, 6).transform.position;
        Assert.True(fifth.y == first.y && sixth.x == first.x && sixth.y < first.y);
        Assert.True(Level(2, 10).unlocked);
        Assert.Equal("ten", Level(2, 10).LockNum.renderer.material.name);
        LevelButton locked = Find<LevelButton>("STG_2-LVL_11");
        Assert.False(locked.unlocked);
        Assert.True(locked.sleeping.activeInHierarchy && !locked.main.activeInHierarchy);
        Assert.Equal("twenty", locked.LockNum.renderer.material.name);
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("BT_LevelButton").Length);

        // Space clears the saved keys without leaving the screen; Escape returns to
        // StageSelection.
        Host.SetKey(KeyCode.Space, true);
        Host.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("STG_2-LVL_1_KeyCount"));
        Assert.Equal("Stage_2_LevelSelect", Application.loadedLevelName);
        Host.SetKey(KeyCode.Space, false);
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame(0.02f);
        Assert.Equal("StageSelection", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1, 20)]
    [InlineData(0, 15)]
    public void KeysSpreadOverTheStageOpenTheLastLevelsAtThirty(int lastKey, int open)
    {
        // Ten levels at 2 keys each give 20, and 3 + 3 + 2 + 1 + lastKey gives 9 + lastKey, for a
        // total of 29 + lastKey. A total of 30 opens all 20 levels, while 29 opens only 15.
        int[] keys = { 3, 3, 2, 1, lastKey };
        for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("STG_6-LVL_" + i + "_KeyCount", 2);
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("STG_6-LVL_" + (i + 11) + "_KeyCount", keys[i]);
        LevelSelect(6);
        Assert.Equal(29 + lastKey, PlayerPrefs.GetInt("Stage6Keys"));
        Assert.Equal(open, GameObject.FindGameObjectsWithTag("BT_LevelButton").Length);
        Assert.Equal(open == 20, Level(6, 16).unlocked && Level(6, 20).unlocked);
    }

    [Fact]
    public void StageZeroIsAllOpenAndAClickOnALevelLoadsIt()
    {
        LevelSelect(0);
        // Stage 0 opens all 20 levels even with no saved keys.
        Assert.Equal(20, GameObject.FindGameObjectsWithTag("BT_LevelButton").Length);
        // The back button sits 1 unit inside the left edge at y = 11, z = -9.
        Assert.Equal(new Vector3(-12 * 1280f / 720 + 1, 11, -9), GameObject.Find("Back").transform.position);
        LevelButton level = Level(0, 13);
        GameObject loading = GameObject.Find("Loading");
        Assert.False(loading.renderer.enabled);
        // Clicking level 13 loads it, shows the loading renderer, records stage 0 level 13 in
        // LevelStats and raises its load count to 1.
        Click(level.transform.position.x, level.transform.position.y);
        Assert.Equal("STG_0-LVL_13", Application.loadedLevelName);
        Assert.True(loading.renderer.enabled);
        Assert.False(level.unlocked);
        var stats = Find<LevelStatistics>("LevelStats");
        Assert.True(stats.stageNum == 0 && stats.levelNum == 13);
        Assert.Equal(1, PlayerPrefs.GetInt("STG_0-LVL_13_LoadCount"));
    }
}
