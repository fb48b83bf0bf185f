/*
 * Settings tests run through the SceneTest helpers. Each test sets the environment, starts the
 * scene, clicks controls by name and reads back texts, icons and visibility. Restart quits and
 * rebuilds the scene on the same save folder, so any assertion after it checks what was saved
 * rather than what was set in memory. The LC_ALL variable stands in for the system language and
 * must be set before Start reads it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 8, 9, 10 and 11: language, sound, window size, the settings panel and its tabs.</summary>
public class SettingsTests : SceneTest
{
    [Fact]
    public void TheInterfaceFollowsTheSystemLanguageFirstThenTheSavedChoice()
    {
        // The base constructor set an English locale; overriding it before Start makes the first
        // run see a Chinese system.
        Environment.SetEnvironmentVariable("LC_ALL", "zh_TW.UTF-8");
        Start();
        Assert.Equal("设置", Text("SettingText"));
        Assert.Equal("提示", Text("TipsText"));
        Assert.True(Lit("CnOnIcon"));
        Assert.True(Get<Manager_Display>("Manager_Display").isChineseDialogue);

        // The language tab must be raised before its English button is on screen. Checking
        // LargeText as well as SettingText shows that every label changes, not just one.
        Do("click SettingButton", "click LanguagePanelBot", "click SetAllWordsToEnglish");
        Assert.Equal("SETTING", Text("SettingText"));
        Assert.Equal("LARGE", Text("LargeText"));

        // The locale is still Chinese here, so English surviving the restart proves the saved
        // choice outranks the system language.
        Restart();
        Assert.Equal("SETTING", Text("SettingText"));
        Assert.True(Lit("EnOnIcon"));
        Assert.False(Lit("CnOnIcon"));

        // The reverse case: with an English system, Chinese after the restart can only come from
        // the save.
        Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
        Do("click SettingButton", "click LanguagePanelBot", "click SetAllWordsToChinese");
        Restart();
        Assert.Equal("设置", Text("SettingText"));
    }

    [Theory]
    [InlineData("mac", true)]
    [InlineData("iphone", false)]
    public void DesktopPlayersShowTheEscHintAndPhonesTheTapHint(string device, bool escHint)
    {
        // The settings panel must be open for either hint to be shown. The two hints are
        // exclusive, so exactly one is expected.
        Start(device);
        Do("click SettingButton");
        Assert.Equal(escHint, Shown("WindowSwitchExplainationText"));
        Assert.Equal(!escHint, Shown("DialogueExplainationText"));
    }

    [Fact]
    public void SoundStartsMutedAndTheSpeakerChoiceIsKept()
    {
        Start();
        // A paused AudioListener is what muted means here, and the off icon is lit to match.
        Assert.True(AudioListener.pause);
        Assert.True(Lit("SoundOffIcon"));
        Assert.False(Lit("SoundOnIcon"));

        // After the restart the listener is still unpaused, so the speaker choice was read back
        // from the save.
        Do("click OnButtonPress");
        Assert.False(AudioListener.pause);
        Assert.True(Lit("SoundOnIcon"));

        Restart();
        Assert.False(AudioListener.pause);
        Assert.True(Lit("SoundOnIcon"));
    }

    [Fact]
    public void TheWindowTakesAThirdHalfOrAllOfTheDisplayAndKeepsIt()
    {
        Start();
        // Against a 1920x1080 display the three sizes are a third, a half and all of it: small
        // 640x360, medium 960x540, large 1920x1080. Medium is the first-run default.
        Assert.Equal((960, 540, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.True(Lit("MediumOnIcon"));

        Do("click SettingButton", "click DisplayPanelBot", "click SetLargeWindow");
        Assert.Equal((1920, 1080, FullScreenMode.FullScreenWindow), (Screen.width, Screen.height, Screen.fullScreenMode));

        Restart();
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.True(Lit("LargeOnIcon"));
        Do("click SettingButton", "click DisplayPanelBot", "click SetSmallWindow");
        Assert.Equal((640, 360), (Screen.width, Screen.height));
    }

    [Fact]
    public void EscGivesTheSmallWindowAndAnOutsideResizeIsFollowedOnlyToOneOfTheSizes()
    {
        Start();
        var window = Get<Manager_WindowSize>("Manager_WindowSize");
        // Esc drops to the small windowed size, whatever size was in use.
        Do("key esc");
        Assert.Equal((640, 360, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.True(Lit("SmallOnIcon"));

        // An outside resize to exactly 1920x1080 matches large. At 1000x600 no size matches, so
        // the flag stays on large while the screen keeps the 1000 width. At 960x540 the flag moves
        // to medium.
        Do("resize 1920 1080");
        Assert.True(window.isLargeWindow);
        Assert.True(Lit("LargeOnIcon"));
        Do("resize 1000 600");
        Assert.True(window.isLargeWindow);
        Assert.Equal(1000, Screen.width);
        Do("resize 960 540");
        Assert.True(window.isMediumWindow);
        Assert.False(Lit("LargeOnIcon"));
    }

    [Fact]
    public void TheGearOpensTheSettingsCloseClosesThemAndQuitSavesAndEnds()
    {
        Start();
        Do("click SettingButton");
        Assert.True(Shown("PauseMenuUIContent"));
        Assert.True(Shown("CloseButton"));
        Assert.False(Shown("SettingButton"));
        // The panel's animator is driven by the clicked bool, so opening sets it and closing
        // clears it.
        Assert.True(Get<Animator>("PauseMenuUI").GetBool("clicked"));

        Do("click CloseButton");
        // Give the closing a few frames before the panel content is expected to be gone.
        Run(0.1f);
        Assert.False(Shown("PauseMenuUIContent"));
        Assert.True(Shown("SettingButton"));
        Assert.False(Get<Animator>("PauseMenuUI").GetBool("clicked"));

        string clockSave = Path.Combine(Application.persistentDataPath, "clockManager.data");
        // No clock save exists before quitting, so the file found afterwards must have been
        // written by the quit button.
        Assert.False(File.Exists(clockSave));
        Do("click SettingButton", "click QuitApplicationButton");
        Assert.True(Host.HasQuit);
        Assert.True(File.Exists(clockSave));
    }

    [Fact]
    public void TheTipsShowOnTheFirstRunOnlyAndCloseWithOk()
    {
        Start();
        Assert.True(Shown("TipsMenuUIContent"));
        // On the first run the tips are shown with their animator off, and a restart before OK
        // shows them again.
        Assert.False(Get<Animator>("TipsMenuUI").enabled);
        Restart();
        Assert.True(Shown("TipsMenuUIContent"));

        Do("click OnCloseTipsButtonPress");
        Assert.False(Shown("TipsMenuUIContent"));
        Assert.True(Get<Animator>("TipsMenuUI").enabled);
        // OK turns the animator on. After about a second the whole tips menu is hidden, and after
        // the next restart it stays hidden.
        Run(1.04f);
        Assert.False(Shown("TipsMenuUI"));

        Restart();
        Assert.False(Shown("TipsMenuUI"));
    }

    [Fact]
    public void EachTabRaisesItselfAndShowsOnlyItsContent()
    {
        Start();
        Do("click SetFontStyleThree");
        // Buttons inside the closed settings panel cannot be clicked; the player prints a refusal
        // and nothing happens.
        Assert.Equal("SetFontStyleThree is not on screen", Output.ToString().Trim());

        Do("click SettingButton");
        // The clock tab is raised by default: its content shows, and its lower tab copy is hidden.
        Assert.True(Shown("ClockContent"));
        Assert.False(Shown("ClockPanelBot"));
        Assert.False(Shown("FishContent"));
        // Each tab exists as a raised Top copy and a lowered Bot copy. Clicking fish's Bot copy
        // swaps both pairs and the contents.
        Do("click FishPanelBot");
        Assert.True(Shown("FishContent"));
        Assert.True(Shown("FishPanelTop"));
        Assert.False(Shown("FishPanelBot"));
        Assert.False(Shown("ClockContent"));
        Assert.True(Shown("ClockPanelBot"));
        Assert.False(Shown("ClockPanelTop"));
    }
}
