using UnityEngine;

public class TimerObjectScaling : MonoBehaviour
{
    private Transform objectTransform;
    void Start()
    {
        this.objectTransform = transform; // takes the transform component of the object
        float objectScale = ScreenHelper.GetTimerObjectScale(); // find out the scale for object
        // Uses the width-only timer factor rather than GetObjectScale, so the clock follows screen
        // width.
        Vector3 tmpVec = objectTransform.localScale;
        tmpVec.x *= objectScale;
        tmpVec.y *= objectScale;
        tmpVec.z *= objectScale;
        objectTransform.localScale = tmpVec;
    }
}
