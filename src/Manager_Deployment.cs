using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager_Deployment : MonoBehaviour
{
    private bool _maximized;
    public Vector2Int defaultWindowSize;
    public Vector2Int borderSize;

    private void Start()
    {
        // -1 equals SleepTimeout.NeverSleep, keeping the display awake while running.
        Screen.sleepTimeout = -1;
    }

    private Vector2 _deltaValue = Vector2.zero;
    private void Update()
    {
    }
}
