/*
 * Keeps the clock's display options: whether seconds and the date are shown, and which of four
 * font styles is chosen. Start loads a saved snapshot through SaveSystem, or uses defaults when
 * none is returned, then syncs the four pairs of style button icons. The two toggles save at once.
 * The style setters only raise clockStyleChange and refresh the icons, so a new style is written
 * when a toggle saves or when the application quits. Timer12 reads these public fields every frame
 * to draw the clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Clock : MonoBehaviour
{
    public bool isShowSecond;
    public bool isShowDate;
    [SerializeField] private Image FontOneOnIcon;
    [SerializeField] private Image FontOneOffIcon;
    [SerializeField] private Image FontTwoOnIcon;
    [SerializeField] private Image FontTwoOffIcon;
    [SerializeField] private Image FontThreeOnIcon;
    [SerializeField] private Image FontThreeOffIcon;
    [SerializeField] private Image FontFourOnIcon;
    [SerializeField] private Image FontFourOffIcon;
    /// <summary>
    /// Expected to be 1 to 4, matching the four style setters and the four icon pairs.
    /// </summary>
    public int clocksStyle = 1;
    /// <summary>
    /// The last style seen, used to tell a real change from a repeated click on the same style.
    /// </summary>
    private int preClockStyle;
    /// <summary>
    /// This class only ever sets this to true, and Timer12 uses it to decide whether to reset and
    /// re-offset the digit positions.
    /// </summary>
    public bool clockStyleChange;

    void Start()
    {
        ClockManagerData data = SaveSystem.LoadClockManager();

        if (data != null)
        {
            isShowDate = data.isShowDate;
            isShowSecond = data.isShowSecond;
            clocksStyle = data.clocksStyle;
        }
        else
        {
            isShowDate = false;
            isShowSecond = false;
            clocksStyle = 1;
        }

        // Aligning the previous style with the loaded one means clicking the style already in use
        // does not raise the change flag.
        preClockStyle = clocksStyle;

        UpdateFontButtonIcon();
    }

    public void ShowSecond()
    {
        isShowSecond = !isShowSecond;
        // Each toggle writes the whole snapshot, including the current style.
        Save();
    }

    public void ShowDate()
    {
        isShowDate = !isShowDate;
        Save();
    }

    public void SetFontStyleOne()
    {
        clocksStyle = 1;

        // The flag is raised only when the style really differs. For example, going from 1 to 1
        // leaves it untouched, while going from 1 to 2 sets it and records 2.
        if (preClockStyle != clocksStyle)
        {
            clockStyleChange = true;
            preClockStyle = clocksStyle;
        }
        
        UpdateFontButtonIcon();
    }

    public void SetFontStyleTwo()
    {
        clocksStyle = 2;

        if (preClockStyle != clocksStyle)
        {
            clockStyleChange = true;
            preClockStyle = clocksStyle;
        }

        UpdateFontButtonIcon();
    }

    public void SetFontStyleThree()
    {
        clocksStyle = 3;
        if (preClockStyle != clocksStyle)
        {
            clockStyleChange = true;
            preClockStyle = clocksStyle;
        }

        UpdateFontButtonIcon();
    }
    
    public void SetFontStyleFour()
    {
        clocksStyle = 4;

        if (preClockStyle != clocksStyle)
        {
            clockStyleChange = true;
            preClockStyle = clocksStyle;
        }

        UpdateFontButtonIcon();
    }
    
    /// <summary>
    /// Exactly one On icon is lit for a style from 1 to 4, and the other three show their Off icon.
    /// For example, style 3 enables FontThreeOnIcon and the Off icons for one, two and four. Any
    /// other value shows all four Off icons.
    /// </summary>
    private void UpdateFontButtonIcon()
    {
        FontOneOnIcon.enabled = clocksStyle == 1;
        FontTwoOnIcon.enabled = clocksStyle == 2;
        FontThreeOnIcon.enabled = clocksStyle == 3;
        FontFourOnIcon.enabled = clocksStyle == 4;

        FontOneOffIcon.enabled = !(clocksStyle == 1);
        FontTwoOffIcon.enabled = !(clocksStyle == 2);
        FontThreeOffIcon.enabled = !(clocksStyle == 3);
        FontFourOffIcon.enabled = !(clocksStyle == 4);
    }

    /// <summary>
    /// Saving on quit keeps a style change that no toggle has saved yet.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveSystem.SaveClockManager(this);
    }

    private void Save()
    {
        SaveSystem.SaveClockManager(this);
    }
}
