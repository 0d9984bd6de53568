/*
 * Drives the menu, settings and debug screens through a simulated host: each test builds a scene
 * inside a Load callback, steps frames, feeds clicks, touches, keys or device orientation, then
 * asserts on the loaded level name, PlayerPrefs, transforms, materials or the labels the host
 * collected. The assertions take the main camera's view as 24 world units tall at a 1280 by 720
 * aspect, so the half-width is 12 * 1280 / 720, about 21.33, and positions are written as offsets
 * from those edges.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Builds an object through its parameterless constructor and names it, so the music test can
    /// compare clips by reference and still tell them apart.
    /// </summary>
    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    /// <summary>
    /// Joins every collected label with no separator, so a Contains check can match text that spans
    /// two adjacent labels.
    /// </summary>
    static string Text() { return string.Join("", Host.Labels); }

    [Fact]
    public void TheSplashLoadsPlaySceneAfterAboutThreeSecondsAndTheRunIsTimed()
    {
        Load("Splash", () =>
        {
            new GameObject("GameAnalytics").AddComponent<GameRunTime>();
            new GameObject("Splash").AddComponent<LevelTransition>();
        });
        while (Application.loadedLevelName == "Splash" && Time.time < 5) Host.Frame(0.05f);
        // About three seconds, with room for the 50 ms frame step on either side.
        Assert.InRange(Time.time, 2.5f, 3.55f);
        Frames(2.5f);
        // About 2.5 seconds after the switch, the saved run time must read exactly 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Game_RunTime"));
    }

    [Fact]
    public void TheMainMenuButtonsLoadOpenAndShowTheCredits()
    {
        GameObject credits = null;
        Load("MainMenu", () =>
        {
            MainCamera(0, 0);
            credits = Box("Credits Panel", 0, 4, 0, 8, 4);
            // The panel starts hidden and unclickable; later assertions check that both flags
            // always change together.
            credits.renderer.enabled = credits.collider.enabled = false;
            new GameObject("Reader").AddComponent<ButtonReader>().credits = credits;
            var places = new GameObject("Placements").AddComponent<ButtonPlacements>();
            places.Facebook = Box("FACEBOOK", 0, 0, 0, 3, 3);
            places.Twitter = Box("TWITTER", 0, 0, 0, 3, 3);
            places.Site = Box("SITE", 0, 0, 0, 3, 3);
            places.Credits = Box("CREDITS", 0, 0, 0, 3, 3);
            Box("Play", 0, -6, 0, 6, 3).AddComponent<BasicButton>().levelToLoad = "StageSelection";
        });
        // The first click on Play must leave the menu loaded, while the same click at the end of
        // the test must load StageSelection.
        Click(0, -6);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Left edge of the view in world units: -12 * 1280 / 720 ≈ -21.33.
        float left = -12 * 1280f / 720;
        // ButtonPlacements has moved FACEBOOK 2.5 in from the left edge and up to 9.5, at z = 1.
        // TWITTER sits 5 further right, and SITE and CREDITS mirror that pair from the right edge.
        Assert.Equal(new Vector3(left + 2.5f, 9.5f, 1), GameObject.Find("FACEBOOK").transform.position);
        Click(left + 2.5f, 9.5f);
        Assert.Equal("http://www.facebook.com/ExampleGamePage", Host.LastURL);
        Click(left + 7.5f, 9.5f);
        Assert.Equal("http://twitter.com/ExampleGamePage", Host.LastURL);
        Click(-left - 2.5f, 9.5f);
        Assert.Equal("http://www.game-site.example/", Host.LastURL);
        // A touch held on CREDITS for three frames must leave the panel shown on every frame, so
        // holding a press does not toggle it back.
        Host.SetTouches(new Touch { position = Screen(-left - 7.5f, 9.5f) });
        for (int frame = 0; frame < 3; frame++)
        {
            Host.Frame(0.02f);
            Assert.True(credits.renderer.enabled && credits.collider.enabled);
        }
        // Releasing and letting a frame pass makes the next tap a fresh press, and that press
        // hides the panel again.
        Host.SetTouches();
        Host.Frame(0.02f);
        Touch(-left - 7.5f, 9.5f);
        Assert.False(credits.renderer.enabled || credits.collider.enabled);
        Click(0, -6);
        Assert.Equal("StageSelection", Application.loadedLevelName);
    }

    [Fact]
    public void TheMusicPlaysEachTracksVolumeAndTheLevelKeepsOneMusicObject()
    {
        AudioSystem system = null;
        Load("Menu", () =>
        {
            system = new GameObject("AudioSystem").AddComponent<AudioSystem>();
            system.MainMenu = Named<AudioClip>("main");
            system.DuckPond = Named<AudioClip>("duck");
            new GameObject("Music").AddComponent<CallAudio>().soundTrack = "MainMenu";
        });
        Host.Frame(0.02f);
        var source = system.GetComponent<AudioSource>();
        // The MainMenu track plays at 0.8; DuckPond is expected at 0.4 below.
        Assert.True(source.isPlaying && source.clip == system.MainMenu && source.volume == .8f);

        // Defines the Level scene, which is then loaded twice.
        Host.Scene("Level", () =>
        {
            MainCamera(0, 0);
            new GameObject("Music").AddComponent<CallAudio>().soundTrack = "DuckPond";
            // The music object is tagged Music and made a prefab; after two loads, exactly one
            // Music-tagged object may exist.
            var music = new GameObject("Duck Pond Music") { tag = "Music" };
            music.AddComponent<AudioSource>();
            Host.MakePrefab(music);
            var manager = new GameObject("Audio").AddComponent<AudioManager>();
            manager.LevelType = AudioManager.levelTypes.DuckPond;
            manager.DuckPond = music;
            new GameObject("LevelLoader").AddComponent<LevelLoader>();
            Box("Back", 0, 0, 0, 4, 4).AddComponent<BasicButton>().levelToLoad = "Menu";
        });
        Host.Load("Level");
        Host.Frame(0.02f);
        Assert.True(source.clip == system.DuckPond && source.volume == .4f);
        Assert.NotNull(GameObject.Find("AudioSource"));
        // A volume set by hand must survive a reload of the same level rather than being reset to
        // the track's own value.
        source.volume = .3f;
        Host.Load("Level");
        Host.Frame(0.02f);
        Assert.Equal(.3f, source.volume);
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));

        // Space switches the source back to the main menu track at 0.8.
        Host.SetKey(KeyCode.Space, true);
        Host.Frame(0.02f);
        Assert.True(source.clip == system.MainMenu && source.volume == .8f);
        Host.Scene("Menu", () => { });
        Click(0, 0);
        // Clicking Back to the empty Menu scene removes the AudioSource object, while AudioSystem
        // outlives the load.
        Assert.Null(GameObject.Find("AudioSource"));
        Assert.NotNull(GameObject.Find("AudioSystem"));
    }

    /// <summary>
    /// Builds a 4-unit toggle at z = -9 that is its own graphic, with two distinct materials so
    /// Same and NotSame can tell up from down.
    /// </summary>
    static ToggleButton Toggle(string name, float x)
    {
        var toggle = Box(name, x, 0, -9, 4, 4).AddComponent<ToggleButton>();
        toggle.myGraphic = toggle.gameObject;
        toggle.bUp = new Material();
        toggle.bDown = new Material();
        return toggle;
    }

    [Fact]
    public void ATapSwapsOnlyTheTappedTogglesGraphic()
    {
        ToggleButton sound = null, music = null;
        Load("Settings", () =>
        {
            MainCamera(0, 0);
            sound = Toggle("Sound", 0);
            music = Toggle("Music", 6);
            Box("Panel", -6, 0, -9, 4, 4);
        });
        Touch(0, 0);
        Assert.Same(sound.bDown, sound.renderer.material);
        Assert.NotSame(music.bDown, music.renderer.material);
        // A tap on the plain panel must change neither toggle.
        Touch(-6, 0);
        Assert.Same(sound.bDown, sound.renderer.material);
        Assert.NotSame(music.bDown, music.renderer.material);
        // The four-argument touch on Sound returns it to bUp.
        Touch(0, 0, 0, 2);
        Assert.Same(sound.bUp, sound.renderer.material);
    }

    [Fact]
    public void ScaleBackgroundScaleBannerAndScreenPositionFitTheView()
    {
        GameObject background = null, banner = null, corner = null;
        Load("Menu", () =>
        {
            MainCamera(0, 0);
            background = new GameObject("Background");
            background.AddComponent<ScaleBackground>();
            banner = new GameObject("Banner");
            banner.transform.localScale = new Vector3(2, 1, 1);
            banner.AddComponent<ScaleBanner>().flipVert = true;
            var position = (corner = new GameObject("Corner")).AddComponent<ScreenPosition>();
            position.x = 1;
            position.z = 5;
        });
        Host.Frame(0.02f);
        // Full view width: 24 * 1280 / 720 ≈ 42.67.
        float width = 24 * 1280f / 720;
        // The background fills the whole view, width by 24, with depth 0.1.
        Assert.Equal(new Vector3(width, 24, 0.1f), background.transform.localScale);
        // The banner spans the full width and keeps its 2:1 x-to-y ratio; flipVert turns it 180
        // degrees about y.
        Assert.Equal(new Vector3(width, width / 2, 0.1f), banner.transform.localScale);
        Assert.Equal(new Vector3(0, 180, 0), banner.transform.eulerAngles);
        // ScreenPosition x = 1 maps to the right edge at width / 2; y left at 0 maps to the bottom
        // at -12, and z is used as given.
        Assert.Equal(new Vector3(width / 2, -12, 5), corner.transform.position);
    }

    [Fact]
    public void TheScoreButtonsCompleteOrResetEveryLevel()
    {
        Load("DeviceInfo", () =>
        {
            MainCamera(0, 0);
            Box("Complete All", -5, 0, 0, 4, 4).AddComponent<ScoreAlteration>().type = ScoreAlteration.types.completeAll;
            Box("Reset All", 5, 0, 0, 4, 4).AddComponent<ScoreAlteration>().type = ScoreAlteration.types.resetAll;
        });
        // The Complete All button shows green.
        Assert.Equal(Color.green, GameObject.Find("Complete All").renderer.material.color);
        Click(-5, 0);
        // Complete All writes key counts that sum to 3 over these two stage 0 levels, writes 3 for
        // stage 11 level 20, and marks the purchase; Reset All sets them back to 0 and Locked.
        Assert.Equal(3, PlayerPrefs.GetInt("STG_0-LVL_10_KeyCount") + PlayerPrefs.GetInt("STG_0-LVL_11_KeyCount"));
        Assert.Equal(3, PlayerPrefs.GetInt("STG_11-LVL_20_KeyCount"));
        Assert.Equal("Purchased", PlayerPrefs.GetString("PURCHASE_farm_and_hen"));
        Click(5, 0);
        Assert.Equal(0, PlayerPrefs.GetInt("STG_11-LVL_20_KeyCount"));
        Assert.Equal("Locked", PlayerPrefs.GetString("PURCHASE_farm_and_hen"));
    }

    /// <summary>
    /// Loads either the times screen or the statistics screen on a fresh camera and runs one frame
    /// so the labels are populated.
    /// </summary>
    void DebugScreen(bool times)
    {
        Load(times ? "DebugTimes" : "DeviceInfo", () =>
        {
            MainCamera(0, 0);
            if (times) new GameObject("Times").AddComponent<GameTimes>();
            else new GameObject("Statistics").AddComponent<GameImprov>();
        });
        Host.Frame(0.02f);
    }

    [Fact]
    public void TheStatisticsScreenListsTheSavedCountsAndScrollsInTheEditor()
    {
        // Arrow-key scrolling is tested with the editor flag set.
        Application.isEditor = true;
        PlayerPrefs.SetInt("STG_1-LVL_2_LoadCount", 4);
        PlayerPrefs.SetInt("Stage1Keys", 7);
        PlayerPrefs.SetString("PURCHASE_corn_and_veg", "Purchased");
        DebugScreen(false);
        // Each saved level row shows its name and load count padded with spaces and tabs, followed
        // by a 0 for the unset field.
        Assert.Contains("STG_1-LVL_2     \t\t\t\t4  \t \t0", Text());
        Assert.Contains("Game Keys in Stage 1 ===FOREST=== 7", Text());
        Assert.Contains("CORN FIELD & VEGETABLE PATCH == Purchased", Text());
        Assert.Contains("FARM HOUSE & HEN HOUSE    == Locked", Text());
        Host.SetKey(KeyCode.DownArrow, true);
        Frames(0.1f);
        // Holding DownArrow for 0.1 s moves the first label to y = 25; then UpArrow for 0.2 s
        // leaves it at 50.
        Assert.Equal(25, Host.LabelRects[0].y);
        Host.SetKey(KeyCode.DownArrow, false);
        Host.SetKey(KeyCode.UpArrow, true);
        Frames(0.2f);
        Assert.Equal(50, Host.LabelRects[0].y);
    }

    [Fact]
    public void TheStatisticsScreenWipesTheSavedDataOnlyWhenAsked()
    {
        PlayerPrefs.SetInt("Game_Load_Count", 3);
        DebugScreen(false);
        Host.SetKey(KeyCode.Menu, true);
        // Holding Menu for just over a second turns the background red.
        Frames(1.1f);
        Assert.Equal(Color.red, Camera.main.backgroundColor);
        Host.SetKey(KeyCode.Menu, false);
        Frames(0.1f);
        // Releasing before the wipe restores the grey background and keeps the saved data.
        Assert.Equal((Color)new Color32(217, 217, 217, 5), Camera.main.backgroundColor);
        Assert.Equal(3, PlayerPrefs.GetInt("Game_Load_Count"));
        Host.SetKey(KeyCode.Menu, true);
        // Holding Menu for 3.1 s wipes the saved data.
        Frames(3.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_Load_Count"));
        Host.SetKey(KeyCode.Menu, false);

        PlayerPrefs.SetInt("Game_Load_Count", 3);
        // RightShift with D wipes at once and stays on the same screen.
        Host.SetKey(KeyCode.RightShift, true);
        Host.SetKey(KeyCode.D, true);
        Host.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_Load_Count"));
        Assert.Equal("DeviceInfo", Application.loadedLevelName);
        Host.SetKey(KeyCode.D, false);

        // Escape leaves for StageSelection; PortraitUpsideDown on the statistics screen opens
        // DebugTimes.
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame(0.02f);
        Assert.Equal("StageSelection", Application.loadedLevelName);
        DebugScreen(false);
        Host.SetDeviceOrientation(DeviceOrientation.PortraitUpsideDown);
        Host.Frame(0.02f);
        Assert.Equal("DebugTimes", Application.loadedLevelName);
    }

    [Fact]
    public void TheTimesScreenShowsTheRunAndEachLevelsTimeAndPortraitGoesBack()
    {
        PlayerPrefs.SetInt("Game_RunTime", 42);
        PlayerPrefs.SetString("STG_1-LVL_3TimeCount", "12.5");
        DebugScreen(true);
        Assert.Contains("played for : 42", Text());
        Assert.Contains("STG_1-LVL_3 =  12.5", Text());
        // Portrait on the times screen goes back to DeviceInfo.
        Host.SetDeviceOrientation(DeviceOrientation.Portrait);
        Host.Frame(0.02f);
        Assert.Equal("DeviceInfo", Application.loadedLevelName);
    }
}
