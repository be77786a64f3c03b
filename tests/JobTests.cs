/*
 * Plays level 3 through the same Level helpers the console uses. Each behaviour is checked by what
 * the scene shows, by script fields and by lines counted in the captured console output. xUnit
 * makes a fresh instance for each test, and its constructor redirects the console, clears the
 * in-memory prefs, resets timeScale and the quit flag, and loads level 3. After that load Awake
 * has run, but Start waits for the first frame. Console, Host, Level.Clock and the scripts' static
 * flags are shared by all tests, and the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, on level 3 as example/ lays it out and plays it.
public class JobTests
{
    /// <summary>
    /// Collects everything printed since this test began, including Debug.Log and ad lines.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    static GameplayManager Gm => GameplayManager.Instance;

    public JobTests()
    {
        Console.SetOut(log);
        // Clears memory only. A PlayerPrefs.txt left on disk by an earlier Save is not read again,
        // because the in-memory dictionary is already set.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.quit = false;
        Host.Layout = Level.Layout;
        Host.Load("3");
    }

    int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    /// <summary>
    /// True only for objects active in the hierarchy, since Find skips inactive ones.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Runs frames, with no limit, until the big ship's static flag is set.
    /// </summary>
    static void ShipArrives()
    {
        while (!BigShipscript.Istriggr) Level.Frame();
    }

    [Fact]
    public void LevelSetUpGivesEachLevelItsTimeAndMusicOnlyWhenOn()
    {
        // Indexed by n - 2, so level 5 expects times[3], which is 40 and "00:40".
        int[] times = { 50, 50, 45, 40, 35, 30 };
        for (int n = 2; n <= 7; n++)
        {
            // OnMusic is 1 on odd levels, so Music is expected only on levels 3, 5 and 7.
            PlayerPrefs.SetInt("OnMusic", n % 2);
            Host.Load(n.ToString());
            Level.Frame();
            Assert.Equal(times[n - 2], Gm.time);
            Assert.Equal("00:" + times[n - 2], Gm.Timer.text);
            Assert.Equal(n % 2 == 1, Shown("Music"));
        }
    }

    [Fact]
    public void BigShipSailsInAndStartsTheGame()
    {
        var ship = GameObject.Find("BigShip");
        // After one frame the ship's sound and camera are on. A frame after arrival they switch to
        // the player's.
        Level.Frame();
        Assert.True(ship.GetComponent<AudioSource>().enabled);
        Assert.True(Shown("BigShipCamera") && !Shown("PlayerCamera"));
        ShipArrives();
        Level.Frame();
        var stop = ship.transform.position;
        Assert.False(ship.GetComponent<AudioSource>().enabled);
        Assert.True(!Shown("BigShipCamera") && Shown("PlayerCamera"));
        Assert.True(Shown("MessageForUser") && Shown("GamePlayScreen"));
        // Four seconds later the message is gone and the ship is still where it stopped.
        Level.Wait(4);
        Assert.False(Shown("MessageForUser"));
        Assert.Equal(stop, ship.transform.position);
    }

    [Fact]
    public void CountdownFailsTheLevelAtZeroWithOneAd()
    {
        // While the ship is still on its way, 3 seconds leave the time at 50.
        Level.Wait(3);
        Assert.Equal(50, Gm.time);
        ShipArrives();
        Gm.time = 10;
        // 1.1 seconds is 55 frames, enough to go from 10 to 9.
        Level.Wait(1.1f);
        Assert.Equal("00:09", Gm.Timer.text);
        // Twelve more seconds pass zero. The interstitial is still logged once, despite the frames
        // that follow.
        Level.Wait(12);
        Assert.Equal(GameplayManager.MainState.LvlFailed, Gm.CurrentStates);
        Assert.True(Shown("LevelFailed") && !Shown("GamePlayScreen"));
        Assert.Equal(1, Count("Ad: interstitial"));
    }

    [Fact]
    public void PauseStopsTheGameAndResumeGoesOn()
    {
        ShipArrives();
        Level.Click("OnPausedClick");
        Assert.Equal(1, Count("Ad: Heyzap ad"));
        Assert.Equal(1, Count("PlayOneShot ButtonSound2"));
        Assert.Equal(GameplayManager.MainState.Paused, Gm.CurrentStates);
        Assert.True(Shown("PauseScreen") && !Shown("GamePlayScreen"));
        var time = Gm.time;
        // Wait keeps running frames, but with timeScale 0 deltaTime is 0, so the time holds.
        Level.Wait(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(time, Gm.time);
        Level.Click("OnResumeClick");
        Assert.Equal(GameplayManager.MainState.GamePlay, Gm.CurrentStates);
        Assert.True(!Shown("PauseScreen") && Shown("GamePlayScreen"));
        Level.Wait(2);
        // Two seconds after resuming take exactly 2 off.
        Assert.Equal(time - 2, Gm.time);
        // Set directly, without pausing, to check that OnPlayClicked alone restores the scale.
        Time.timeScale = 0;
        Level.Click("OnPlayClicked");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartHomeAndNextLevelLoadScenes()
    {
        ShipArrives();
        Level.Wait(3);
        // The requested load runs at the end of Click's frame. The new scene exists afterwards but
        // its Start has not run, so a frame follows before the time is checked.
        Level.Click("OnRestartClick");
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(BigShipscript.Istriggr);
        Assert.Equal(new Vector3(0, 0, -40), GameObject.Find("BigShip").transform.position);
        Level.Frame();
        Assert.Equal(50, Gm.time);
        Level.Click("OnNextLevelClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Level_4"));
        // Save writes this file in the working folder.
        Assert.Contains("Level_4=1", File.ReadAllText("PlayerPrefs.txt"));
        Assert.Equal(4, Application.loadedLevel);
        Level.Frame();
        Assert.Equal(45, Gm.time);
        Level.Click("OnHomeClick");
        // "MainManu" has no layout, so the scene stays empty and Layout prints its message once.
        Assert.Empty(Host.objects);
        Assert.Equal(1, Count("Scene MainManu"));
    }

    [Fact]
    public void CameraZoomToggles()
    {
        var camera = Gm.CamSwitch;
        Assert.Equal(60, camera.fieldOfView);
        Level.Click("SwitchCamers");
        // The field of view goes 60, 35, 50, then 35 again rather than back to 60.
        Assert.Equal(35, camera.fieldOfView);
        Level.Click("SwitchCamers");
        Assert.Equal(50, camera.fieldOfView);
        Level.Click("SwitchCamers");
        Assert.Equal(35, camera.fieldOfView);
    }

    [Fact]
    public void WallHalvesThePlayersTimeAndFailsAtZero()
    {
        // Placed on the wall, BackCollider overlaps it on the first frame.
        GameObject.Find("BackCollider").transform.position = new Vector3(25, 0, 0);
        Level.Frame();
        Assert.Equal(1, Count("YOU  THE WALL"));
        Assert.Equal(50, Gm.time);
        // Entering the wall halves 50 to 25.
        Level.Steer(25, 0);
        Assert.Equal(25, Gm.time);
        Assert.True(Shown("OverSeaMessage"));
        Level.Wait(3);
        Assert.False(Shown("OverSeaMessage"));
        // At z -10 the gap of 10 exceeds 3, so the overlap ends and coming back counts as a new
        // entry.
        Level.Steer(25, -10);
        Gm.time = 0;
        // With the time at 0 the entry fails the level, and Steer stops once timeScale drops to 0.
        Level.Steer(25, 0);
        Assert.Equal(GameplayManager.MainState.LvlFailed, Gm.CurrentStates);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ObstacleHalvesTheTime()
    {
        // Reaching the solid obstacle at (40, 10) halves 50 to 25.
        Level.Steer(40, 10);
        Assert.Equal(25, Gm.time);
    }

    [Fact]
    public void UnloadZoneMovesTheGoodsOntoThePlayer()
    {
        // The flag is static and an earlier test may have left it true.
        LoadContainerScript.un_load = false;
        Level.Steer(-10, 0);
        Assert.True(LoadContainerScript.un_load);
        Assert.Equal(1, Count("PlayOneShot GoodsLoadSound"));
        Assert.True(Shown("PlayerGoods") && !Shown("ShipGoods"));
        // Both names go in as one GameObject[] argument.
        Level.Click("DestroyBigShipContainer", "Wall", "Obstacle");
        Assert.True(GameObject.Find("Wall") == null && GameObject.Find("Obstacle") == null);
    }

    [Fact]
    public void DeliveryCompletesTheLevelAndUnlocksTheNext()
    {
        Level.Steer(-10, 0);
        Level.Steer(40, 40);
        Assert.False(Shown("PlayerGoods"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_4"));
        Assert.Equal(GameplayManager.MainState.Completed, Gm.CurrentStates);
        // The complete screen is checked only after a further second.
        Level.Wait(1);
        Assert.True(Shown("LevelComplete") && !Shown("GamePlayScreen"));
        Assert.Equal(1, Count("Ad: Unity ad"));
        Level.Click("DestroysmallContainer", "Wall");
        Assert.Null(GameObject.Find("Wall"));
    }

    [Fact]
    public void PatrolBoatsLoopTheirWaypoints()
    {
        Level.Frame();
        var b1 = GameObject.Find("PatrolBoat1").GetComponent<WayPointsB1Scripts>();
        var b2 = GameObject.Find("PatrolBoat2").GetComponent<WayPointBB2>();
        // Compared as strings, which round to one decimal. The first frame must therefore move
        // boat 1 between 0.05 and 0.15 along z.
        Assert.Equal(new Vector3(-30, 0.5f, 30.14f).ToString(), b1.transform.position.ToString());
        string seen1 = "", seen2 = "";
        // 1200 frames are 24 seconds. Each string gains the waypoint index every time it changes.
        for (int i = 0; i < 1200; i++, Level.Frame())
        {
            if (!seen1.EndsWith(b1.nextB1.ToString())) seen1 += b1.nextB1;
            if (!seen2.EndsWith(b2.nextB2.ToString())) seen2 += b2.nextB2;
        }
        // "12012" means the index wraps from the last waypoint back to 0 and goes on.
        Assert.StartsWith("12012", seen1);
        Assert.StartsWith("12012", seen2);
    }

    [Fact]
    public void ArrowStepsThroughTargetsAndStaysOnTheLast()
    {
        var arrow = GameObject.Find("Arrow");
        var al = arrow.GetComponent<arrowloakAt>();
        Level.Frame();
        Assert.Equal(1, al.nextP);
        // After the first frame the arrow still faces +z.
        Assert.Equal(Vector3.forward, arrow.transform.forward);
        Level.Steer(-10, 0);
        Assert.Equal(2, al.nextP);
        Level.Steer(40, 40);
        Level.Wait(1);
        // After delivery the index stays at 2, the last target.
        Assert.Equal(2, al.nextP);
        Level.Steer(30, 40);
        // From (30, 40) the delivery point at (40, 40) lies straight along +x, so forward is (1,
        // 0, 0).
        Assert.Equal(1, arrow.transform.forward.x, 3);
        Assert.Equal(0, arrow.transform.forward.z, 3);
    }

    [Fact]
    public void SoundsPlayAndShipSoundSwitches()
    {
        Level.Click("playButtonSound1");
        Level.Click("playGoodsLoadSound");
        Assert.Equal(1, Count("PlayOneShot ButtonSound1"));
        Assert.Equal(1, Count("PlayOneShot GoodsLoadSound"));
        Level.Click("CargoShipRunsoundoff");
        Assert.False(SoundManger.Instance.shipsounds.enabled);
        Level.Click("CargoShipRunrunOn");
        Assert.True(SoundManger.Instance.shipsounds.enabled);
    }

    [Fact]
    public void BackKeyShowsThePreloadedAdThenQuits()
    {
        // One frame first, so every script's Start has run before the key.
        Level.Frame();
        // The first release shows the preloaded ad and does not quit. The second finds no ad
        // loaded and quits.
        Level.Key(KeyCode.Escape);
        Assert.Equal(1, Count("StartApp: ad shown"));
        Assert.False(Host.quit);
        Level.Key(KeyCode.Escape);
        Assert.True(Host.quit);
    }

    [Fact]
    public void PlayerAnimationFollowsTheHorizontalAxis()
    {
        var anim = GameObject.Find("Player").GetComponent<Animator>();
        Level.Steer(20, -30);
        // Steering left from x 30 to 20 holds the axis at -1. The frame after Steer has reset the
        // axis reads 0.
        Assert.Equal(-1, anim.GetFloat("speed"));
        Level.Frame();
        Assert.Equal(0, anim.GetFloat("speed"));
        Level.Steer(25, -30);
        Assert.Equal(1, anim.GetFloat("speed"));
    }

    [Fact]
    public void TargetPositionsAreTheLevelsTargets()
    {
        Level.Frame();
        Assert.Equal(new[] { GameObject.Find("UnloadZone").transform, GameObject.Find("DeliveryPoint").transform },
            TargetPositionScript.Instance.targetPosition);
    }

    [Fact]
    public void BackColliderLogsThePlayer()
    {
        // Edges 2 and 4 overlap once the gap to -36 is under 3, that is, past z -33.
        Level.Steer(30, -33.5f);
        Assert.Equal(1, Count("Player Collied with Back Collider"));
    }

    [Fact]
    public void GoliDestroysTheTestingObject()
    {
        // Within 3 seconds boat 1 reaches the Goli box on its first leg.
        Level.Wait(3);
        Assert.Equal(1, Count("goli vaj rai aae"));
        Assert.Null(GameObject.Find("Goli"));
    }
}
