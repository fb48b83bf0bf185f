/*
 * Checks what the 24- and 12-hour clocks show against DateTime.Now, driving the scene through the
 * inherited helpers Start, Do and Restart. Each digit is found by an object path; the minute's
 * second digit, the seconds, the date and the AM/PM text all sit under the first minute digit. One
 * test calls the timers' digit handlers directly to check padding and the midnight rule. Another
 * checks that font and display settings survive Restart, and a theory checks the layout for each
 * device.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 3: the 24- and 12-hour clocks and their settings.</summary>
public class ClockTests : SceneTest
{
    private const string Seconds = "Time24/Minute/firstMinute/secondMinute/Second";

    /// <summary>
    /// Joins hour tens, hour units, minute tens and minute units in that order; the minute units
    /// object is a child of the minute tens object, so 09:05 reads 0905.
    /// </summary>
    private static string Digits(string clock) => Text(clock + "/Hour/firstHour") + Text(clock + "/Hour/secondHour") +
        Text(clock + "/Minute/firstMinute") + Text(clock + "/Minute/firstMinute/secondMinute");

    [Fact]
    public void The24HourClockShowsTheTimeSecondsAndDateAndGlowsAtNight()
    {
        Start();
        Do("click SettingButton", "click ShowSecond", "click ShowDate");

        Assert.True(Shown("Time24"));
        Assert.False(Shown("Time12"));
        AssertNow("HHmm", () => Digits("Time24"));
        AssertNow("ss", () => Text(Seconds));
        Assert.True(Shown("Time24/Minute/firstMinute/secondMinute/PadAndPcDate"));
        AssertNow("MM-dd", () => Text("Time24/Minute/firstMinute/secondMinute/PadAndPcDate/PadDate"));
        // DayOfWeek.ToString gives the English enum name whatever the culture, so Wednesday is
        // expected as WED.
        Assert.Equal(DateTime.Now.DayOfWeek.ToString().Substring(0, 3).ToUpperInvariant(),
            Text("Time24/Minute/firstMinute/secondMinute/PadAndPcDate/PadWeekday"));
        bool night = TimerHelper.IsNightTime(DateTime.Now.Hour);
        // The glow keyword on the hour digit's material must be on exactly when TimerHelper counts
        // the current hour as night.
        Assert.Equal(night, Get<TMP_Text>("Time24/Hour/firstHour").fontMaterial.IsKeywordEnabled("GLOW_ON"));
    }

    [Fact]
    public void The12HourClockShowsHoursFrom1To12WithAmOrPm()
    {
        Start();
        Do("click SettingButton", "click DisplayPanelBot", "click Set12HourMode");

        // Read as a .NET time format, hh counts 01 to 12, so at 00:05 the digits must read 1205.
        AssertNow("hhmm", () => Digits("Time12"));
        Assert.False(Shown("Time24"));
        Assert.Equal(DateTime.Now.Hour < 12 ? "AM" : "PM", Text("Time12/Minute/firstMinute/secondMinute/AMPMText"));
    }

    [Fact]
    public void HoursAndMinutesSplitIntoTwoDigitsAndMidnightReadsTwelve()
    {
        Start();
        var timer24 = Get<Timer24>("Time24");
        var timer12 = Get<Timer12>("Time12");

        // A one-digit hour or minute fills the tens digit with 0, so 9 becomes 09.
        Call(timer24, "HandleHour", 9, "9");
        Assert.Equal("09", Text("Time24/Hour/firstHour") + Text("Time24/Hour/secondHour"));
        Call(timer24, "HandleHour", 14, "14");
        Assert.Equal("14", Text("Time24/Hour/firstHour") + Text("Time24/Hour/secondHour"));
        Call(timer24, "HandleMinute", 5, "5");
        Assert.Equal("05", Text("Time24/Minute/firstMinute") + Text("Time24/Minute/firstMinute/secondMinute"));
        // The 12-hour timer shows both hour 0 and hour 12 as 12.
        Call(timer12, "HandleHour", 0, "0");
        Assert.Equal("12", Text("Time12/Hour/firstHour") + Text("Time12/Hour/secondHour"));
        Call(timer12, "HandleHour", 12, "12");
        Assert.Equal("12", Text("Time12/Hour/firstHour") + Text("Time12/Hour/secondHour"));
        Call(timer12, "HandleAmPm", false);
        Assert.Equal("PM", Text("Time12/Minute/firstMinute/secondMinute/AMPMText"));
    }

    [Fact]
    public void ClockSettingsSwitchMoveTheDigitsAndComeBackAfterARestart()
    {
        Start();
        Do("click SettingButton", "click SetFontStyleThree");
        // Compared after rounding to four decimals, so float error in the layout sums does not
        // fail the test.
        Assert.Equal(4.1f, Obj("Time24/Hour").transform.position.y, 4);

        Do("click ShowSecond", "click ShowDate", "click SetFontStyleFour");
        var digit = Get<TMP_Text>("Time24/Hour/firstHour");
        Assert.Equal("font4", digit.font.name);
        Assert.Equal(4f, digit.fontSize);
        Assert.Equal(4f, Obj("Time24/Hour").transform.position.y, 4);
        Assert.True(Lit("FontFourOnIcon"));
        Assert.False(Lit("FontThreeOnIcon"));

        // Restart must bring back every setting made before it, read from the new Manager_Clock
        // and from the icons.
        Restart();
        var clock = Get<Manager_Clock>("Manager_Clock");
        Assert.True(clock.isShowSecond);
        Assert.True(clock.isShowDate);
        Assert.Equal(4, clock.clocksStyle);
        Assert.True(Lit("FontFourOnIcon"));
        Assert.True(Lit("SecondOnIcon"));
        AssertNow("ss", () => Text(Seconds));
    }

    [Theory]
    [InlineData("pc", -2.5f, 4f, 6f, 13f)]
    [InlineData("ipad", -2.5f, 4.9f, 7f, 12f)]
    [InlineData("iphone", -6.5f, 3.5f, 7f, 15f)]
    public void EachDeviceHasItsClockAndQuoteLayout(string device, float hourX, float clockY, float quoteSize, float boxWidth)
    {
        Start(device);
        Do("click SettingButton", "click ShowDate");

        // Uses the tolerant == operator of Vector3, because Assert.Equal would call Equals, which
        // compares the floats exactly.
        Assert.True(Obj("Time24/Hour").transform.position == new Vector3(hourX, clockY, 0f));
        Assert.Equal(quoteSize, Get<TMP_Text>("DialogueTextBox").fontSize);
        Assert.Equal(boxWidth, ((RectTransform)Obj("DialogueTextBox").transform).sizeDelta.x);
        // A phone shows the date beside its seconds; the others show it below the clock.
        Assert.Equal(device == "iphone", Shown("Time24/Minute/firstMinute/secondMinute/SecondWithDate"));
        Assert.Equal(device != "iphone", Shown("Time24/Minute/firstMinute/secondMinute/PadAndPcDate"));
    }
}
