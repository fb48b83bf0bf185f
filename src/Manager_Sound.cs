/*
 * Keeps a single mute toggle. Start loads isMuted from the save, muting on first install, then
 * shows the matching icon and applies the flag through AudioListener.pause, which pauses all
 * audio. The button flips the flag and the pause together; UpdateButtonIcon also saves, so startup
 * and every toggle are persisted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Sound : MonoBehaviour
{
    [SerializeField] private Image SoundOnIcon;

    [SerializeField] private Image SoundOffIcon;

    public bool isMuted;

    private void Start()
    {
        SoundManagerData data = SaveSystem.LoadSoundManager();

        if (data != null)
        {
            isMuted = data.isMuted;
        }
        else //如果是第一次安装,设置为关闭
        {
            isMuted = true;
        }

        UpdateButtonIcon();
        AudioListener.pause = isMuted;
    }

    public void UpdateButtonIcon()
    {
        if (!isMuted)
        {
            SoundOnIcon.enabled = true;
            SoundOffIcon.enabled = false;
        }
        else
        {
            SoundOnIcon.enabled = false;
            SoundOffIcon.enabled = true;
        }

        SaveSystem.SaveSoundManager(this);
    }

    public void OnButtonPress()
    {
        if (!isMuted)
        {
            isMuted = true;
            AudioListener.pause = true;
        }
        else
        {
            isMuted = false;
            AudioListener.pause = false;
        }

        UpdateButtonIcon();
    }

    private void OnApplicationQuit()
    {
        SaveSystem.SaveSoundManager(this);
    }
}
