/*
 * Serializable snapshot of the display manager's 24-hour, clock-visibility and Chinese-dialogue
 * flags, each copied from the manager when the constructor runs.
 */
using System;

[System.Serializable]
public class DisplayManagerData
{
    public bool isTime24;
    public bool isDisplayClock;
    public bool isChineseDialogue;

    public DisplayManagerData(Manager_Display displayManager)
    {
        isDisplayClock = displayManager.isDisplayClock;
        isTime24 = displayManager.isTime24;
        isChineseDialogue = displayManager.isChineseDialogue;
    }
}
