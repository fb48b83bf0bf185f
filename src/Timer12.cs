/*
 * Draws a 12-hour digital clock every frame from the local system time. Awake detects the device
 * type and finds the child transforms. Start lays the clock out for phone, iPad or PC and records
 * the resulting heights as defaults. Update fills the hour and minute digits, AM/PM, date, weekday
 * and seconds, mirrors Manager_Clock's toggles onto its buttons, and applies the chosen font
 * style, shifting heights whenever clockStyleChange is set. With style 1 it also switches a glow
 * shader keyword on or off depending on the hour.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Timer12 : MonoBehaviour
{
    [SerializeField] private Image SecondOnIcon;
    [SerializeField] private Image SecondOffIcon;
    [SerializeField] private Image DateOnIcon;
    [SerializeField] private Image DateOffIcon;
    [SerializeField] private TMP_FontAsset clockStyle1;
    [SerializeField] private TMP_FontAsset clockStyle2;
    [SerializeField] private TMP_FontAsset clockStyle3;
    [SerializeField] private TMP_FontAsset clockStyle4;
    [SerializeField] private TextMeshPro firstMinute;

    [SerializeField] private TextMeshPro secondMinute;
    [SerializeField] private TextMeshPro firstHour;
    [SerializeField] private TextMeshPro secondHour;
    [SerializeField] private TextMeshPro separator;
    [SerializeField] private TextMeshPro ampmText;
    [SerializeField] private TextMeshPro ampmTextWithDate;
    [SerializeField] private TextMeshPro secondText;
    [SerializeField] private TextMeshPro secondTextWithDate;
    [SerializeField] private TextMeshPro dateText;
    [SerializeField] private TextMeshPro weekdayText;
    [SerializeField] private TextMeshPro padDateText;
    [SerializeField] private TextMeshPro padWeekdayText;
    public GameObject AMPMText, AMPMTextWithDate, PadAndPcDate;
    private DateTime currentTime;
    /// <summary>
    /// Also set on Android devices, so Android gets the phone layout.
    /// </summary>
    private bool isIphone = false;
    private bool isIpad = false;
    
    private Transform timer;
    private Transform hourTransform;
    private Transform minuteTransform;
    private Transform separatorTransform;
    private Transform AMPMTextWithDateTransform;
    private Transform AMPMTextTransform;
    private float defaultY;
    private float defaultAmY;
    private float defaultAmWithDateY;
    private Manager_Clock clockManager;

    /// <summary>
    /// These lookups run in Awake so the transforms exist before Start positions them. They depend
    /// on exact child names, and a renamed child leaves a null that fails when it is used.
    /// </summary>
    private void Awake()
    {
        if (SystemInfo.deviceModel.Contains("iPhone") || Application.platform == RuntimePlatform.Android)
        {
            isIphone = true;   
        }

        // Checked separately from the phone test, but Start gives the phone layout priority if
        // both flags are set.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            isIpad = true;
        }

        timer = transform;
        hourTransform = timer.Find("Hour");
        minuteTransform = timer.Find("Minute");
        separatorTransform = timer.Find("Separator");

        // Both AM/PM labels sit as children under firstMinute and then secondMinute inside the
        // Minute object.
        AMPMTextTransform = minuteTransform.Find("firstMinute").Find("secondMinute").Find("AMPMText");
        AMPMTextWithDateTransform = minuteTransform.Find("firstMinute").Find("secondMinute").Find("AMPMTextWithDate");
    }
    
    private void Start()
    {
        currentTime = System.DateTime.Now;

        // Depends on a scene object named exactly Manager_Clock that carries that component.
        GameObject clockManagerObject = GameObject.Find("Manager_Clock");
        clockManager = clockManagerObject.GetComponent<Manager_Clock>();

        if (isIphone)
        {
            iphoneAdaptation();
        }
        else if(isIpad)
        {
            ipadAdaptation();
        }
        else
        {
            pcAdaptation();
        }
        
        // The defaults are taken after the platform layout runs, so resetting a position returns
        // to the layout for that platform, not to the scene's original height.
        defaultY = minuteTransform.position.y;
        defaultAmY = AMPMTextTransform.position.y;
        defaultAmWithDateY = AMPMTextWithDateTransform.position.y;
    }

    /// <summary>
    /// Shrinks the clock to 45% and places it left of centre at y 3.5. With xOffset 4.5, the hour
    /// goes to x -6.5, the separator to -5.5 and the minute to -4.5.
    /// </summary>
    private void iphoneAdaptation()
    {
        float wOffset = 0.45f;
        float xOffset = 4.5f;
        float yOffset = 3.5f;
        
        Vector3 scale = timer.localScale;
        scale.x = scale.x * wOffset;
        scale.y = scale.y * wOffset;
        scale.z = scale.z * wOffset;

        transform.localScale = scale;
        hourTransform.position = new Vector3(-1 * xOffset - 2, yOffset, hourTransform.position.z);
        minuteTransform.position = new Vector3(-1 * xOffset, yOffset, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-1 * xOffset - 1, yOffset, separatorTransform.position.z);
    }

    /// <summary>
    /// Enlarges the clock to 110% and spreads it symmetrically: hour at x -2.5, minute at x 2.5,
    /// separator at -0.25, all at y 4.9.
    /// </summary>
    private void ipadAdaptation()
    {
        float wOffset = 1.1f;
        float xOffset = 2.5f;
        float yOffset = 4.9f;
        
        Vector3 scale = transform.localScale;
        scale.x = scale.x * wOffset;
        scale.y = scale.y * wOffset;
        scale.z = scale.z * wOffset;

        transform.localScale = scale;
        hourTransform.position = new Vector3(-1 * xOffset, yOffset, hourTransform.position.z);
        minuteTransform.position = new Vector3(xOffset, yOffset, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-0.25f, yOffset, separatorTransform.position.z);
    }

    /// <summary>
    /// Uses the same horizontal layout as the iPad, but at 80% scale and y 4.
    /// </summary>
    private void pcAdaptation()
    {
        float wOffset = 0.8f;
        float xOffset = 2.5f;
        float yOffset = 4f;
        
        Vector3 scale = transform.localScale;
        scale.x = scale.x * wOffset;
        scale.y = scale.y * wOffset;
        scale.z = scale.z * wOffset;

        transform.localScale = scale;
        hourTransform.position = new Vector3(-1 * xOffset, yOffset, hourTransform.position.z);
        minuteTransform.position = new Vector3(xOffset, yOffset, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-0.25f, yOffset, separatorTransform.position.z);
    }
    
    
    
    /// <summary>
    /// Rebuilds every label from the current time on each frame. The calls are independent, so
    /// their order only matters in that the font and positions are set last.
    /// </summary>
    private void Update()
    {
        currentTime = System.DateTime.Now;
        int hour = currentTime.Hour;
        // Hour 0 stays 0 here, and HandleHour displays it as 12. Hour 12 also stays 12, with isAM
        // false, so noon reads 12 PM.
        int hour12 = hour > 12 ? hour - 12 : hour;
        int minute = currentTime.Minute;
        int second = currentTime.Second;
        string dateString = currentTime.ToString("MM-dd");
        int weekDay = (int)currentTime.DayOfWeek;
        string hourString = hour12.ToString();
        bool isAM = hour < 12;
        string minuteString = minute.ToString();
        string secondString = "";

        // Pads single digits, so second 7 becomes "07".
        if (second < 10)
        {
            secondString = "0" + second.ToString();
        }
        else
        {
            secondString = second.ToString();
        }

        HandleHour(hour12, hourString);
        HandleMinute(minute, minuteString);
        HandleAmPm(isAM);
        HandleDate(weekDay, dateString);
        HandleSecond(secondString);
        UpdateSecondButton();
        UpdateDateButton();
        UpdateFont();

        // The glow is managed only for style 1. IsLightUp prevents toggling the keyword again once
        // it is already in the wanted state.
        if (!IsLightUp() && TimerHelper.IsNightTime(hour) && clockManager.clocksStyle == 1)
        {
            LightUpTheTimer();
        }

        if (IsLightUp() && TimerHelper.IsDayTime(hour) && clockManager.clocksStyle == 1)
        {
            DarkenTheTimer();
        }
    }

    /// <summary>
    /// Each style sets the same five digit labels to its font and size. The position work runs only
    /// while clockStyleChange is set.
    /// </summary>
    private void UpdateFont()
    {
        switch (clockManager.clocksStyle)
        {
            case 2:
                firstHour.font = clockStyle2;
                secondHour.font = clockStyle2;
                separator.font = clockStyle2;
                firstMinute.font = clockStyle2;
                secondMinute.font = clockStyle2;
                UpdateFontSize(3.5f);
                
                if (clockManager.clockStyleChange)
                {
                    // Resetting to the stored defaults first makes the offset land on the default
                    // height, so it does not pile up on every frame the flag stays set.
                    ResetPosition();
                    ResetAMPosition();
                    UpdatePosition(0.02f);

                    if (isIpad)
                    {
                        UpdateAMPosition(0.1f);
                    }
                }
                break;
            case 3:
                firstHour.font = clockStyle3;
                secondHour.font = clockStyle3;
                separator.font = clockStyle3;
                firstMinute.font = clockStyle3;
                secondMinute.font = clockStyle3;
                UpdateFontSize(3.5f);
                
                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetAMPosition();
                    // Style 3 raises the digits by 0.1. On iPad it moves the AM/PM labels down by
                    // 0.1, while style 2 moves them up.
                    UpdatePosition(0.1f);
                    
                    if (isIpad)
                    {
                        UpdateAMPosition(-0.1f);
                    }
                }
                break;
            case 4:
                firstHour.font = clockStyle4;
                secondHour.font = clockStyle4;
                separator.font = clockStyle4;
                firstMinute.font = clockStyle4;
                secondMinute.font = clockStyle4;
                // Style 4 keeps the digits at their default height and only moves the AM/PM
                // labels, by an amount chosen per device.
                UpdateFontSize(4f);

                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetAMPosition();
                    
                    if (isIphone)
                    {
                        UpdateAMPosition(0.3f);
                    }
                    else if (isIpad)
                    {
                        UpdateAMPosition(0.7f);
                    }
                    else
                    {
                        UpdateAMPosition(0.5f);
                    }
                }
                break;
            case 1:
                firstHour.font = clockStyle1;
                secondHour.font = clockStyle1;
                separator.font = clockStyle1;
                firstMinute.font = clockStyle1;
                secondMinute.font = clockStyle1;
                // Style 1 uses the largest size, 7, and the default heights with no offsets.
                UpdateFontSize(7f);

                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetAMPosition();
                }
                break;
            default:
                // Any unexpected style value is drawn as style 1.
                firstHour.font = clockStyle1;
                secondHour.font = clockStyle1;
                separator.font = clockStyle1;
                firstMinute.font = clockStyle1;
                secondMinute.font = clockStyle1;
                UpdateFontSize(7f);

                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetAMPosition();
                }
                break;
        }
    }

    /// <summary>
    /// Restores only the y coordinate captured in Start, leaving x and z as the platform layout set
    /// them.
    /// </summary>
    private void ResetPosition()
    {
        hourTransform.position = new Vector3(hourTransform.position.x, defaultY, hourTransform.position.z);
        minuteTransform.position = new Vector3(minuteTransform.position.x, defaultY, minuteTransform.position.z);
        separatorTransform.position = new Vector3(separatorTransform.position.x, defaultY, separatorTransform.position.z);
    }

    /// <summary>
    /// Adds to the current y, so calling it repeatedly without a reset keeps raising the digits.
    /// </summary>
    private void UpdatePosition(float yOffset)
    {
        hourTransform.position = new Vector3(hourTransform.position.x, hourTransform.position.y + yOffset, hourTransform.position.z);
        minuteTransform.position = new Vector3(minuteTransform.position.x, minuteTransform.position.y + yOffset, minuteTransform.position.z);
        separatorTransform.position = new Vector3(separatorTransform.position.x, separatorTransform.position.y + yOffset, separatorTransform.position.z);
    }

    private void ResetAMPosition()
    {
        // Resets both AM/PM variants, even though only one is active at a time.
        AMPMTextWithDateTransform.position = new Vector3(AMPMTextWithDateTransform.position.x, defaultAmWithDateY, AMPMTextWithDateTransform.position.z);
        AMPMTextTransform.position = new Vector3(AMPMTextTransform.position.x, defaultAmY, AMPMTextTransform.position.z);
    }

    private void UpdateAMPosition(float yOffset)
    {
        AMPMTextWithDateTransform.position = new Vector3(AMPMTextWithDateTransform.position.x, AMPMTextWithDateTransform.position.y + yOffset, AMPMTextWithDateTransform.position.z);
        AMPMTextTransform.position = new Vector3(AMPMTextTransform.position.x, AMPMTextTransform.position.y + yOffset, AMPMTextTransform.position.z);
    }

    private void UpdateFontSize(float size)
    {
        firstHour.fontSize = size;
        secondHour.fontSize = size;
        separator.fontSize = size;
        firstMinute.fontSize = size;
        secondMinute.fontSize = size;
    }

    /// <summary>
    /// Mirrors Manager_Clock.isShowSecond, so the icons follow a toggle on the next frame.
    /// </summary>
    private void UpdateSecondButton()
    {
        if (clockManager.isShowSecond)
        {
            SecondOnIcon.enabled = true;
            SecondOffIcon.enabled = false;
        }
        else
        {
            SecondOnIcon.enabled = false;
            SecondOffIcon.enabled = true;
        }
    }

    private void UpdateDateButton()
    {
        if (clockManager.isShowDate)
        {
            DateOnIcon.enabled = true;
            DateOffIcon.enabled = false;
        }
        else
        {
            DateOnIcon.enabled = false;
            DateOffIcon.enabled = true;
        }
    }

    /// <summary>
    /// Splits the hour into two digit labels. For example, 9 shows "0" and "9", 11 shows "1" and
    /// "1", and 0 (midnight) shows "1" and "2".
    /// </summary>
    private void HandleHour(int hour12, string hourString)
    {
        if (hour12 == 0)
        {
            firstHour.text = "1";
            secondHour.text = "2";
        }
        else if (hour12 / 10 == 0)
        {
            firstHour.text = "0";
            secondHour.text = hourString[0].ToString();
        }
        else
        {
            firstHour.text = hourString[0].ToString();
            secondHour.text = hourString[1].ToString();
        }
    }

    private void HandleMinute(int minute, string minuteString)
    {
        // Minute 5 gives "0" and "5", while minute 42 gives "4" and "2".
        if (minute / 10 == 0)
        {
            firstMinute.text = "0";
            secondMinute.text = minuteString[0].ToString();
        }
        else
        {
            firstMinute.text = minuteString[0].ToString();
            secondMinute.text = minuteString[1].ToString();
        }
    }

    /// <summary>
    /// Both AM/PM labels get the same text, because HandleDate decides which one is visible.
    /// </summary>
    private void HandleAmPm(bool isAM)
    {
        if (isAM)
        {
            ampmText.text = "AM";
            ampmTextWithDate.text = "AM";
        }
        else
        {
            ampmText.text = "PM";
            ampmTextWithDate.text = "PM";
        }
    }

    /// <summary>
    /// Clearing the text, rather than hiding the object, blanks the seconds when they are turned
    /// off.
    /// </summary>
    private void HandleSecond(string secondString)
    {
        if (clockManager.isShowSecond)
        {
            secondText.text = secondString;
            secondTextWithDate.text = secondString;
        }
        else
        {
            secondText.text = "";
            secondTextWithDate.text = "";
        }
    }

    private void HandleDate(int weekday, string dateString)
    {
        string weekdayString = "";

        // DayOfWeek runs from Sunday as 0 to Saturday as 6, so the default branch is not reached
        // for real dates.
        switch (weekday)
        {
            case 0:
                weekdayString = "SUN";
                break;
            case 1:
                weekdayString = "MON";
                break;
            case 2:
                weekdayString = "TUE";
                break;
            case 3:
                weekdayString = "WED";
                break;
            case 4:
                weekdayString = "THU";
                break;
            case 5:
                weekdayString = "FRI";
                break;
            case 6:
                weekdayString = "SAT";
                break;
            default:
                weekdayString = "WORKDAY";
                break;
        }

        // Both date label sets are filled every frame, whichever one is currently visible.
        dateText.text = dateString;
        weekdayText.text = weekdayString;
        padDateText.text = dateString;
        padWeekdayText.text = weekdayString;

        bool isShowDate = clockManager.isShowDate;

        // Phones swap between two AM/PM labels depending on the date toggle, while iPad and PC
        // keep AMPMText and show a separate date block.
        AMPMTextWithDate.SetActive(isShowDate && isIphone);
        // This reads as (!isShowDate && isIphone) || !isIphone, because && binds tighter than ||.
        // It is therefore true off phones, and true on phones only when the date is hidden.
        AMPMText.SetActive(!isShowDate && isIphone || !isIphone);
        PadAndPcDate.SetActive(isShowDate && !isIphone);
    }

    /// <summary>
    /// Only the first hour digit is checked, and it stands in for all five labels, since they are
    /// always switched together.
    /// </summary>
    private bool IsLightUp()
    {
        return firstHour.fontMaterial.IsKeywordEnabled("GLOW_ON");
    }

    private void LightUpTheTimer()
    {
        // GLOW_ON is a shader keyword on each label's font material, and all five are enabled
        // together.
        firstHour.fontMaterial.EnableKeyword("GLOW_ON");
        secondHour.fontMaterial.EnableKeyword("GLOW_ON");
        firstMinute.fontMaterial.EnableKeyword("GLOW_ON");
        secondMinute.fontMaterial.EnableKeyword("GLOW_ON");
        separator.fontMaterial.EnableKeyword("GLOW_ON");
    }

    private void DarkenTheTimer()
    {
        // Clears the same keyword on all five labels, so IsLightUp reports false afterwards.
        firstHour.fontMaterial.DisableKeyword("GLOW_ON");
        secondHour.fontMaterial.DisableKeyword("GLOW_ON");
        firstMinute.fontMaterial.DisableKeyword("GLOW_ON");
        secondMinute.fontMaterial.DisableKeyword("GLOW_ON");
        separator.fontMaterial.DisableKeyword("GLOW_ON");
    }
}
