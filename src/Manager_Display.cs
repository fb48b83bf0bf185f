/*
 * Alternates a panel between a 24- or 12-hour clock and a quote line, and keeps the user's clock,
 * hour-format and quote-language choices. Start loads the saved choices or falls back to defaults,
 * lays out the text box for phone, tablet or desktop, and syncs the toggle icons. While clock
 * display is enabled, Update shows the clock until minuteTimer hits its scheduled minute. It then
 * hides the clock and shows one quote until a click in the upper area or about 30 seconds pass.
 * Each public Set method changes one choice, refreshes its icons and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Manager_Display : MonoBehaviour
{
    [SerializeField] private Image TwelveHourOnIcon;
    [SerializeField] private Image TwelveHourOffIcon;

    [SerializeField] private Image TwoFourHourOnIcon;
    [SerializeField] private Image TwoFourHourOffIcon;

    [SerializeField] private Image ClockOpenOnIcon;
    [SerializeField] private Image ClockOpenOffIcon;

    [SerializeField] private Image ClockCloseOnIcon;
    [SerializeField] private Image ClockCloseOffIcon;

    [SerializeField] private Image EnDialogueOnIcon;
    [SerializeField] private Image EnDialogueOffIcon;

    [SerializeField] private Image CnDialogueOnIcon;
    [SerializeField] private Image CnDialogueOffIcon;

    public GameObject dialogue;
    public GameObject dialogueTextBox;
    /// <summary>
    /// Time24 and Time12 are the two clock objects; the display methods keep at most one of them
    /// active.
    /// </summary>
    public GameObject Time24;
    public GameObject Time12;

    /// <summary>
    /// Unity does not serialize these public flags, so their values come only from Start's load or
    /// defaults and from the Set methods.
    /// </summary>
    [System.NonSerialized] public bool isDisplayClock;
    [System.NonSerialized] public bool isTime24;
    [System.NonSerialized] public bool isChineseDialogue;

    private bool currentDisplayClock = true; // true for displaying clock, false for displaying dialogue
    /// <summary>
    /// Seconds the current quote has been on screen; it is reset to 0 when the clock returns.
    /// </summary>
    private float dialogueTimer;

    // Timer
    private System.DateTime currentTime;
    private int hour;
    private int prevhour;
    private int minute;
    private int prevminute;
    /// <summary>
    /// Minute of the hour, 0 to 59, at which the clock next flips to a quote.
    /// </summary>
    private int frozenPoint;
    /// <summary>
    /// Compared against the floored dialogueTimer, so a quote closes in the first frame whose timer
    /// lies between 30 and 31 seconds.
    /// </summary>
    private float frozenTime = 30; // unit: second.
    public static string chosenWord = "";

    // platform
    private bool isIphone;
    private bool isIpad;

    void Awake()
    {
        // iPhone devices and the Android platform use the phone layout.
        if (SystemInfo.deviceModel.Contains("iPhone") || Application.platform == RuntimePlatform.Android)
        {
            isIphone = true;
        }

        // If iPad, the deviceModel is "iPad; CPU OS 13_2_3 like Mac OS X"
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            isIpad = true;
        }
    }

    void Start()
    {
        currentTime = System.DateTime.Now;
        hour = currentTime.Hour;
        minute = currentTime.Minute;
        prevhour = hour;
        prevminute = minute;



        // If settings were previously saved
        DisplayManagerData data = SaveSystem.LoadDisplayManager();
        // A null result means nothing was saved yet, so defaults apply: 24-hour clock, clock
        // display on, and quote language following Manager_Language.
        if (data != null)
        {
            isTime24 = data.isTime24;
            isDisplayClock = data.isDisplayClock;
            isChineseDialogue = data.isChineseDialogue;
        }
        else
        {
            // default settings
            isTime24 = true;
            isDisplayClock = true;
            isChineseDialogue = Manager_Language.CurrentLanguageIsChinese();
        }

        // An empty box is what tells Update to pick a new quote once the quote side is showing.
        dialogueTextBox.GetComponent<TMP_Text>().text = "";
        // The first flip comes 4 or 5 minutes after start, because the max is exclusive, wrapped
        // past the hour; later flips use minuteTimer's longer gap.
        frozenPoint = (minute + UnityEngine.Random.Range(4, 6)) % 60;

        // Platform
        if (isIphone)
        {
            // The phone check comes first, so a device with both flags set gets the phone layout;
            // a device with neither gets the desktop layout.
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

        UpdateHourButtonIcon();
        UpdateHideButtonIcon();
        UpdateChineseDialogueButtonIcon();
    }

    private void iphoneAdaptation()
    {
        // The phone layout moves the quote left and higher and uses a wider, top-left aligned box
        // (15 units against 12 and 13).
        dialogue.transform.position = new Vector3(-0.5f, 2.25f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 7;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.TopLeft;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(15, 2);

    }
    private void ipadAdaptation()
    {
        dialogue.transform.position = new Vector3(0f, 2f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 7;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.Center;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(12, 2);

    }
    /// <summary>
    /// The desktop layout differs from the tablet one only in font size 6 and a 13-unit-wide box.
    /// </summary>
    private void pcAdaptation()
    {
        dialogue.transform.position = new Vector3(0f, 2f, 0f);
        dialogueTextBox.GetComponent<TMP_Text>().fontSize = 6;
        dialogueTextBox.GetComponent<TMP_Text>().alignment = TextAlignmentOptions.Center;
        dialogueTextBox.GetComponent<RectTransform>().sizeDelta = new Vector2(13, 2);
    }

    void Update()
    {
        currentTime = System.DateTime.Now;
        hour = currentTime.Hour;
        minute = currentTime.Minute;

        // With clock display off, both clocks are hidden every frame and no quote timing runs; the
        // flip state and timer keep their values.
        if (this.isDisplayClock)
        {
            if (currentDisplayClock == true)
            {
                // minuteTimer runs only while the clock is shown, so a scheduled minute that
                // passes during a quote or with display off next matches when that minute comes
                // round an hour later.
                if (minuteTimer())
                {
                    currentDisplayClock = false; // flip interface to dialogues
                }
                else
                {
                    // The box is cleared on every clock frame, so the next quote period starts
                    // empty and a new quote gets picked.
                    dialogueTextBox.GetComponent<TMP_Text>().text = "";
                    if (isTime24)
                    {
                        SetDisplayTime24();
                    }
                    else
                    {
                        SetDisplayTime12();
                    }
                }
            }
            else
            {
                // Display dialogue.
                if (ClickOnDialogue() || Mathf.Floor(dialogueTimer) == frozenTime)
                {
                    // The timer is reset so the next quote gets a full 30 seconds.
                    dialogueTimer = 0;
                    currentDisplayClock = true;
                }
                else
                {
                    // The clock is hidden on every quote frame, but a quote is picked only once
                    // per period because the box stays non-empty afterwards.
                    SetHideClock();
                    if (dialogueTextBox.GetComponent<TMP_Text>().text.Length == 0)
                    {
                        dialogueTextBox.GetComponent<TMP_Text>().text = PickWords();
                    }
                    // Adds this frame's seconds, e.g. 29.98 + 0.03 = 30.01, which floors to 30, so
                    // the next frame returns to the clock.
                    dialogueTimer += Time.deltaTime;
                }
            }
        }
        else
        {
            SetHideClock();
        }
    }


    bool ClickOnDialogue()
    {
        bool mouseIsClicked = Input.GetMouseButtonDown(0);
        // Counts only a left-button press made this frame with the pointer, mapped to world space
        // by the main camera, at y 0.5 or higher.
        return Camera.main.ScreenToWorldPoint(Input.mousePosition).y >= 0.5 && mouseIsClicked;
    }


    // Detect whether the hour has changed since the previous check.
    bool hourTimer()
    {
        if (prevhour != hour)
        {
            prevhour = hour;
            return true;
        }
        else
        {
            return false;
        }
    }

    // Check if it's time to change, if change is activated, return true; otherwise return false.
    bool minuteTimer()
    {
        // The next point lies 30 to 44 minutes later and wraps, e.g. minute 50 + 40 = 90 becomes
        // 30.
        bool timeToChange = (minute == frozenPoint);
        if (timeToChange)
        {
            // When time to change, assign next frozenPoint.
            frozenPoint = (minute + UnityEngine.Random.Range(30, 45)) % 60;
        }
        return timeToChange;
    }

    /// <summary>
    /// Each setter changes one flag, refreshes only its own icon pair and saves the whole component
    /// right away.
    /// </summary>
    public void SetDisplayMode()
    {
        isDisplayClock = true;

        UpdateHideButtonIcon();
        Save();
    }
    public void SetHideMode()
    {
        isDisplayClock = false;

        UpdateHideButtonIcon();
        Save();
    }
    public void Set12HourMode()
    {
        isTime24 = false;

        UpdateHourButtonIcon();
        Save();
    }
    public void Set24HourMode()
    {
        isTime24 = true;

        UpdateHourButtonIcon();
        Save();
    }
    public void SetChineseDialogue()
    {
        isChineseDialogue = true;

        UpdateChineseDialogueButtonIcon();
        Save();
    }
    public void SetEnglishDialogue()
    {
        isChineseDialogue = false;

        UpdateChineseDialogueButtonIcon();
        Save();
    }

    public void UpdateHourButtonIcon()
    {
        // Each option has an on and an off image, and exactly one image of each pair is enabled to
        // mark the chosen hour format.
        TwelveHourOnIcon.enabled = !isTime24;
        TwelveHourOffIcon.enabled = isTime24;

        TwoFourHourOnIcon.enabled = isTime24;
        TwoFourHourOffIcon.enabled = !isTime24;
    }


    public void UpdateHideButtonIcon()
    {
        // The open icon is lit while the clock display is enabled and the close icon is lit while
        // it is disabled.
        ClockOpenOnIcon.enabled = isDisplayClock;
        ClockOpenOffIcon.enabled = !isDisplayClock;

        ClockCloseOnIcon.enabled = !isDisplayClock;
        ClockCloseOffIcon.enabled = isDisplayClock;
    }

    public void UpdateChineseDialogueButtonIcon()
    {
        CnDialogueOnIcon.enabled = isChineseDialogue;
        CnDialogueOffIcon.enabled = !isChineseDialogue;

        EnDialogueOnIcon.enabled = !isChineseDialogue;
        EnDialogueOffIcon.enabled = isChineseDialogue;
    }


    private void SetHideClock()
    {
        // Only objects that are currently active get switched off.
        if (Time12.activeSelf == true)
        {
            Time12.SetActive(false);
        }
        if (Time24.activeSelf == true)
        {
            Time24.SetActive(false);
        }

    }


    private void SetDisplayTime24()
    {
        if (Time12.activeSelf == true)
        {
            Time12.SetActive(false);
        }

        if (Time24.activeSelf == false)
        {
            Time24.SetActive(true);
        }
    }

    private void SetDisplayTime12()
    {
        if (Time24.activeSelf == true)
        {
            Time24.SetActive(false);
        }

        if (Time12.activeSelf == false)
        {
            Time12.SetActive(true);
        }
    }


    private string PickWords()
    {
        string chn = DialoguesOnly.PickChineseWord();
        string en = DialoguesOnly.PickEnglishWord();
        // Both word sources are asked on each call, but only the chosen language's result is used;
        // an empty result falls back to a fixed English line.
        if (isChineseDialogue && chn.Length != 0)
        {
            return chn;
        }
        else if (!isChineseDialogue && en.Length != 0)
        {
            return en;
        }
        else
        {
            // This branch should never be called if the quote lists are initialized with items.
            return "\"Yesterday you said tomorrow.\"";
        }
    }
    private string TestWords()
    {
        string chn = DialoguesOnly.TestChineseWord();
        string en = DialoguesOnly.TestEnglishWord();
        if (isChineseDialogue && chn.Length != 0)
        {
            return chn;
        }
        else if (!isChineseDialogue && en.Length != 0)
        {
            return en;
        }
        else
        {
            // This branch should never be called if the quote lists are initialized with items.
            return "\"Yesterday you said tomorrow.\"";
        }
    }

    void OnApplicationQuit()
    {
        SaveSystem.SaveDisplayManager(this);
    }

    void Save()
    {
        SaveSystem.SaveDisplayManager(this);
    }
}
