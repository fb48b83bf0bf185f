/*
 * Builds the whole scene in code for one device. Build resets Host, creates each object through
 * Make with a name, parent, local position and components, then wires objects into the scripts'
 * fields through Set, which uses reflection and throws MissingFieldException when no field has
 * that name. The helpers Clock, Digit, Label, Icons and LabelledIcons name each object after the
 * field it fills, so object names and field names must match exactly. ButtonFor attaches click
 * handlers. Nothing runs during Build; Host starts the scripts on the next frame.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that Unity would load: every object that a script finds by name or
/// holds in a field, with the components it gets from it, then fills the private serialized fields
/// as the engine's loader does. The interface sits under "Canvas"; the rest is the tank's world.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Each entry holds the name matched against --device, the platform, and the model string
    /// handed to Host.SetDevice. Both "pc" and "windows" give the model "PC" and differ only in
    /// platform.
    /// </summary>
    private static readonly (string Name, RuntimePlatform Platform, string Model)[] Devices =
    {
        ("pc", RuntimePlatform.LinuxPlayer, "PC"),
        ("windows", RuntimePlatform.WindowsPlayer, "PC"),
        ("mac", RuntimePlatform.OSXPlayer, "MacBookPro18,1"),
        ("iphone", RuntimePlatform.IPhonePlayer, "iPhone"),
        ("ipad", RuntimePlatform.IPhonePlayer, "iPad; CPU OS 13_2_3 like Mac OS X"),
        ("android", RuntimePlatform.Android, "Android"),
    };

    /// <summary>Clears the engine and builds the scene for a device; the next frame starts it.</summary>
    public static void Build(string device = "pc", bool screenSaver = false, bool oldCrab = false)
    {
        // For an unknown name, Array.Find returns the default tuple, whose Model is null; that is
        // what the next check catches.
        var (_, platform, model) = Array.Find(Devices, d => d.Name == device);
        if (model == null)
        {
            throw new ArgumentException("unknown device: " + device);
        }
        // Reset must come first because it sets the device back to LinuxPlayer/"PC".
        Host.Reset();
        Host.SetDevice(platform, model);

        // The tag set next is the one Unity's Camera.main looks for.
        GameObject camera = Make("Main Camera", null, 0f, 0f, -10f, typeof(Camera));
        camera.tag = "MainCamera";

        Make("Manager_Deployment", null, 0f, 0f, 0f, typeof(Manager_Deployment));
        var clock = Make("Manager_Clock", null, 0f, 0f, 0f, typeof(Manager_Clock)).GetComponent<Manager_Clock>();
        var language = Make("Manager_Language", null, 0f, 0f, 0f, typeof(Manager_Language)).GetComponent<Manager_Language>();
        var display = Make("Manager_Display", null, 0f, 0f, 0f, typeof(Manager_Display)).GetComponent<Manager_Display>();
        var fish = Make("Manager_Fish", null, 0f, 0f, 0f, typeof(Manager_Fish)).GetComponent<Manager_Fish>();
        var sound = Make("Manager_Sound", null, 0f, 0f, 0f, typeof(Manager_Sound)).GetComponent<Manager_Sound>();
        var window = Make("Manager_WindowSize", null, 0f, 0f, 0f, typeof(Manager_WindowSize)).GetComponent<Manager_WindowSize>();
        var setting = Make("Manager_Setting", null, 0f, 0f, 0f, typeof(Manager_Setting)).GetComponent<Manager_Setting>();
        var menu = Make("Mananager_Menu", null, 0f, 0f, 0f, typeof(Mananager_Menu)).GetComponent<Mananager_Menu>();
        var light = Make("Manager_Light", null, 0f, 0f, 0f, typeof(Manager_Light)).GetComponent<Manager_Light>();
        var crabs = Make("Manager_Crab", null, 0f, 0f, 0f, typeof(Manager_Crab)).GetComponent<Manager_Crab>();
        // Exists only for the "mac" device; elsewhere mac stays null and the window buttons get no
        // title-bar handler.
        var mac = device == "mac" ? Make("Mac_HideMenuBar", null, 0f, 0f, 0f, typeof(Mac_HideMenuBar)).GetComponent<Mac_HideMenuBar>() : null;

        // The tank: backgrounds, lights, bubbles, fish and crabs.
        Set(light, "dayBackground", Make("DayBackground", null, 0f, 0f, 1f, typeof(SpriteRenderer)));
        // The backgrounds sit at z 1 and the grass at z 0.5, so both lie behind the z-0 fish and
        // crabs.
        Set(light, "nightBackground", Make("NightBackground", null, 0f, 0f, 1f, typeof(SpriteRenderer)));
        Set(light, "grassBackground", Make("Grass", null, 0f, -3.5f, 0.5f, typeof(SpriteRenderer)));
        // These object names double as the Manager_Light field names.
        foreach (string name in new[] { "lightGlobal", "StoneLayerLight", "FishLayerLight" })
        {
            Set(light, name, Make(name, null, 0f, 0f, 0f, typeof(Light2D)).GetComponent<Light2D>());
        }
        GameObject bubbles = Make("Bubbles", null, 6f, -4f, 0f, typeof(ParticleSystem), typeof(ParticleControl));
        // Points ParticleControl at the ParticleSystem on its own object.
        Set(bubbles.GetComponent<ParticleControl>(), "particleSystem", bubbles.GetComponent<ParticleSystem>());

        string[] fishNames = { "GreyFish", "CranberryFish", "GoldFish", "WhiteFish", "PurpleFish", "OrangeFish" };
        for (int i = 0; i < fishNames.Length; i++)
        {
            // x steps by 2.4 and y cycles through three rows: i=0 gives (-6, 1.5), i=1 gives
            // (-3.6, 0.5), i=2 gives (-1.2, -0.5), and i=3 gives (1.2, 1.5).
            Set(fish, fishNames[i], Make(fishNames[i], null, -6f + 2.4f * i, 1.5f - (i % 3), 0f, typeof(SpriteRenderer), typeof(ObjectScaling)));
        }

        // Indexed by i % 3, so Crab1 uses -3.13, Crab3 uses -4.26 and Crab6 uses -4.26 again. x
        // runs from -4.3 for Crab1 to 6.7 for Crab6.
        float[] rows = { -4.26f, -3.13f, -2.08f };
        // One curve object is shared by every crab.
        var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        for (int i = 1; i <= 6; i++)
        {
            Type control = oldCrab ? typeof(CrabControl_old) : typeof(CrabControl);
            GameObject crab = Make("Crab" + i, null, -6.5f + 2.2f * i, rows[i % 3], 0f, typeof(Animator), typeof(SpriteRenderer), control);
            Set(crab.GetComponent(control), "curve", curve);
            if (!oldCrab)
            {
                // Crabs 4 to 6 start going left. CrabControl_old is skipped because Set would
                // throw on a type without a goLeft field.
                Set(crab.GetComponent<CrabControl>(), "goLeft", i > 3);
            }
            // Fills Manager_Crab's fields crab1 to crab6.
            Set(crabs, "crab" + i, crab);
        }

        // The clocks and the quote box.
        var fonts = new TMP_FontAsset[4];
        // Four font assets named font1 to font4. Both clocks share them as clockStyle1 to
        // clockStyle4.
        for (int i = 0; i < 4; i++)
        {
            fonts[i] = new TMP_FontAsset { name = "font" + (i + 1) };
        }
        // The second-text object names differ: the 24-hour clock uses Second/SecondWithDate, the
        // 12-hour clock AMPMText/AMPMTextWithDate.
        Timer24 timer24 = Clock("Time24", typeof(Timer24), "Second", "SecondWithDate", fonts).GetComponent<Timer24>();
        Timer12 timer12 = Clock("Time12", typeof(Timer12), "AMPMText", "AMPMTextWithDate", fonts).GetComponent<Timer12>();
        Set(display, "Time24", timer24.gameObject);
        Set(display, "Time12", timer12.gameObject);
        GameObject dialogue = Make("Dialogue", null, 0f, 2f, 0f);
        Set(display, "dialogue", dialogue);
        Set(display, "dialogueTextBox", Make("DialogueTextBox", dialogue.transform, 0f, 0f, 0f, typeof(RectTransform), typeof(TextMeshPro)));

        // The interface: speaker, gear, settings panel with four tabs, tips.
        Transform canvas = Make("Canvas", null, 0f, 0f, 0f).transform;
        // The speaker button calls Manager_Sound.OnButtonPress; its SoundOnIcon and SoundOffIcon
        // go to the same manager.
        Transform speaker = ButtonFor("OnButtonPress", canvas, sound.OnButtonPress);
        Icons(speaker, "Sound", sound);
        // No listener is added here; the Button is only handed to Manager_Setting.
        Set(setting, "SettingButton", ButtonFor("SettingButton", canvas).GetComponent<Button>());
        Transform close = ButtonFor("CloseButton", canvas);
        Set(setting, "CloseButton", close.GetComponent<Button>());
        // Each Label name must be a field on its owner, here Manager_Language.
        Label("ReturnText", close, language);

        GameObject pauseMenu = Make("PauseMenuUI", canvas, 0f, 0f, 0f, typeof(Animator));
        Transform content = Make("PauseMenuUIContent", pauseMenu.transform, 0f, 0f, 0f).transform;
        Set(setting, "PauseMenuUI", pauseMenu);
        Set(setting, "PauseMenuUIContent", content.gameObject);
        Label("SettingText", content, language);
        Transform quit = ButtonFor("QuitApplicationButton", content);
        Set(setting, "QuitApplicationButton", quit.GetComponent<Button>());
        Label("QuitText", quit, language);
        Label("DialogueExplainationText", content, language);
        Label("WindowSwitchExplainationText", content, language);

        string[] tabs = { "Clock", "Language", "Display", "Fish" };
        // Matched to tabs by index: Clock opens with OpenClockMenu, and so on.
        UnityAction[] opens = { menu.OpenClockMenu, menu.OpenLanguageMenu, menu.OpenDisplayMenu, menu.OpenFishMenu };
        var tabContent = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Each tab gets a plain top object, a bottom button that opens the tab, and a content
            // object, named for example ClockPanelTop, ClockPanelBot and ClockContent, with labels
            // ClockMenuTopText and ClockMenuBotText.
            GameObject top = Make(tabs[i] + "PanelTop", content, 0f, 0f, 0f);
            Label(tabs[i] + "MenuTopText", top.transform, language);
            Transform bottom = ButtonFor(tabs[i] + "PanelBot", content, opens[i]);
            Label(tabs[i] + "MenuBotText", bottom, language);
            tabContent[i] = Make(tabs[i] + "Content", content, 0f, 0f, 0f).transform;
            Set(menu, tabs[i] + "PanelTop", top);
            Set(menu, tabs[i] + "PanelBot", bottom.gameObject);
            Set(menu, tabs[i] + "Content", tabContent[i].gameObject);
        }

        Transform clockTab = tabContent[0];
        Label("FontText", clockTab, language);
        // Each font button gets icons FontOneOnIcon/FontOneOffIcon and so on, handed to
        // Manager_Clock.
        Icons(ButtonFor("SetFontStyleOne", clockTab, clock.SetFontStyleOne), "FontOne", clock);
        Icons(ButtonFor("SetFontStyleTwo", clockTab, clock.SetFontStyleTwo), "FontTwo", clock);
        Icons(ButtonFor("SetFontStyleThree", clockTab, clock.SetFontStyleThree), "FontThree", clock);
        Icons(ButtonFor("SetFontStyleFour", clockTab, clock.SetFontStyleFour), "FontFour", clock);
        Label("MoreText", clockTab, language);
        Transform showDate = ButtonFor("ShowDate", clockTab, clock.ShowDate);
        Label("DateText", showDate, language);
        // The same two Image objects go into both Timer24 and Timer12, so the two clocks share
        // these icons.
        Icons(showDate, "Date", timer24, timer12);
        Transform showSecond = ButtonFor("ShowSecond", clockTab, clock.ShowSecond);
        Label("SecondText", showSecond, language);
        Icons(showSecond, "Second", timer24, timer12);

        Transform languageTab = tabContent[1];
        Label("SystemLangText", languageTab, language);
        Icons(ButtonFor("SetAllWordsToChinese", languageTab, language.SetAllWordsToChinese), "Cn", language);
        Icons(ButtonFor("SetAllWordsToEnglish", languageTab, language.SetAllWordsToEnglish), "En", language);
        Label("MemeLangText", languageTab, language);
        Icons(ButtonFor("SetChineseDialogue", languageTab, display.SetChineseDialogue), "CnDialogue", display);
        Icons(ButtonFor("SetEnglishDialogue", languageTab, display.SetEnglishDialogue), "EnDialogue", display);

        Transform displayTab = tabContent[2];
        Label("clockText", displayTab, language);
        // The label goes to Manager_Language and the icons to Manager_Display.
        LabelledIcons(ButtonFor("SetDisplayMode", displayTab, display.SetDisplayMode), "OpenText", "ClockOpen", language, display);
        LabelledIcons(ButtonFor("SetHideMode", displayTab, display.SetHideMode), "HideText", "ClockClose", language, display);
        Label("TimeModeText", displayTab, language);
        LabelledIcons(ButtonFor("Set12HourMode", displayTab, display.Set12HourMode), "Hour12Text", "TwelveHour", language, display);
        LabelledIcons(ButtonFor("Set24HourMode", displayTab, display.Set24HourMode), "Hour24Text", "TwoFourHour", language, display);
        Label("WindowText", displayTab, language);
        // On macOS the large window hides the title bar and the other two show it again.
        UnityAction hide = mac != null ? mac.OnHideTitleBar : null;
        UnityAction show = mac != null ? mac.OnShowTitleBar : null;
        // Listeners run in the order they were added, so SetSmallWindow runs before the title bar
        // is shown again.
        LabelledIcons(ButtonFor("SetSmallWindow", displayTab, window.SetSmallWindow, show), "SmallText", "Small", language, window);
        LabelledIcons(ButtonFor("SetMediumWindow", displayTab, window.SetMediumWindow, show), "MediumText", "Medium", language, window);
        LabelledIcons(ButtonFor("SetLargeWindow", displayTab, window.SetLargeWindow, hide), "LargeText", "Large", language, window);

        for (int i = 0; i < fishNames.Length; i++)
        {
            var toggle = Make(fishNames[i] + "Toggle", tabContent[3], 0f, 0f, 0f, typeof(Toggle)).GetComponent<Toggle>();
            // Set before the listener is added, so building the toggle triggers no fish handler.
            toggle.isOn = true;
            // Looks up a public method such as setGreyFish by name. The lookup is not checked
            // here; a missing method shows up only when the toggle changes.
            MethodInfo handler = typeof(Manager_Fish).GetMethod("set" + fishNames[i]);
            // The new value is discarded and the method is called with no arguments.
            toggle.onValueChanged.AddListener(_ => handler.Invoke(fish, null));
            Set(fish, fishNames[i] + "Toggle", toggle);
        }

        GameObject tips = Make("TipsMenuUI", canvas, 0f, 0f, 0f, typeof(Animator));
        Transform tipsContent = Make("TipsMenuUIContent", tips.transform, 0f, 0f, 0f).transform;
        Set(setting, "TipsMenuUI", tips);
        Set(setting, "TipsMenuUIContent", tipsContent.gameObject);
        Set(setting, "PrivacyPolicyMenuUI", Make("PrivacyPolicyMenuUI", canvas, 0f, 0f, 0f));
        foreach (string name in new[] { "TipsText", "TipsSettingText", "TipsSoundText", "TipsDialogueText" })
        {
            // The tips labels belong to Manager_Setting, not to Manager_Language.
            Label(name, tipsContent, setting);
        }
        Label("TipsKnownText", ButtonFor("OnCloseTipsButtonPress", tipsContent, setting.OnCloseTipsButtonPress), setting);

        if (screenSaver)
        {
            // Exists only with --screensaver.
            GameObject saver = Make("ScreenSaverQuit", canvas, 0f, 0f, 0f, typeof(ScreenSaverQuit));
            GameObject tipbox = Make("Tipbox", saver.transform, 0f, 0f, 0f, typeof(TextMeshPro));
            tipbox.GetComponent<TMP_Text>().text = "PRESS SPACE TO QUIT";
            Set(saver.GetComponent<ScreenSaverQuit>(), "Tipbox", tipbox);
        }
    }

    /// <summary>A clock: Hour, Separator and Minute/firstMinute/secondMinute with the seconds (or
    /// AM/PM) object, its with-date twin and the tablet and desktop date below it.</summary>
    private static GameObject Clock(string name, Type timerType, string plain, string withDate, TMP_FontAsset[] fonts)
    {
        // The root is named Time24 or Time12 and carries TimerObjectScaling plus the timer script.
        GameObject clock = Make(name, null, 0f, 0f, 0f, typeof(TimerObjectScaling), timerType);
        Component timer = clock.GetComponent(timerType);
        // Hour sits at (-2.5, 4) and its two digits at local x -0.7 and 0.7.
        Transform hour = Make("Hour", clock.transform, -2.5f, 4f, 0f).transform;
        Digit(timer, "firstHour", hour, -0.7f);
        Digit(timer, "secondHour", hour, 0.7f);
        // The field is filled under the name "separator" before the object is renamed, so only the
        // displayed name changes.
        Transform separator = Digit(timer, "separator", clock.transform, 0f);
        separator.name = "Separator";
        separator.GetComponent<TMP_Text>().text = ":";
        Transform minute = Make("Minute", clock.transform, 2.5f, 4f, 0f).transform;
        // firstMinute sits under Minute at -0.7, and secondMinute is its child at local 1.4, so it
        // lands at +0.7 relative to Minute.
        Transform secondMinute = Digit(timer, "secondMinute", Digit(timer, "firstMinute", minute, -0.7f), 1.4f);
        // This picks between the two timers' field names for the same objects.
        bool is24 = timerType == typeof(Timer24);
        // The plain and with-date objects are siblings under secondMinute at the same offset (1.2,
        // -0.3).
        Transform plainObject = Make(plain, secondMinute, 1.2f, -0.3f, 0f, typeof(TextMeshPro)).transform;
        Transform withDateObject = Make(withDate, secondMinute, 1.2f, -0.3f, 0f, typeof(TextMeshPro)).transform;
        Transform date = Make("PadAndPcDate", secondMinute, -2.8f, -1.5f, 0f).transform;
        Set(timer, is24 ? "secondText" : "ampmText", plainObject.GetComponent<TextMeshPro>());
        Set(timer, is24 ? "secondTextWithDate" : "ampmTextWithDate", withDateObject.GetComponent<TextMeshPro>());
        if (!is24)
        {
            // On the 12-hour clock the seconds text hangs 0.6 below the AM/PM object.
            Set(timer, "secondText", Make("Second", plainObject, 0f, -0.6f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
            Set(timer, "secondTextWithDate", Make("SecondWithDate", withDateObject, 0f, -0.6f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        }
        // Date and weekday hang under the with-date object at -1.2 and -1.8.
        Set(timer, "dateText", Make("Date", withDateObject, 0f, -1.2f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        Set(timer, "weekdayText", Make("Weekday", withDateObject, 0f, -1.8f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        Set(timer, "padDateText", Make("PadDate", date, -0.8f, 0f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        Set(timer, "padWeekdayText", Make("PadWeekday", date, 0.8f, 0f, 0f, typeof(TextMeshPro)).GetComponent<TextMeshPro>());
        Set(timer, is24 ? "Second_Object" : "AMPMText", plainObject.gameObject);
        Set(timer, is24 ? "SecondWithDate_Object" : "AMPMTextWithDate", withDateObject.gameObject);
        Set(timer, is24 ? "padAndPcDate_Object" : "PadAndPcDate", date.gameObject);
        for (int i = 0; i < fonts.Length; i++)
        {
            Set(timer, "clockStyle" + (i + 1), fonts[i]);
        }
        return clock;
    }

    /// <summary>
    /// Makes a text object named after the timer field and fills that field with its TextMeshPro.
    /// The transform is returned so it can parent further digits.
    /// </summary>
    private static Transform Digit(Component timer, string field, Transform parent, float x)
    {
        GameObject digit = Make(field, parent, x, 0f, 0f, typeof(TextMeshPro));
        Set(timer, field, digit.GetComponent<TextMeshPro>());
        return digit.transform;
    }

    /// <summary>
    /// Components are added through the GameObject constructor. SetParent with false keeps local
    /// values, and localPosition is set after parenting, so x, y and z are relative to the parent;
    /// a null parent makes a root.
    /// </summary>
    private static GameObject Make(string name, Transform parent, float x, float y, float z, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>A button named after the handlers it calls.</summary>
    private static Transform ButtonFor(string name, Transform parent, params UnityAction[] handlers)
    {
        // The button's name is the one the player's "click" command matches.
        var button = Make(name, parent, 0f, 0f, 0f, typeof(Button)).GetComponent<Button>();
        foreach (UnityAction handler in handlers)
        {
            // Skipping nulls lets callers pass optional handlers, such as the mac title-bar
            // actions.
            if (handler != null)
            {
                button.onClick.AddListener(handler);
            }
        }
        return button.transform;
    }

    /// <summary>A text object, handed to its owner's field of the same name.</summary>
    private static void Label(string name, Transform parent, Component owner) =>
        Set(owner, name, Make(name, parent, 0f, 0f, 0f, typeof(TextMeshPro)));

    /// <summary>The On and Off icons sitting on a button, handed to each owner's fields.</summary>
    private static void Icons(Transform button, string prefix, params Component[] owners)
    {
        // Makes two Images named prefix + "OnIcon" and prefix + "OffIcon", for example
        // SoundOnIcon.
        foreach (string state in new[] { "OnIcon", "OffIcon" })
        {
            var icon = Make(prefix + state, button, 0f, 0f, 0f, typeof(Image)).GetComponent<Image>();
            foreach (Component owner in owners)
            {
                // Every owner receives the same Image instance.
                Set(owner, prefix + state, icon);
            }
        }
    }

    private static void LabelledIcons(Transform button, string label, string prefix, Component labelOwner, Component iconOwner)
    {
        Label(label, button, labelOwner);
        Icons(button, prefix, iconOwner);
    }

    /// <summary>Fills a field, private or not, as the engine's loader does.</summary>
    private static void Set(object target, string field, object value)
    {
        // Public and private instance fields of the target's own type are found, but private
        // fields declared in a base class are not, since reflection does not return those; such a
        // name throws MissingFieldException.
        FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new MissingFieldException(target.GetType().Name, field);
        // The value must suit the field's type or SetValue throws. Label passes the GameObject,
        // not its TextMeshPro, so label fields must be GameObject-typed, while Digit passes the
        // TextMeshPro itself.
        info.SetValue(target, value);
    }
}
