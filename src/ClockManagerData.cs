/// <summary>
/// Serializable snapshot of the clock manager's date, seconds and style settings, copied field by
/// field when constructed.
/// </summary>
[System.Serializable]
public class ClockManagerData
{
    public bool isShowDate;
    public bool isShowSecond;
    public int clocksStyle;

    public ClockManagerData(Manager_Clock clockManager)
    {
        isShowDate = clockManager.isShowDate;
        isShowSecond = clockManager.isShowSecond;
        clocksStyle = clockManager.clocksStyle;
    }
}
