/*
 * Tank tests cover fish, lighting, crabs, scaling, bubbles, the screensaver, the mac title bar and
 * sleep. Where behaviour waits on the real clock or on random timers, the tests use reflection to
 * write private fields such as frozenMinute, targetSecond and frozenPeriod. This lets the outcome
 * show within a frame instead of minutes. Restart is used to prove that toggles persist.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 7 and 12 to 18: fish, light, crabs, scaling, bubbles, screensaver, macOS title
/// bar and the display kept awake.</summary>
public class TankTests : SceneTest
{
    [Fact]
    public void EachFishIsSwitchedByItsToggleAndStaysSoAfterARestart()
    {
        Start();
        // Switching off one fish must leave the others shown.
        Do("click SettingButton", "click FishPanelBot", "click GoldFishToggle");
        Assert.False(Shown("GoldFish"));
        Assert.True(Shown("GreyFish"));

        Restart();
        Assert.False(Shown("GoldFish"));
        // After the restart the toggle reads off as well, so the saved state and the control
        // agree.
        Assert.False(Get<Toggle>("GoldFishToggle").isOn);
        Assert.True(Shown("WhiteFish"));
        Do("click SettingButton", "click FishPanelBot", "click GoldFishToggle");
        Assert.True(Shown("GoldFish"));
    }

    [Fact]
    public void LightsFollowTheHourAndFadeOver60SecondsWhenTheRangeChanges()
    {
        Start();
        // The expected values follow the real hour, so the test checks whichever range it happens
        // to run in: day lights the global 0.7 and the stone 0, night 0.1 and 0.8.
        bool day = TimerHelper.IsDayTime(DateTime.Now.Hour);
        var global = Get<Light2D>("lightGlobal");
        var stone = Get<Light2D>("StoneLayerLight");
        Assert.Equal(day ? 0.7f : 0.1f, global.intensity);
        Assert.Equal(day ? 0f : 0.8f, stone.intensity);
        Assert.Equal(day, Shown("DayBackground"));
        Assert.Equal(!day, Shown("NightBackground"));

        // As if the hour had just crossed into this range from the other one.
        stone.intensity = day ? 0.8f : 0f;
        // The backgrounds are swapped too, so the scene matches the other range and the fade
        // starts.
        Obj("DayBackground").SetActive(!day);
        Obj("NightBackground").SetActive(day);
        // Halfway through the 60-second fade the global light is at the midpoint, (0.7+0.1)/2 =
        // 0.4, in either direction. The backgrounds have not switched back yet.
        Run(30f);
        Assert.Equal(0.4f, global.intensity, 2);
        Assert.Equal(!day, Shown("DayBackground"));
        // By 61 seconds every light, the grass tint and the backgrounds have reached this range's
        // values.
        Run(31f);
        Assert.Equal(day ? 0.7f : 0.1f, global.intensity);
        Assert.Equal(day ? 0f : 0.8f, stone.intensity);
        Assert.Equal(day ? 0f : 0.3f, Get<Light2D>("FishLayerLight").intensity);
        Assert.Equal(day ? 1f : 0.667f, Get<SpriteRenderer>("Grass").color.r);
        Assert.Equal(day, Shown("DayBackground"));
        Assert.Equal(!day, Shown("NightBackground"));
    }

    [Fact]
    public void OneCrabAtATimeIsShownAndSwitchedForAnother()
    {
        Start();
        // Six crabs, Crab1 to Crab6, all start inactive.
        GameObject[] crabs = Enumerable.Range(1, 6).Select(i => Obj("Crab" + i)).ToArray();
        Assert.DoesNotContain(crabs, c => c.activeSelf);
        var manager = Get<Manager_Crab>("Manager_Crab");

        GameObject shown = null;
        for (int i = 0; i < 20; i++)
        {
            // Setting frozenMinute to the current minute is expected to force a switch on the next
            // frame. Each of 20 rounds must then leave exactly one crab active, and a different
            // one from the round before.
            SetField(manager, "frozenMinute", DateTime.Now.Minute);
            Run(0.02f);
            GameObject next = Assert.Single(crabs, c => c.activeSelf);
            Assert.NotSame(shown, next);
            shown = next;
        }
    }

    [Fact]
    public void ACrabWalksOutRestsWalksBackAndDartsHomeWhenTappedNear()
    {
        Start();
        GameObject crab = Obj("Crab1");
        var animator = crab.GetComponent<Animator>();
        // Crab1 is activated by hand so its walk can be timed from a known home.
        crab.SetActive(true);
        Vector3 home = crab.transform.position;
        // After 14 seconds the crab stands exactly 2 units right of home, resting.
        Run(14f);
        Assert.True(crab.transform.position == home + new Vector3(2f, 0f, 0f));
        Assert.True(animator.GetBool("isStay"));

        Run(16f);
        Assert.False(animator.GetBool("isStay"));
        Assert.InRange(crab.transform.position.x, home.x + 1.5f, home.x + 2f);
        // TapAt maps world to pixels with a view 5 units half-high. On 960x540 the world origin
        // becomes (480, 270). A tap 1.5 units away is too far to startle the crab.
        Do(TapAt(crab.transform.position + new Vector3(0f, 1.5f, 0f)));
        Run(2.1f);
        Assert.True(crab.transform.position.x > home.x + 1f);

        // A tap about 0.7 units away shocks the crab, and it darts the whole way home within 2.1
        // seconds.
        Do(TapAt(crab.transform.position + new Vector3(0.5f, 0.5f, 0f)));
        Assert.True(Field<bool>(crab.GetComponent<CrabControl>(), "isShocked"));
        Run(2.1f);
        Assert.True(crab.transform.position == home);
    }

    [Fact]
    public void TheOldCrabWandersTheSeaweedRowsAndFreezesAtTimes()
    {
        Start(oldCrab: true);
        GameObject crab = Obj("Crab1");
        // The old crab starts on one of three seaweed row heights.
        Assert.Contains(crab.transform.position.y, new[] { -4.26f, -3.13f, -2.08f });
        crab.SetActive(true);
        Run(0.02f);
        var control = crab.GetComponent<CrabControl_old>();
        control.isFrozen = true;
        // Forcing a freeze with a 1-second period makes the timing checkable. At 0.9 seconds it
        // has not moved; by 1.4 seconds it has unfrozen and moved.
        SetField(control, "frozenPeriod", 1f);

        Vector3 frozenAt = crab.transform.position;
        Run(0.9f);
        Assert.True(crab.transform.position == frozenAt);
        Run(0.5f);
        Assert.False(control.isFrozen);
        Assert.False(crab.transform.position == frozenAt);
    }

    [Fact]
    public void ObjectsScaleToTheVisibleSideAndTheClockToTheWidth()
    {
        Start();
        // At the default width the clock scale is 1.2 * 0.8 = 0.96.
        Assert.Equal(1.2f * 0.8f, Obj("Time24").transform.localScale.x, 4);
        // screenWidth is static and shared with every later test, so it is restored in finally
        // even if an assertion fails.
        float width = ScreenHelper.screenWidth;
        try
        {
            // A portrait screen's visible width, 9:16 of the height.
            ScreenHelper.screenWidth = 5.625f;
            // Rebuilding picks up the narrower width: the fish scale to 0.5625, and the clock to
            // width * 1.2 / originWidth * 0.8.
            Scene.Build();
            Host.Frame(0.02f);
            Assert.Equal(0.5625f, Obj("GreyFish").transform.localScale.x, 4);
            Assert.Equal(5.625f * 1.2f / ScreenHelper.originWidth * 0.8f, Obj("Time24").transform.localScale.x, 4);
        }
        finally
        {
            ScreenHelper.screenWidth = width;
        }
    }

    [Fact]
    public void TheBubblesArePlayingOnceStarted()
    {
        Start();
        Assert.True(Get<ParticleSystem>("Bubbles").isPlaying);
    }

    [Fact]
    public void TheScreensaverShowsItsTipForFiveSecondsOnAMouseMoveAndQuitsOnSpace()
    {
        Start(screenSaver: true);
        var saver = Get<ScreenSaverQuit>("ScreenSaverQuit");
        Assert.False(Shown("Tipbox"));
        Do("move 10 10");
        Assert.True(Shown("Tipbox"));
        // The tip's end is five seconds ahead, wrapping past the minute: at second 57 the target
        // is 2.
        Assert.Equal((DateTime.Now.Second + 5) % 60, Field<int>(saver, "targetSecond"));

        // Setting the target to the current second makes the tip hide on the next frame.
        SetField(saver, "targetSecond", DateTime.Now.Second);
        Run(0.02f);
        Assert.False(Shown("Tipbox"));
        Do("key space");
        Assert.True(Host.HasQuit);
    }

    /// <summary>
    /// libc's dup and dup2 copy file descriptors; they are used to redirect descriptor 1.
    /// </summary>
    [DllImport("libc")]
    private static extern int dup(int fd);

    [DllImport("libc")]
    private static extern int dup2(int fd, int fd2);

    [Fact]
    public void OnMacTheWindowButtonsAlsoCallTheTitleBarPlugIn()
    {
        Start("mac");
        Do("click SettingButton", "click DisplayPanelBot");
        string printed = Path.GetTempFileName();
        // Keep a copy of the real standard output so it can be put back afterwards.
        int standardOutput = dup(1);
        using (FileStream file = File.OpenWrite(printed))
        {
            // The plug-in prints to the process's standard output: catch it in a file.
            dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
            Do("click SetLargeWindow");
            Assert.Equal(1920, Screen.width);
            Do("click SetSmallWindow");
            Assert.Equal(640, Screen.width);
            // Restore standard output before the file closes, so later output is not written into
            // the closed descriptor.
            dup2(standardOutput, 1);
        }
        // Large hides the title bar and small shows it again, in that order.
        Assert.Equal("title bar hidden\ntitle bar shown\n", File.ReadAllText(printed));
        File.Delete(printed);
    }

    [Fact]
    public void TheDisplayIsKeptAwake()
    {
        Start();
        // A sleep timeout of -1 is Unity's never-sleep value.
        Assert.Equal(-1, Screen.sleepTimeout);
    }
}
