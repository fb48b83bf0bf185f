/*
 * Shows one of six crab objects at a time and swaps to a different random crab at randomly
 * scheduled wall-clock minutes. Start hides all six and schedules the first swap. Each Update
 * reads the current minute and asks minuteTimer whether it matches the schedule. On a match,
 * minuteTimer sets the next swap minute and pickCrab shows the new crab while hiding the other
 * five.
 */
using UnityEngine;

public class Manager_Crab : MonoBehaviour
{
    /**
    * Six crabs
    */
    [SerializeField] private GameObject crab1;
    [SerializeField] private GameObject crab2;
    [SerializeField] private GameObject crab3;
    [SerializeField] private GameObject crab4;
    [SerializeField] private GameObject crab5;
    [SerializeField] private GameObject crab6;

    // Timer
    private System.DateTime currentTime;
    private int minute;
    private int frozenMinute;

    /// <summary>
    /// -1 means no crab has been shown yet, so the first pick may be any of the six.
    /// </summary>
    private int prevPickedNum = -1;

    void Start()
    {
        currentTime = System.DateTime.Now;
        minute = currentTime.Minute;
        // The integer Random.Range excludes its max, so the first swap comes 3, 4 or 5 minutes
        // out; modulo wraps past the hour, e.g. minute 58 + 4 = 62 becomes 2.
        frozenMinute = (minute + UnityEngine.Random.Range(3, 6)) % 60;

        for (int i = 1; i <= 6; i++)
        {
            SetCrabDie(i);
        }
    }

    void Update()
    {
        currentTime = System.DateTime.Now;
        minute = currentTime.Minute;
        if (minuteTimer())
        {
            pickCrab();
        }
    }
    /**
     * Pick a new crab
     */
    void pickCrab()
    {
        int pickedNum = UnityEngine.Random.Range(1, 7);
        // Rerolls until the pick differs from the previous crab, so two swaps in a row never show
        // the same one.
        while (prevPickedNum != -1 && pickedNum == prevPickedNum)
        {
            pickedNum = UnityEngine.Random.Range(1, 7);
        }
        SetCrabAlive(pickedNum);
        for (int i = 1; i <= 6; i++)
        {
            if (i != pickedNum)
            {
                SetCrabDie(i);
            }
        }
        prevPickedNum = pickedNum;
    }

    void SetCrabAlive(int pickedNum)
    {
        // Numbers outside 1 to 6 match no case and change nothing.
        switch (pickedNum)
        {
            case 1: crab1.SetActive(true); break;
            case 2: crab2.SetActive(true); break;
            case 3: crab3.SetActive(true); break;
            case 4: crab4.SetActive(true); break;
            case 5: crab5.SetActive(true); break;
            case 6: crab6.SetActive(true); break;
        }

    }

    void SetCrabDie(int pickedNum)
    {
        switch (pickedNum)
        {
            case 1: crab1.SetActive(false); break;
            case 2: crab2.SetActive(false); break;
            case 3: crab3.SetActive(false); break;
            case 4: crab4.SetActive(false); break;
            case 5: crab5.SetActive(false); break;
            case 6: crab6.SetActive(false); break;
        }

    }

    // Check if it's time to change, if change is activated, return true; otherwise return false.
    bool minuteTimer()
    {
        // Only an exact minute match counts; reassigning frozenMinute at once stops later frames
        // in that same minute from firing again. The next gap is 10 to 14 minutes, e.g. (55 + 12)
        // % 60 = 7.
        bool timeToChange = (minute == frozenMinute);
        if (timeToChange)
        {
            // When time to change, assign next frozenMinute.
            frozenMinute = (minute + UnityEngine.Random.Range(10, 15)) % 60;
        }
        return timeToChange;
    }
}
