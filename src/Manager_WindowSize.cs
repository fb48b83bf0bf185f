/*
 * Sizes the window as a fraction of the display it is on: small is a third, medium half, and large
 * fills the display as a borderless full-screen window. Start reads the display size once,
 * restores the saved choice (medium by default) and applies it. Each Set method raises exactly one
 * flag, resizes, refreshes the three icon pairs and saves. Update watches for outside resolution
 * changes to resync the flags when the width matches a fraction, and holding Escape forces the
 * small size.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_WindowSize : MonoBehaviour
{
    [SerializeField] private Image SmallOnIcon;

    [SerializeField] private Image SmallOffIcon;

    [SerializeField] private Image MediumOnIcon;

    [SerializeField] private Image MediumOffIcon;

    [SerializeField] private Image LargeOnIcon;

    [SerializeField] private Image LargeOffIcon;


    /// <summary>
    /// After any Set call exactly one of these is true; Start falls back to medium when the saved
    /// data has neither small nor large set.
    /// </summary>
    public bool isSmallWindow;
    public bool isMediumWindow;
    public bool isLargeWindow;
    /// <summary>
    /// Captured once in Start from Screen.mainWindowDisplayInfo; every window size is derived from
    /// these values.
    /// </summary>
    private float playerScreenWidth;
    private float playerScreenHeight;
    DisplayInfo mainWindowInfo;

    private Vector2 resolution;

    private void Awake()
    {
        // Awake records the starting size so Update has a baseline on its first frame.
        resolution = new Vector2(Screen.width, Screen.height);
    }

    private void Start()
    {
        WindowManagerData data = SaveSystem.LoadWindowSizeManager();

        if (data != null)
        {
            isLargeWindow = data.isLargeWindow;
            isMediumWindow = data.isMediumWindow;
            isSmallWindow = data.isSmallWindow;
        }
        else
        {
            isLargeWindow = false;
            isMediumWindow = true;
            isSmallWindow = false;
        }

        mainWindowInfo = Screen.mainWindowDisplayInfo;
        playerScreenHeight = mainWindowInfo.height;
        playerScreenWidth = mainWindowInfo.width;

        //执行
        if (isSmallWindow)
        {
            SetSmallWindow();
        }
        else if (isLargeWindow)
        {
            SetLargeWindow();
        }
        else //isMediumWindow
        {
            SetMediumWindow();
        }

        UpdateButtonIcon();
    }

    private void Update()
    {
        // Only exact width matches resync; on a 1920-wide display, 960 selects medium, 640 small
        // and 1920 large, and any other width leaves the flags unchanged.
        if (resolution.x != Screen.width || resolution.y != Screen.height)
        {
            resolution.x = Screen.width;
            resolution.y = Screen.height;
            
            // SetMediumWindow requests the same size again and saves the choice.
            if (resolution.x == playerScreenWidth / 2f)
            {
                SetMediumWindow();
            }
            else if (resolution.x == playerScreenWidth / 3f)
            {
                SetSmallWindow();
            }
            else if (resolution.x == playerScreenWidth)
            {
                SetLargeWindow();
            }
        }

        // GetKey is true on every frame Escape is held, so the small window is set and saved on
        // each of those frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            SetSmallWindow();
        }

        // Refreshed every frame, so the check above reacts on the first frame a new size appears.
        resolution = new Vector2(Screen.width, Screen.height);
    }

    private void UpdateButtonIcon()
    {
        UpdateSmallButtonIcon();
        UpdateMediumButtonIcon();
        UpdateLargeButtonIcon();
    }

    public void UpdateSmallButtonIcon()
    {
        if (isSmallWindow)
        {
            SmallOnIcon.enabled = true;
            SmallOffIcon.enabled = false;
        }
        else
        {
            SmallOnIcon.enabled = false;
            SmallOffIcon.enabled = true;
        }
    }

    public void UpdateMediumButtonIcon()
    {
        if (isMediumWindow)
        {
            MediumOnIcon.enabled = true;
            MediumOffIcon.enabled = false;
        }
        else
        {
            MediumOnIcon.enabled = false;
            MediumOffIcon.enabled = true;
        }
    }

    public void UpdateLargeButtonIcon()
    {
        if (isLargeWindow)
        {
            LargeOnIcon.enabled = true;
            LargeOffIcon.enabled = false;
        }
        else
        {
            LargeOnIcon.enabled = false;
            LargeOffIcon.enabled = true;
        }
    }

    public void SetSmallWindow()
    {
        isSmallWindow = true;
        isMediumWindow = false;
        isLargeWindow = false;
        // Example: a 1920×1080 display gives 640×360; the int cast truncates, so 1366 wide gives
        // 455.
        Screen.SetResolution((int)(playerScreenWidth / 3f),
            (int)(playerScreenHeight / 3f), FullScreenMode.Windowed);
        UpdateButtonIcon();
        Save();
    }

    

    public void SetMediumWindow()
    {
        isSmallWindow = false;
        isMediumWindow = true;
        isLargeWindow = false;
        // Example: a 1920×1080 display gives 960×540.
        Screen.SetResolution((int)(playerScreenWidth / 2f),
            (int)(playerScreenHeight / 2f), FullScreenMode.Windowed);
        UpdateButtonIcon();
        Save();
    }

    public void SetLargeWindow()
    {
        isSmallWindow = false;
        isMediumWindow = false;
        isLargeWindow = true;
        // Unlike the two windowed sizes, large uses FullScreenWindow at the full display size.
        Screen.SetResolution((int)playerScreenWidth,
            (int)playerScreenHeight, FullScreenMode.FullScreenWindow);
        UpdateButtonIcon();
        Save();
    }

    private void OnApplicationQuit()
    {
        SaveSystem.SaveWindowSizeManager(this);
    }

    private void Save()
    {
        SaveSystem.SaveWindowSizeManager(this);
    }
}
