using UnityEngine;

public class ObjectScaling : MonoBehaviour
{
    private Transform objectTransform;
    // Start is called before the first frame update
    void Start()
    {
        objectTransform = transform; // takes the transform component of the object
        float objectScale = ScreenHelper.GetObjectScale(); // find out the scale for object
        // Multiplies the authored scale by one factor on every axis, so the object's proportions
        // are kept.
        Vector3 tmpVec = objectTransform.localScale;
        tmpVec.x *= objectScale;
        tmpVec.y *= objectScale;
        tmpVec.z *= objectScale;
        objectTransform.localScale = tmpVec;
    }
}
