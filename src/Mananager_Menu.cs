/*
 * Switches the settings menu between four sections: clock, language, display and fish. Each
 * section has a top panel, a bottom panel and a content object. Opening a section activates its
 * top panel and content and hides its bottom panel, while the other three get the reverse, so
 * exactly one section is open at a time. Start opens the clock section.
 */
using UnityEngine;

public class Mananager_Menu : MonoBehaviour
{
    public GameObject ClockPanelTop;
    public GameObject LanguagePanelTop;
    public GameObject DisplayPanelTop;
    public GameObject FishPanelTop;
    public GameObject ClockPanelBot;
    public GameObject LanguagePanelBot;
    public GameObject DisplayPanelBot;
    public GameObject FishPanelBot;
    
    public GameObject ClockContent;
    public GameObject LanguageContent;
    public GameObject DisplayContent;
    public GameObject FishContent;

    private void Start()
    {
        OpenClockMenu();
    }


    public void OpenClockMenu()
    {
        MoveClockToTop(true);
        MoveLanguageToTop(false);
        MoveDisplayToTop(false);
        MoveFishToTop(false);
    }

    public void OpenLanguageMenu()
    {
        MoveClockToTop(false);
        MoveLanguageToTop(true);
        MoveDisplayToTop(false);
        MoveFishToTop(false);
    }

    public void OpenDisplayMenu()
    {
        MoveClockToTop(false);
        MoveLanguageToTop(false);
        MoveDisplayToTop(true);
        MoveFishToTop(false);
    }

    public void OpenFishMenu()
    {
        MoveClockToTop(false);
        MoveLanguageToTop(false);
        MoveDisplayToTop(false);
        MoveFishToTop(true);
    }

    /// <summary>
    /// isUp true shows the top panel and content and hides the bottom panel; false does the
    /// reverse. The other three Move methods follow the same pattern.
    /// </summary>
    private void MoveClockToTop(bool isUp)
    {
        ClockPanelTop.SetActive(isUp);
        ClockPanelBot.SetActive(!isUp);
        ClockContent.SetActive(isUp);
    }

    private void MoveLanguageToTop(bool isUp)
    {
        LanguagePanelTop.SetActive(isUp);
        LanguagePanelBot.SetActive(!isUp);
        LanguageContent.SetActive(isUp);
    }
    
    private void MoveDisplayToTop(bool isUp)
    {
        DisplayPanelTop.SetActive(isUp);
        DisplayPanelBot.SetActive(!isUp);
        DisplayContent.SetActive(isUp);
    }
    
    private void MoveFishToTop(bool isUp)
    {
        FishPanelTop.SetActive(isUp);
        FishPanelBot.SetActive(!isUp);
        FishContent.SetActive(isUp);
    }
}
