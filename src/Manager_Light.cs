/*
 * Lights the scene by the local clock hour. Start snaps the global, stone and fish 2D lights, the
 * grass tint and the day/night backgrounds straight to the values for the current hour. Each
 * FixedUpdate re-reads the hour and, while the stone light is not yet at that period's target,
 * advances the shared currentTime and interpolates all four values over lightChangePeriod seconds.
 * When every value reaches its end point, the backgrounds swap and currentTime resets to zero for
 * the next fade.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class Manager_Light : MonoBehaviour
{
    public Light2D lightGlobal;
    public Light2D StoneLayerLight;
    public Light2D FishLayerLight;
    public GameObject grassBackground;
    private SpriteRenderer grassSprite;
    private float currentTime;
    private DateTime currentDayTime;
    public GameObject dayBackground;
    public GameObject nightBackground;
    /// <summary>
    /// Seconds a full day-to-night or night-to-day fade takes; currentTime divided by this is the
    /// interpolation t.
    /// </summary>
    float lightChangePeriod = 60.0f;
    /// <summary>
    /// Grey level of the grass tint at night; day uses full white (1.0).
    /// </summary>
    float nightLightRGB = 0.667f;
    float dayLightRGB = 1.0f;

    private DateTime timeNow;
    private int hour;

    #region Unity生命周期函数

    /// <summary>
    /// Start applies end values with no fade, so the first FixedUpdate finds the stone light
    /// already at its target and skips interpolation.
    /// </summary>
    void Start()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;

        grassSprite = grassBackground.GetComponent<SpriteRenderer>();

        // When the hour counts as neither day nor night for TimerHelper, neither block runs and
        // the lights keep their scene values.
        if (TimerHelper.IsDayTime(hour))
        {
            lightGlobal.intensity = 0.7f;
            StoneLayerLight.intensity = 0f;
            FishLayerLight.intensity = 0f;
            grassSprite.color = new Color(dayLightRGB, dayLightRGB, dayLightRGB, 1f);
            dayBackground.SetActive(true);
            nightBackground.SetActive(false);
        }

        if (TimerHelper.IsNightTime(hour))
        {
            lightGlobal.intensity = 0.1f;
            StoneLayerLight.intensity = 0.8f;
            FishLayerLight.intensity = 0.3f;
            grassSprite.color = new Color(nightLightRGB, nightLightRGB, nightLightRGB, 1f);

            nightBackground.SetActive(true);
            dayBackground.SetActive(false);
        }
    }

    private void FixedUpdate()
    {
        timeNow = DateTime.Now;
        hour = timeNow.Hour;

        if (TimerHelper.IsNightTime(hour))
        {
            // The stone light's intensity doubles as the fade-in-progress flag: the fade runs
            // until it is exactly 0.8, which Mathf.Lerp returns once t is clamped at 1.
            if (StoneLayerLight.intensity != 0.8f)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step
                // the 60 s fade takes 3000 steps.
                currentTime += Time.deltaTime;

                // Example: currentTime 30 gives t 0.5, so stone 0.4, fish 0.15, global 0.4 and
                // grass about 0.834.
                float stoneLightIntensity = Mathf.Lerp(0f, 0.8f, currentTime / lightChangePeriod);
                float fishLightIntensity = Mathf.Lerp(0f, 0.3f, currentTime / lightChangePeriod);
                StoneLayerLight.intensity = stoneLightIntensity;
                FishLayerLight.intensity = fishLightIntensity;

                lightGlobal.intensity = Mathf.Lerp(0.7f, 0.1f, currentTime / lightChangePeriod);
                float grassBackgroundRGB = Mathf.Lerp(dayLightRGB, nightLightRGB, currentTime / lightChangePeriod);
                grassSprite.color = new Color(grassBackgroundRGB, grassBackgroundRGB, grassBackgroundRGB, 1f);

                // The finish check only holds once the lerp clamps at t >= 1, so the
                // backgrounds swap and the timer resets at the end of the fade.
                if (NightLightChangeFinish(grassBackgroundRGB))
                {
                    currentTime = 0f;
                    dayBackground.SetActive(false);
                    nightBackground.SetActive(true);
                }
            }
        }

        if (TimerHelper.IsDayTime(hour))
        {
            // Runs until the stone light reaches exactly 0, which Mathf.Lerp returns once t clamps
            // at 1.
            if (StoneLayerLight.intensity != 0f)
            {
                currentTime += Time.deltaTime;

                float stoneLightIntensity = Mathf.Lerp(0.8f, 0f, currentTime / lightChangePeriod);
                float fishLightIntensity = Mathf.Lerp(0.3f, 0f, currentTime / lightChangePeriod);
                StoneLayerLight.intensity = stoneLightIntensity;
                FishLayerLight.intensity = fishLightIntensity;

                lightGlobal.intensity = Mathf.Lerp(0.1f, 0.7f, currentTime / lightChangePeriod);

                // Grass brightens from 0.667 back to 1.0; at t 0.5 it is about 0.834.
                float grassBackgroundRGB = Mathf.Lerp(nightLightRGB, dayLightRGB, currentTime / lightChangePeriod);
                grassSprite.color = new Color(grassBackgroundRGB, grassBackgroundRGB, grassBackgroundRGB, 1f);

                if (DayLightChangeFinish(grassBackgroundRGB))
                {
                    currentTime = 0f;
                    dayBackground.SetActive(true);
                    nightBackground.SetActive(false);
                }
            }
        }
    }

    #endregion

    #region 夜晚日光切换计算函数

    /// <summary>
    /// The night global light is checked within 0.001, as 0.7 + (0.1 - 0.7) lands just off 0.1f;
    /// every other target is checked with ==, which only succeeds on the exact values Mathf.Lerp
    /// returns once its t is clamped at 1.
    /// </summary>
    private bool NightLightChangeFinish(float currentRGBValue)
    {
        return Mathf.Abs(lightGlobal.intensity - 0.1f) <= 0.001f && StoneLayerLight.intensity == 0.8f &&
               FishLayerLight.intensity == 0.3f && currentRGBValue == nightLightRGB;
    }

    /// <summary>
    /// Counterpart of NightLightChangeFinish; true only once all four day targets are reached,
    /// which resets the timer and shows the day background.
    /// </summary>
    private bool DayLightChangeFinish(float currentRGBValue)
    {
        return lightGlobal.intensity == 0.7f && StoneLayerLight.intensity == 0f &&
               FishLayerLight.intensity == 0f && currentRGBValue == dayLightRGB;
    }

    private bool IsNightTime()
    {
        return (currentDayTime.Hour >= 18 && currentDayTime.Hour <= 24) ||
               (currentDayTime.Hour >= 0 && currentDayTime.Hour < 6);
    }

    private bool IsDayTime()
    {
        return currentDayTime.Hour > 6 && currentDayTime.Hour < 18;
    }

    #endregion
}
