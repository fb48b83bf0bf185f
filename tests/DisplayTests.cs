/*
 * Checks the display settings and the quote that takes the clock's place, plus the static helpers
 * of DialoguesOnly and TimerHelper. The quote tests steer timing through Manager_Display's private
 * frozenPoint minute: set to the current minute, it brings up a quote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Jobs 4 and 5: the display settings and the quotes that now and then replace the clock.</summary>
public class DisplayTests : SceneTest
{
    /// <summary>
    /// Reads the private static pool and passes each raw line through constructLine, giving the
    /// text as the box shows it.
    /// </summary>
    private static List<string> EnglishQuotes() =>
        Field<List<string>>(typeof(DialoguesOnly), "en_memes").Select(DialoguesOnly.constructLine).ToList();

    [Fact]
    public void DisplaySettingsHideTheClockSwitchTo12HoursAndChooseTheQuoteLanguage()
    {
        Start();
        Do("click SettingButton", "click DisplayPanelBot", "click SetHideMode");
        Assert.False(Shown("Time24"));
        Assert.False(Shown("Time12"));
        Assert.True(Lit("ClockCloseOnIcon"));

        Do("click SetDisplayMode", "click Set12HourMode", "click LanguagePanelBot", "click SetChineseDialogue");
        Assert.True(Shown("Time12"));
        Assert.False(Shown("Time24"));

        Restart();
        var display = Get<Manager_Display>("Manager_Display");
        Assert.True(display.isDisplayClock);
        Assert.False(display.isTime24);
        Assert.True(display.isChineseDialogue);
        Assert.True(Lit("TwelveHourOnIcon"));
        Assert.True(Lit("CnDialogueOnIcon"));
        Assert.False(Lit("EnDialogueOnIcon"));
    }

    [Fact]
    public void AQuoteReplacesTheClockUntilATapOnTheUpperScreen()
    {
        int minute = DateTime.Now.Minute;
        Start();
        var display = Get<Manager_Display>("Manager_Display");
        int later = DateTime.Now.Minute;
        // The minute is read before and after Start, so a minute turning over during Start still
        // passes; the first quote is due 4 or 5 minutes on, wrapped by % 60, so minute 57 allows 1
        // or 2.
        Assert.Contains(Field<int>(display, "frozenPoint"), new[] { (minute + 4) % 60, (minute + 5) % 60, (later + 4) % 60, (later + 5) % 60 });

        minute = DateTime.Now.Minute;
        SetField(display, "frozenPoint", minute);
        Run(0.04f);
        string quote = Text("DialogueTextBox");
        Assert.Contains(quote, EnglishQuotes());
        Assert.False(Shown("Time24"));
        // After a quote, the next one is 30 to 44 minutes ahead; adding 60 before % 60 handles the
        // wrap, as minute 50 and frozenPoint 25 give 35.
        Assert.InRange((Field<int>(display, "frozenPoint") - minute + 60) % 60, 30, 44);

        Do("tap 480 100");
        Run(0.02f);
        Assert.Equal(quote, Text("DialogueTextBox"));
        Assert.False(Shown("Time24"));
        Do("tap 480 400");
        Run(0.02f);
        Assert.True(Shown("Time24"));
        Assert.Equal("", Text("DialogueTextBox"));
    }

    [Fact]
    public void AQuoteGivesWayToTheClockAfter30Seconds()
    {
        Start();
        SetField(Get<Manager_Display>("Manager_Display"), "frozenPoint", DateTime.Now.Minute);
        // 29.9 seconds keeps the quote and 0.3 more, 30.2 in all, ends it, which pins the limit at
        // 30 seconds.
        Run(29.9f);
        Assert.NotEqual("", Text("DialogueTextBox"));
        Run(0.3f);
        Assert.True(Shown("Time24"));
        Assert.Equal("", Text("DialogueTextBox"));
    }

    [Fact]
    public void QuoteLinesJoinQuoteAndAuthorOrReportABadLine()
    {
        // The dash splits quote from author, which rejoin with " - "; an empty author leaves the
        // quote alone; no dash, or more than one, gives the error text with the first part.
        Assert.Equal("Stay Hungry. - Steve Jobs", DialoguesOnly.constructLine("Stay Hungry.-Steve Jobs"));
        Assert.Equal("Live in the moment", DialoguesOnly.constructLine("Live in the moment-"));
        Assert.Equal("PickEnglishWord ERROR - 106: no dash", DialoguesOnly.constructLine("no dash"));
        Assert.Equal("PickEnglishWord ERROR - 106: one", DialoguesOnly.constructLine("one-two-three"));
    }

    [Fact]
    public void ThePoolIsShuffledAndTheCursorWrapsAroundIt()
    {
        List<string> pool = EnglishQuotes();
        DialoguesOnly.Shuffle();
        // One pick more than the pool: the first Count picks, sorted, must equal the sorted pool,
        // so each quote comes once, and the extra pick must repeat the first, so the cursor wraps.
        List<string> picks = Enumerable.Range(0, pool.Count + 1).Select(_ => DialoguesOnly.PickEnglishWord()).ToList();
        Assert.Equal(pool.OrderBy(q => q), picks.Take(pool.Count).OrderBy(q => q));
        Assert.Equal(picks[0], picks[pool.Count]);
    }

    [Fact]
    public void DayRunsFrom6To17AndNightFrom18To5()
    {
        // Each pair checks a boundary hour from both sides: 5 and 18 are night, 6 and 17 are day.
        Assert.True(TimerHelper.IsNightTime(5) && !TimerHelper.IsDayTime(5));
        Assert.True(TimerHelper.IsDayTime(6) && !TimerHelper.IsNightTime(6));
        Assert.True(TimerHelper.IsDayTime(17) && !TimerHelper.IsNightTime(17));
        Assert.True(TimerHelper.IsNightTime(18) && !TimerHelper.IsDayTime(18));
    }
}
