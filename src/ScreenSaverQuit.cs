/*
 * Watches for mouse movement and the space key. Movement shows a tip box for about five seconds,
 * and space quits the application.
 */
using System;
using UnityEngine;

public class ScreenSaverQuit : MonoBehaviour
{
    private Vector3 prevMousePos;
    private int targetSecond = -1;
    public GameObject Tipbox;
    private DateTime currentTime;
    private int second;
    private bool showTip;

    void Start()
    {
        prevMousePos = Input.mousePosition;
        Tipbox.SetActive(false);
    }

    void Update()
    {
        currentTime = DateTime.Now;
        second = currentTime.Second;

        // Hides the tip once the wall-clock second reaches the target. A target of -1 never
        // matches, so nothing happens while no tip is pending.
        if (second == targetSecond)
        {
            showTip = false;
            targetSecond = -1;
            Tipbox.SetActive(false);
        }

        Vector3 currMousePos = Input.mousePosition;

        // The 0.1 threshold ignores tiny jitter. Each qualifying move restarts the five-second
        // window.
        if (Vector3.Distance(prevMousePos, currMousePos) > 0.1f)
        {
            prevMousePos = currMousePos;
            showTip = true;
            // Wraps within the minute: at second 57 the target is (57 + 5) % 60 = 2.
            targetSecond = (second + 5) % 60;
            Tipbox.SetActive(true);
        }

        if (Input.GetKeyDown("space"))
        {
            QuitSetting();
        }

    }

    public void QuitSetting()
    {
        Application.Quit();
    }
}
