/*
 * Wraps two native libTitlebar calls that show or hide the window title bar, exposing them as
 * instance methods for Unity events and discarding their results.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Scripting;
using System.Runtime.InteropServices;

public class Mac_HideMenuBar : MonoBehaviour
{
    [DllImport("libTitlebar")]
    public static extern int ShowTitleBar();
    [DllImport("libTitlebar")]
    public static extern int HideTitleBar();

    public void OnShowTitleBar()
    {
        ShowTitleBar();
    }

    public void OnHideTitleBar()
    {
        HideTitleBar();
    }
}
