/*
 * Runs the settings panel and the first-run tips panel. The gear and close buttons only set
 * GameIsPaused and swap which button is visible; Update polls that flag every frame to drive the
 * menu animator and show or hide the menu content. The tips panel shows at start while the saved
 * needTips flag is true, which is the default when no save exists. Tips close when the OK button
 * sets closeTips or when tipsTimer reaches frozenTime, after which needTips is cleared and saved
 * so the tips do not return.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Setting : MonoBehaviour
{
    private Animator animator;
    private Animator beginnerAnimator;

    public bool GameIsPaused;
    public GameObject PauseMenuUI;
    public GameObject PauseMenuUIContent;
    public GameObject TipsMenuUI;
    public GameObject PrivacyPolicyMenuUI;
    public GameObject TipsMenuUIContent;

    public Button SettingButton;
    public Button CloseButton;
    public Button QuitApplicationButton;

    private float tipsTimer;

    /// <summary>
    /// Persisted; true shows the tips at start, and it is cleared and saved once the tips close.
    /// </summary>
    public bool needTips;

    /// <summary>
    /// Seconds the tips wait before closing on their own, compared with the floored tipsTimer.
    /// </summary>
    private float frozenTime = 20f;

    private bool closeTips;
    private bool agreePolicy;

    public GameObject TipsText;
    public GameObject TipsSettingText;
    public GameObject TipsSoundText;
    public GameObject TipsDialogueText;
    public GameObject TipsKnownText;


    private void Start()
    {
        animator = PauseMenuUI.GetComponent<Animator>();
        beginnerAnimator = TipsMenuUI.GetComponent<Animator>();

        // Close starts hidden; OpenSetting and CloseSetting always show exactly one of the gear
        // and close buttons.
        CloseButton.gameObject.SetActive(false);

        if (PauseMenuUIContent.activeSelf == true)
        {
            PauseMenuUIContent.SetActive(false);
        }

        SettingButton.onClick.AddListener(OpenSetting);
        CloseButton.onClick.AddListener(CloseSetting);
        QuitApplicationButton.onClick.AddListener(QuitSetting);

        // No saved data means a first run, so tips are turned on.
        SettingManagerData data = SaveSystem.LoadSettingManager();

        if (data != null)
        {
            needTips = data.needTips;
        }
        else
        {
            needTips = true;
        }

        // Tips text follows the system language only, not the language chosen in Manager_Language.
        TipsTextAdjust();
        PrivacyPolicyMenuUI.SetActive(false);
        TipsMenuUI.SetActive(false);

        if (needTips)
        {
            TipsMenuUI.SetActive(true);
            // The tips animator stays off while the tips are showing; Update re-enables it when
            // the tips close, 1.01 s before the panel is deactivated.
            beginnerAnimator.enabled = false;
        }
        else
        {
            TipsMenuUI.SetActive(false);
        }
    }

    private void TipsTextAdjust()
    {
        if (SystemLanguageIsCN())
        {
            TipsText.GetComponent<TMP_Text>().text = "提示";
            TipsSettingText.GetComponent<TMP_Text>().text = "点击左下齿轮, 进入设置界面";
            TipsSoundText.GetComponent<TMP_Text>().text = "点击小喇叭, 打开背景白噪音";
            TipsDialogueText.GetComponent<TMP_Text>().text = "语录随机出现, 点击返回时钟";
            TipsKnownText.GetComponent<TMP_Text>().text = "好的";
        }
        else
        {
            TipsText.GetComponent<TMP_Text>().text = "TIPS";
            TipsSettingText.GetComponent<TMP_Text>().text = "CLICK GEAR ICON ON THE BOTTOM LEFT TO OPEN SETTING";
            TipsSoundText.GetComponent<TMP_Text>().text = "CLICK THE SPEAKER TO OPEN WATER WHITE NOISE";
            TipsDialogueText.GetComponent<TMP_Text>().text = "DIALOGUE APPEAR RANDOMLY, CLICK ON IT TO RETURN TO CLOCK";
            TipsKnownText.GetComponent<TMP_Text>().text = "OK";
        }
    }

    private bool SystemLanguageIsCN()
    {
        return Application.systemLanguage == SystemLanguage.Chinese ||
               Application.systemLanguage == SystemLanguage.ChineseSimplified ||
               Application.systemLanguage == SystemLanguage.ChineseTraditional;
    }

    private void Update()
    {
        // Mirrors GameIsPaused into the "clicked" animator parameter each frame, but only while
        // the menu object is active.
        if (PauseMenuUI.activeSelf)
        {
            animator.SetBool("clicked", GameIsPaused);
        }

        // Polled every frame; Pause only acts when the content is hidden, and Resume only when it
        // is shown.
        if (!GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }


        // Example: Mathf.Floor(tipsTimer) == 20 holds for tipsTimer in [20, 21), so the tips close
        // on the first frame past 20 s; needTips then becomes false, so the branch fires once.
        if ((needTips && closeTips) || (needTips && Mathf.Floor(tipsTimer) == frozenTime))
        {
            beginnerAnimator.enabled = true;
            tipsTimer = 0f;
            // Cleared before Save so the stored value keeps the tips from showing on the next
            // launch.
            needTips = false;
            TipsMenuUIContent.SetActive(false);
            CloseTipsMenu();
            Save();
        }
        else
        {
            if (needTips && agreePolicy)
            {
                // The timer advances only while tips are pending and agreePolicy is true.
                tipsTimer += Time.deltaTime;
            }
        }
    }

    private void CloseTipsMenu()
    {
        if (TipsMenuUI.activeSelf)
        {
            StartCoroutine(CloseTipsMenuUI());
        }
    }

    private IEnumerator CloseTipsMenuUI()
    {
        // The tips object stays active for 1.01 s after closing starts before it is deactivated.
        yield return new WaitForSeconds(1.01f);
        TipsMenuUI.SetActive(false);
    }

    public void OpenSetting()
    {
        GameIsPaused = true;
        CloseButton.gameObject.SetActive(true);
        SettingButton.gameObject.SetActive(false);
    }

    public void CloseSetting()
    {
        GameIsPaused = false;
        CloseButton.gameObject.SetActive(false);
        SettingButton.gameObject.SetActive(true);
    }

    private void Resume()
    {
        if (PauseMenuUIContent.activeSelf)
        {
            StartCoroutine(ClosePauseMenuUI());
        }
    }

    private IEnumerator ClosePauseMenuUI()
    {
        // Content is hidden 0.012 s after GameIsPaused turns false.
        yield return new WaitForSeconds(0.012f);
        PauseMenuUIContent.SetActive(false);
    }

    private void Pause()
    {
        if (!PauseMenuUIContent.activeSelf)
        {
            PauseMenuUIContent.SetActive(true);
        }
    }

    /// <summary>
    /// Only sets a flag; Update closes the tips on its next run.
    /// </summary>
    public void OnCloseTipsButtonPress()
    {
        closeTips = true;
    }

    private void OnApplicationQuit()
    {
        // Saves this component; needTips is the field read back as SettingManagerData.needTips at
        // start.
        SaveSystem.SaveSettingManager(this);
    }

    private void Save()
    {
        SaveSystem.SaveSettingManager(this);
    }

    /// <summary>
    /// Application.Quit has no effect when running in the Unity editor.
    /// </summary>
    public void QuitSetting()
    {
        Application.Quit();
    }
}
