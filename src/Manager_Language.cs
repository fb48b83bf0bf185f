/*
 * Chooses the interface language at start and rewrites every referenced TextMeshPro label to
 * match. A saved choice from SaveSystem wins; without one, any Chinese system language selects
 * Chinese. SetAllWordsToChinese and SetAllWordsToEnglish set the static isChinese flag, then call
 * UpdateButtonIcon, which refreshes the icon pairs and saves. Because of this chain, startup and
 * every language switch write the save. Other code can read the live choice through the static
 * flag without a reference to this component.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Language : MonoBehaviour
{
    [SerializeField] private Image CnOnIcon;

    [SerializeField] private Image CnOffIcon;

    [SerializeField] private Image EnOnIcon;

    [SerializeField] private Image EnOffIcon;

    /// <summary>
    /// Live language flag, static so other components can read it through CurrentLanguageIsChinese
    /// without finding this object.
    /// </summary>
    public static bool isChinese;

    /// <summary>
    /// Instance copy of isChinese made just before each save, because LanguageManagerData's
    /// constructor reads this field rather than the static one.
    /// </summary>
    public bool isChineseToSave;
    private bool isEnglish;

    public GameObject SettingText;
    public GameObject DialogueExplainationText;
    public GameObject WindowSwitchExplainationText;
    public GameObject QuitText;
    public GameObject ReturnText;

    public GameObject ClockMenuTopText;
    public GameObject LanguageMenuTopText;
    public GameObject FishMenuTopText;
    public GameObject DisplayMenuTopText;
    public GameObject ClockMenuBotText;
    public GameObject LanguageMenuBotText;
    public GameObject FishMenuBotText;
    public GameObject DisplayMenuBotText;

    public GameObject TimeModeText;
    public GameObject Hour12Text;
    public GameObject Hour24Text;
    public GameObject FontText;
    public GameObject MemeLangText;
    public GameObject SystemLangText;
    public GameObject clockText;
    public GameObject OpenText;
    public GameObject HideText;
    public GameObject MoreText;
    public GameObject DateText;
    public GameObject SecondText;
    public GameObject WindowText;
    public GameObject SmallText;
    public GameObject MediumText;
    public GameObject LargeText;


    /// <summary>
    /// All three Chinese enum values count, so simplified and traditional systems both default to
    /// Chinese.
    /// </summary>
    private bool SystemLanguageIsCN()
    {
        return Application.systemLanguage == SystemLanguage.Chinese ||
               Application.systemLanguage == SystemLanguage.ChineseSimplified ||
               Application.systemLanguage == SystemLanguage.ChineseTraditional;
    }

    private void Start()
    {
        // A null result means nothing was loaded, so the system language decides; otherwise the
        // saved flag overrides it.
        LanguageManagerData data = SaveSystem.LoadLanguageManager();

        if (data != null)
        {
            isChinese = data.isChinese;
        }
        else
        {
            if (SystemLanguageIsCN())
            {
                isChinese = true;
            }
            else
            {
                isChinese = false;
            }
        }

        // Either branch ends in UpdateButtonIcon and therefore a save, so even a first run writes
        // the language choice right away.
        if (isChinese)
        {
            SetAllWordsToChinese();
        }
        else
        {
            SetAllWordsToEnglish();
        }

        // Windows and macOS players, plus the macOS editor, show the ESC small-window hint; every
        // other platform, the Windows editor included, shows the tap-to-return dialogue hint
        // instead.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            DialogueExplainationText.SetActive(false);
            WindowSwitchExplainationText.SetActive(true);
        }
        else
        {
            DialogueExplainationText.SetActive(true);
            WindowSwitchExplainationText.SetActive(false);
        }
    }


    /// <summary>
    /// Each language's On and Off icon are driven by opposite values of isChinese, so exactly one
    /// icon per language is visible; the save at the end persists every switch immediately.
    /// </summary>
    public void UpdateButtonIcon()
    {
        EnOnIcon.enabled = !isChinese;
        EnOffIcon.enabled = isChinese;

        CnOnIcon.enabled = isChinese;
        CnOffIcon.enabled = !isChinese;

        Save();
    }

    /// <summary>
    /// Each label is reached through GetComponent&lt;TMP_Text&gt;, so every referenced object must
    /// carry a TMP_Text component or the assignment throws a NullReferenceException.
    /// </summary>
    public void SetAllWordsToChinese()
    {
        SettingText.GetComponent<TMP_Text>().text = "设置";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "* 鱼缸偶尔显示摸鱼语录, [点击屏幕] 返回时钟";
        WindowSwitchExplainationText.GetComponent<TMP_Text>().text = "* 按ESC键快速切换至小窗口";
        QuitText.GetComponent<TMP_Text>().text = "退出";
        ReturnText.GetComponent<TMP_Text>().text = "返回";
        ClockMenuTopText.GetComponent<TMP_Text>().text = "时钟";
        ClockMenuBotText.GetComponent<TMP_Text>().text = "时钟";
        LanguageMenuTopText.GetComponent<TMP_Text>().text = "语言";
        LanguageMenuBotText.GetComponent<TMP_Text>().text = "语言";
        FishMenuTopText.GetComponent<TMP_Text>().text = "小鱼";
        FishMenuBotText.GetComponent<TMP_Text>().text = "小鱼";
        DisplayMenuTopText.GetComponent<TMP_Text>().text = "显示";
        DisplayMenuBotText.GetComponent<TMP_Text>().text = "显示";
        TimeModeText.GetComponent<TMP_Text>().text = "时间制";
        Hour12Text.GetComponent<TMP_Text>().text = "12小时";
        Hour24Text.GetComponent<TMP_Text>().text = "24小时";
        FontText.GetComponent<TMP_Text>().text = "字体";
        MemeLangText.GetComponent<TMP_Text>().text = "语句";
        SystemLangText.GetComponent<TMP_Text>().text = "系统";
        clockText.GetComponent<TMP_Text>().text = "时钟";
        OpenText.GetComponent<TMP_Text>().text = "显示";
        HideText.GetComponent<TMP_Text>().text = "隐藏";
        MoreText.GetComponent<TMP_Text>().text = "更多";
        DateText.GetComponent<TMP_Text>().text = "日期";
        SecondText.GetComponent<TMP_Text>().text = "秒";
        WindowText.GetComponent<TMP_Text>().text = "窗口";
        SmallText.GetComponent<TMP_Text>().text = "小";
        MediumText.GetComponent<TMP_Text>().text = "中";
        LargeText.GetComponent<TMP_Text>().text = "大";

        // Must be set before UpdateButtonIcon, which reads this flag both for the icons and for
        // the value it saves.
        isChinese = true;
        UpdateButtonIcon();
    }

    /// <summary>
    /// Mirrors SetAllWordsToChinese label for label; a new label has to be added to both methods or
    /// it keeps the previous language's text.
    /// </summary>
    public void SetAllWordsToEnglish()
    {
        SettingText.GetComponent<TMP_Text>().text = "SETTING";
        DialogueExplainationText.GetComponent<TMP_Text>().text = "* [CLICK ON DIALOGUE], RETURN TO CLOCK";
        WindowSwitchExplainationText.GetComponent<TMP_Text>().text = "* PRESS ESC BUTTON WILL SWITCH TO SMALL WINDOWS";
        QuitText.GetComponent<TMP_Text>().text = "QUIT";
        ReturnText.GetComponent<TMP_Text>().text = "RETURN";
        ClockMenuTopText.GetComponent<TMP_Text>().text = "CLOCK";
        ClockMenuBotText.GetComponent<TMP_Text>().text = "CLOCK";
        LanguageMenuTopText.GetComponent<TMP_Text>().text = "LANGUAGE";
        LanguageMenuBotText.GetComponent<TMP_Text>().text = "LANGUAGE";
        FishMenuTopText.GetComponent<TMP_Text>().text = "FISH";
        FishMenuBotText.GetComponent<TMP_Text>().text = "FISH";
        DisplayMenuTopText.GetComponent<TMP_Text>().text = "DISPLAY";
        DisplayMenuBotText.GetComponent<TMP_Text>().text = "DISPLAY";
        TimeModeText.GetComponent<TMP_Text>().text = "TIME MODE";
        Hour12Text.GetComponent<TMP_Text>().text = "12-HOUR";
        Hour24Text.GetComponent<TMP_Text>().text = "24-HOUR";
        FontText.GetComponent<TMP_Text>().text = "FONT";
        MemeLangText.GetComponent<TMP_Text>().text = "DIALOGUE";
        SystemLangText.GetComponent<TMP_Text>().text = "SYSTEM";
        clockText.GetComponent<TMP_Text>().text = "CLOCK";
        OpenText.GetComponent<TMP_Text>().text = "SHOW";
        HideText.GetComponent<TMP_Text>().text = "HIDE";
        MoreText.GetComponent<TMP_Text>().text = "MORE";
        DateText.GetComponent<TMP_Text>().text = "DATE";
        SecondText.GetComponent<TMP_Text>().text = "SECOND";
        WindowText.GetComponent<TMP_Text>().text = "WINDOW";
        SmallText.GetComponent<TMP_Text>().text = "SMALL";
        // Reads HALF because the medium window option in Manager_WindowSize is half the display
        // size.
        MediumText.GetComponent<TMP_Text>().text = "HALF";
        LargeText.GetComponent<TMP_Text>().text = "LARGE";

        isChinese = false;
        UpdateButtonIcon();
    }


    /// <summary>
    /// Static accessor for the live flag, usable before or without a reference to this component.
    /// </summary>
    public static bool CurrentLanguageIsChinese()
    {
        return isChinese;
    }

    /// <summary>
    /// Copies the static flag into isChineseToSave first, since the saved data is built from that
    /// instance field.
    /// </summary>
    private void OnApplicationQuit()
    {
        isChineseToSave = isChinese;
        SaveSystem.SaveLanguageManager(this);
    }

    /// <summary>
    /// Same copy-then-save step as on quit, called after every language change via
    /// UpdateButtonIcon.
    /// </summary>
    private void Save()
    {
        isChineseToSave = isChinese;
        SaveSystem.SaveLanguageManager(this);
    }
}
