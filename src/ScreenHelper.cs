using UnityEngine;

/* provide some useful information about screen size, including device height, width,
 * ratio between device size and editor size, etc.
*/
public static class ScreenHelper
{
    // full available camera size
    public static float orthographicSize = Camera.main.orthographicSize;
    // Height visible within Camera.
    public static float screenHeight = orthographicSize * 2f;
    // Visible width within Camera
    public static float screenWidth = screenHeight * Screen.width / Screen.height;
    // the original 16:9 ratio in Editor will always remain.
    public static float ratio_16_9 = (16f/9);
    // base height for 16:9 aspect ratio
    public static float originHeight = 10f;
    // base width for 16:9 aspect ratio
    public static float originWidth = originHeight * ratio_16_9; //17.78

    // Returns the  height visible within Camera.
    public static float GetScreenHeight()
    {
        // These values are computed once, when the class is first used, so a later resize or
        // camera change is not reflected.
        return screenHeight;
    }

    // Returns the visible width within Camera
    public static float GetScreenWidth()
    {
        return screenWidth;
    }

    /*
    * The repeatable range between treasure chests in X axis, scaled by the screen width.
    * At the original 16:9 width, it is 3.
    */
    public static float GetXSlopeRange()
    {
        // At 16:9 the width is 17.78, giving 3; on a 4:3 screen the width is 13.33, giving 2.25.
        return screenWidth * (3 / originWidth);
    }

    /*
    * The repeatable range between treasure chests in Y axis, scaled by the screen height.
    * At the original height, it is 1.
    */
    public static float GetYSlopeRange()
    {
        return screenHeight * (1 / originHeight);
    }
    /*
    * The max range before treasure chests got repeated in X axis, which is 6.
    */
    public static float GetXShockedMaxSlopeRange()
    {
        return originWidth * (6 / originWidth);
    }
    /* 
   * Min range before treasure chests start repeating in X axis, which is 4.
   */
    public static float GetXShockedMinSlopeRange()
    {
        return originWidth * (4 / originWidth);
    }
    /// <summary>
    /// originWidth cancels out, so this is always 2 whatever the screen size.
    /// </summary>
    public static float GetXCrabShockedMaxSlopeRange()
    {
        return originWidth * (2 / originWidth);
    }
    /// <summary>
    /// Always 1, for the same reason.
    /// </summary>
    public static float GetXCrabShockedMinSlopeRange()
    {
        return originWidth * (1 / originWidth);
    }
    public static float GetCrabPosition(float inputVal)
    {
        // Maps an X position authored for the 17.78-wide view onto the current width; e.g. 5
        // becomes 3.75 at 4:3.
        return screenWidth * (inputVal / ScreenHelper.originWidth);
    }
    // Generate normalized scale factor for an object based on screen size
    public static float GetObjectScale()
    {
        // Uses the smaller visible side, so a 9:16 portrait screen (height 10, width 5.625) scales
        // by 0.5625.
        return Mathf.Min(screenHeight, screenWidth) * (1 / originHeight);
    }
    public static float GetTimerObjectScale()
    {
        // Follows width only; e.g. 1.2 at 16:9 and about 0.9 at 4:3.
        return screenWidth * (1.2f / originWidth);
    }
}
