/*
 * Drives a digital clock display. Each frame it reads the local time, splits hours and minutes
 * into single-digit text fields, fills in seconds, date and a three-letter weekday, and switches
 * which seconds and date objects are active. A Manager_Clock component, found by name in Start,
 * holds the shared state read every frame: clocksStyle, clockStyleChange, isShowSecond and
 * isShowDate. Awake must run before Start, because Start's device layout uses the transforms Awake
 * looks up. The default heights Start records after that layout are what later style changes
 * restore. The style picks the digit font, the font size and small vertical offsets, and in style
 * 1 the digits glow or dim by hour.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Timer24 : MonoBehaviour
{
    [SerializeField]
    private Image SecondOnIcon = null;
    [SerializeField]
    private Image SecondOffIcon = null;
    [SerializeField]
    private Image DateOnIcon = null;
    [SerializeField]
    private Image DateOffIcon = null;

    [SerializeField]
    private TMP_FontAsset clockStyle1 = null;
    [SerializeField]
    private TMP_FontAsset clockStyle2 = null;
    [SerializeField]
    private TMP_FontAsset clockStyle3 = null;
    [SerializeField]
    private TMP_FontAsset clockStyle4 = null;

    [SerializeField]
    private TextMeshPro firstMinute = null;
    [SerializeField]
    private TextMeshPro secondMinute = null;
    [SerializeField]
    private TextMeshPro separator = null;
    [SerializeField]
    private TextMeshPro firstHour = null;
    [SerializeField]
    private TextMeshPro secondHour = null;

    [SerializeField]
    private TextMeshPro secondText = null;
    [SerializeField]
    private TextMeshPro secondTextWithDate = null;

    [SerializeField]
    private TextMeshPro dateText = null;
    [SerializeField]
    private TextMeshPro weekdayText = null;

    [SerializeField]
    private TextMeshPro padDateText = null;
    [SerializeField]
    private TextMeshPro padWeekdayText = null;

    public GameObject Second_Object = null;
    public GameObject SecondWithDate_Object = null;
    public GameObject padAndPcDate_Object = null;

    private DateTime currentTime;

    /// <summary>
    /// [NonSerialized] applies only to isIphone; isIpad below is a plain private field.
    /// </summary>
    [NonSerialized]
    private bool isIphone = false;
    private bool isIpad = false;

    private Transform timer;
    private Transform hourTransform;
    private Transform minuteTransform;
    private Transform separatorTransform;
    private Transform secondTransform;
    private Transform secondWithDateTransform;

    private float defaultY;
    private float defaultSecondY;
    private float defaultSecondWithDateY;

    private Manager_Clock clockManager;

    void Awake()
    {
        // Android devices are treated as phones, so they get the phone layout and the phone
        // arrangement of the seconds and date objects.
        if (SystemInfo.deviceModel.Contains("iPhone") || Application.platform == RuntimePlatform.Android)
        {
            isIphone = true;
        }

        // Start tests isIphone before isIpad, so if both flags were set the phone layout would
        // win.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            isIpad = true;
        }


        timer = this.transform;
        hourTransform = timer.Find("Hour");
        minuteTransform = timer.Find("Minute");
        separatorTransform = timer.Find("Separator");
        // The seconds objects sit under the minute digits, so this exact child path must exist.
        // Otherwise Find returns null and the chained Find throws.
        secondTransform = minuteTransform.Find("firstMinute").Find("secondMinute").Find("Second");
        secondWithDateTransform = minuteTransform.Find("firstMinute").Find("secondMinute").Find("SecondWithDate");
    }

    void Start()
    {
        currentTime = DateTime.Now;

        // If no object is named Manager_Clock, Find returns null and GetComponent throws. Every
        // Update relies on clockManager being set.
        GameObject clockManagerObject = GameObject.Find("Manager_Clock");
        clockManager = clockManagerObject.GetComponent<Manager_Clock>();

        if (isIphone)
        {
            iphoneAdaptation();
        }
        else if (isIpad)
        {
            ipadAdaptation();
        }
        else
        {
            pcAdaptation();
        }

        // Recorded after the device adaptation, so these are the laid-out world heights that
        // ResetPosition and ResetSecondPosition later restore.
        defaultY = minuteTransform.position.y;
        defaultSecondY = secondTransform.position.y;
        defaultSecondWithDateY = secondWithDateTransform.position.y;
    }

    /// <summary>
    /// Phone layout shrinks the clock to 45% and puts the digits at world y 3.5. The hour goes to x
    /// = -4.5 - 2 = -6.5, the separator to -5.5 and the minutes to -4.5. These are world positions,
    /// so the scale above does not shift them.
    /// </summary>
    private void iphoneAdaptation()
    {
        float _scaleMultiplier = 0.45f;
        float _timeOffsetX = 4.5f;
        float _timeOffsetY = 3.5f;

        Vector3 newScale = timer.localScale;
        newScale.x *= _scaleMultiplier;
        newScale.y *= _scaleMultiplier;
        newScale.z *= _scaleMultiplier;
        this.transform.localScale = newScale;
        hourTransform.position = new Vector3(-1.0f * _timeOffsetX - 2f, _timeOffsetY, hourTransform.position.z);
        minuteTransform.position = new Vector3(-1.0f * _timeOffsetX, _timeOffsetY, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-1.0f * _timeOffsetX - 1f, _timeOffsetY, separatorTransform.position.z);
    }

    /// <summary>
    /// iPad layout enlarges the clock by 1.1 and centres it at y 4.9: hour at x -2.5, minutes at
    /// +2.5, separator at -0.25.
    /// </summary>
    private void ipadAdaptation()
    {

        float _scaleMultiplier = 1.1f;
        float _timeOffsetX = 2.5f;
        float _timeOffsetY = 4.9f;

        Vector3 newScale = this.transform.localScale;
        newScale.x *= _scaleMultiplier;
        newScale.y *= _scaleMultiplier;
        newScale.z *= _scaleMultiplier;
        this.transform.localScale = newScale;

        hourTransform.position = new Vector3(-1.0f * _timeOffsetX, _timeOffsetY, hourTransform.position.z);
        minuteTransform.position = new Vector3(_timeOffsetX, _timeOffsetY, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-0.25f, _timeOffsetY, separatorTransform.position.z);
    }

    /// <summary>
    /// Desktop layout matches the iPad's x positions but scales to 0.8 and sits at y 4.
    /// </summary>
    private void pcAdaptation()
    {
        float _scaleMultiplier = 0.8f;
        float _timeOffsetX = 2.5f;
        float _timeOffsetY = 4f;

        Vector3 newScale = this.transform.localScale;
        newScale.x *= _scaleMultiplier;
        newScale.y *= _scaleMultiplier;
        newScale.z *= _scaleMultiplier;
        this.transform.localScale = newScale;
        hourTransform.position = new Vector3(-1.0f * _timeOffsetX, _timeOffsetY, hourTransform.position.z);
        minuteTransform.position = new Vector3(_timeOffsetX, _timeOffsetY, minuteTransform.position.z);
        separatorTransform.position = new Vector3(-0.25f, _timeOffsetY, separatorTransform.position.z);
    }


    void Update()
    {
        currentTime = DateTime.Now;

        int hour = currentTime.Hour;
        int minute = currentTime.Minute;
        int second = currentTime.Second;
        // The custom format "MM-dd" always gives two digits each, for example "03-07".
        string date = currentTime.ToString("MM-dd");
        // Gives 0 for Sunday through 6 for Saturday, which HandleDate maps to names.
        int weekday = (int)currentTime.DayOfWeek;

        // Hours and minutes stay unpadded here because HandleHour and HandleMinute pad them.
        // Seconds are padded below, so 7 becomes "07".
        string hourString = hour.ToString();
        string minuteString = minute.ToString();
        string secondString;

        if (second < 10)
        {
            secondString = "0" + second.ToString();
        }
        else
        {
            secondString = second.ToString();
        }

        HandleHour(hour, hourString);
        HandleMinute(minute, minuteString);
        HandleSecond(secondString);
        HandleDate(date, weekday);

        #region "UI_Button"
        UpdateDateButton();
        UpdateSecondButton();
        #endregion

        #region "UpdateFont"
        UpdateFont();
        #endregion

        #region "LightUp Or Darken clock according to time"

        // IsLightUp is checked first, so the glow keyword only changes on a transition and not on
        // every frame. In styles other than 1, whatever glow state is current stays as it is.
        if (!IsLightUp() && TimerHelper.IsNightTime(hour) && clockManager.clocksStyle == 1)
        {
            LightUpTheTimer();
        }

        if (IsLightUp() && TimerHelper.IsDayTime(hour) && clockManager.clocksStyle == 1)
        {
            DarkenTheTimer();
        }
        #endregion
    }

    /// <summary>
    /// Fonts and sizes are set again every frame. Positions change only while clockStyleChange is
    /// true. Each branch first resets to the recorded defaults and then applies its offset, so the
    /// result is the same however many frames the flag stays set.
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

                // Style 2 example: the digits end at defaultY + 0.02, and on iPad the seconds end
                // 0.1 above their default.
                UpdateFontSize(3.5f);
                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetSecondPosition();
                    UpdatePosition(0.02f);
                    if (isIpad)
                    {
                        UpdateSecondPosition(0.1f);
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
                    ResetSecondPosition();
                    UpdatePosition(0.1f);
                    if (isIpad)
                    {
                        UpdateSecondPosition(-0.1f);
                    }
                }
                break;

            case 4:
                firstHour.font = clockStyle4;
                secondHour.font = clockStyle4;
                separator.font = clockStyle4;
                firstMinute.font = clockStyle4;
                secondMinute.font = clockStyle4;
                // Style 4 leaves the digits at their default height and lifts only the seconds:
                // 0.3 on phones, 0.7 on iPad, 0.5 otherwise.
                UpdateFontSize(4.0f);
                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetSecondPosition();
                    if (isIphone)
                    {
                        UpdateSecondPosition(0.3f);
                    }
                    else if (isIpad)
                    {
                        UpdateSecondPosition(0.7f);
                    }
                    else
                    {
                        UpdateSecondPosition(0.5f);
                    }
                }
                break;

            // Covers style 1 and any value not matched above. Positions go back to the defaults
            // with no offset.
            default:
                firstHour.font = clockStyle1;
                secondHour.font = clockStyle1;
                separator.font = clockStyle1;
                firstMinute.font = clockStyle1;
                secondMinute.font = clockStyle1;

                UpdateFontSize(7.0f);
                if (clockManager.clockStyleChange)
                {
                    ResetPosition();
                    ResetSecondPosition();
                }
                break;
        }
    }
    /// <summary>
    /// Only y is restored; x and z stay as the device adaptation set them.
    /// </summary>
    private void ResetPosition()
    {
        hourTransform.position = new Vector3(hourTransform.position.x, defaultY, hourTransform.position.z);
        minuteTransform.position = new Vector3(minuteTransform.position.x, defaultY, minuteTransform.position.z);
        separatorTransform.position = new Vector3(separatorTransform.position.x, defaultY, separatorTransform.position.z);
    }

    /// <summary>
    /// Adds to the current height, so callers reset first to avoid stacking offsets.
    /// </summary>
    private void UpdatePosition(float yOffset)
    {
        hourTransform.position = new Vector3(hourTransform.position.x, hourTransform.position.y + yOffset, hourTransform.position.z);
        minuteTransform.position = new Vector3(minuteTransform.position.x, minuteTransform.position.y + yOffset, minuteTransform.position.z);
        separatorTransform.position = new Vector3(separatorTransform.position.x, separatorTransform.position.y + yOffset, separatorTransform.position.z);
    }

    private void ResetSecondPosition()
    {
        secondTransform.position = new Vector3(secondTransform.position.x, defaultSecondY, secondTransform.position.z);
        secondWithDateTransform.position = new Vector3(secondWithDateTransform.position.x, defaultSecondWithDateY, secondWithDateTransform.position.z);
    }

    private void UpdateSecondPosition(float yOffset)
    {
        secondTransform.position = new Vector3(secondTransform.position.x, secondTransform.position.y + yOffset, secondTransform.position.z);
        secondWithDateTransform.position = new Vector3(secondWithDateTransform.position.x, secondWithDateTransform.position.y + yOffset, secondWithDateTransform.position.z);
    }

    /// <summary>
    /// Only the hour, minute and separator digits are resized; the seconds and date text keep their
    /// own sizes.
    /// </summary>
    private void UpdateFontSize(float size)
    {
        firstHour.fontSize = size;
        secondHour.fontSize = size;
        separator.fontSize = size;
        firstMinute.fontSize = size;
        secondMinute.fontSize = size;
    }

    /// <summary>
    /// Exactly one of the two seconds icons is shown, matching isShowSecond. UpdateDateButton does
    /// the same for the date icons.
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

    private void HandleHour(int hour, string hourString)
    {
        // hour / 10 is 0 for 0 to 9, where hourString has one character. Example: 7 gives "0" and
        // "7"; 23 gives "2" and "3".
        if (hour / 10 == 0)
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
        // Same split as hours: 5 gives "0" and "5"; 42 gives "4" and "2".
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
    /// Hiding seconds blanks both text fields rather than deactivating objects; HandleDate decides
    /// which seconds object is active.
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

    private void HandleDate(string dateString, int weekday)
    {
        string weekdayString = "";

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
            // DayOfWeek only yields 0 to 6, so this branch is not reached from Update.
            default:
                weekdayString = "WORKDAY";
                break;
        }

        // Both the phone fields and the pad/desktop fields are filled every frame; the active
        // objects below decide which ones are seen.
        dateText.text = dateString;
        weekdayText.text = weekdayString;

        padDateText.text = dateString;
        padWeekdayText.text = weekdayString;

        bool isDateShow = clockManager.isShowDate;

        SecondWithDate_Object.SetActive(isDateShow && isIphone);
        Second_Object.SetActive(!isDateShow && isIphone || !isIphone);
        padAndPcDate_Object.SetActive(isDateShow && !isIphone);
    }

    #region "LightUp Or Darken clock according to time"

    private bool IsLightUp()
    {
        // Glow state is read from the first hour digit's material alone. This matches the whole
        // clock only while all five digits are toggled together, as the two methods below do.
        return firstHour.fontMaterial.IsKeywordEnabled("GLOW_ON");
    }

    /// <summary>
    /// Turns on the GLOW_ON shader keyword for all five digit materials in one step, so IsLightUp
    /// stays consistent.
    /// </summary>
    private void LightUpTheTimer()
    {
        firstHour.fontMaterial.EnableKeyword("GLOW_ON");
        secondHour.fontMaterial.EnableKeyword("GLOW_ON");
        firstMinute.fontMaterial.EnableKeyword("GLOW_ON");
        secondMinute.fontMaterial.EnableKeyword("GLOW_ON");
        separator.fontMaterial.EnableKeyword("GLOW_ON");
    }
    /// <summary>
    /// Clears GLOW_ON on the same five materials that LightUpTheTimer sets it on.
    /// </summary>
    private void DarkenTheTimer()
    {
        firstHour.fontMaterial.DisableKeyword("GLOW_ON");
        secondHour.fontMaterial.DisableKeyword("GLOW_ON");
        firstMinute.fontMaterial.DisableKeyword("GLOW_ON");
        secondMinute.fontMaterial.DisableKeyword("GLOW_ON");
        separator.fontMaterial.DisableKeyword("GLOW_ON");
    }
    #endregion
}
