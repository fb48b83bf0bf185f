using UnityEngine;

public static class TimerHelper
{
    /// <summary>
    /// For hours 0–23, exactly one of IsDayTime and IsNightTime is true at these two boundaries.
    /// </summary>
    public static int DAY_HOUR = 6;
    public static int NIGHT_HOUR = 18;

    // check to see if input hour is daytime(6am to 6pm)
    public static bool IsDayTime(int hour)
    {
        return (hour >= TimerHelper.DAY_HOUR && hour < TimerHelper.NIGHT_HOUR);
    }

    // check to see if input hour is nighttime(6pm to 6am)
    public static bool IsNightTime(int hour)
    {
        return (hour >= TimerHelper.NIGHT_HOUR && hour < 24) || (hour >= 0 && hour < TimerHelper.DAY_HOUR);
    }
    // check to see if input hour is lunchtime(11am ~ 1pm)
    public static bool IsLunchTime(int hour)
    {
        int lunchTimeBegin = 11;
        int lunchTimeEnd = 13;
        // Both ends are inclusive and minutes are ignored, so all of hour 13 counts as lunch.
        return hour >= lunchTimeBegin && hour <= lunchTimeEnd;
    }
    // check to see if input hour is dinnertime(5pm ~ 7pm)
    public static bool IsDinnerTime(int hour)
    {
        int dinnerTimeBegin = 17;
        int dinnerTimeEnd = 19;
        return hour >= dinnerTimeBegin && hour <= dinnerTimeEnd;
    }
    // check to see if input hour is morning(6am ~ noon)
    public static bool IsMorningTime(int hour)
    {
        int morningTimeBegin = 6;
        int morningTimeEnd = 12;
        // Inclusive ends make ranges overlap: hour 12 is morning and lunch, and hour 18 is
        // afternoon, dinner and night.
        return hour >= morningTimeBegin && hour <= morningTimeEnd;
    }
    // check to see if input hour is afternoon(1pm ~ 6pm)
    public static bool IsAfternoonTime(int hour)
    {
        int afternoonTimeBegin = 13;
        int afternoonTimeEnd = 18;
        return hour >= afternoonTimeBegin && hour <= afternoonTimeEnd;
    }
    // check to see if input hour is evening(7pm ~ 12am)
    public static bool IsEveningTime(int hour)
    {
        int eveningTimeBegin = 19;
        int eveningTimeEnd = 24;
        // DateTime.Hour never returns 24, so in practice this matches hours 19–23.
        return hour >= eveningTimeBegin && hour <= eveningTimeEnd;
    }
    // check to see if input hour is good night time(12am ~ 5am)
    public static bool IsGoodNightTime(int hour)
    {
        int goodNightTimeBegin = 0;
        int goodNightTimeEnd = 5;
        return hour >= goodNightTimeBegin && hour <= goodNightTimeEnd;
    }

}
