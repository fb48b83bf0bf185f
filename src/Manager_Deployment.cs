/*
 * A MonoBehaviour that sets Screen.sleepTimeout to NeverSleep in Start. It also carries
 * inspector-set window and border sizes, and its Update has no body.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager_Deployment : MonoBehaviour
{
    private bool _maximized;
    public Vector2Int defaultWindowSize;
    public Vector2Int borderSize;

    private void Start()
    {
        // Keeps the display awake while running.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private Vector2 _deltaValue = Vector2.zero;
    private void Update()
    {
    }
}
