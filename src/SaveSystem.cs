/*
 * Stores and restores each manager's settings as one file per manager under
 * Application.persistentDataPath. Every Save method copies the manager's public fields into a
 * small serializable data object and writes it with BinaryFormatter. Every Load method returns
 * that object, or null when the file is absent, and the caller then falls back to its own
 * defaults. The Load methods for sound, settings and clock also log an error when the file is
 * missing, while the other four return null without logging. The data classes at the end of the
 * file define exactly which fields are persisted for settings, sound and window size.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveSystem
{
    public static void SaveDisplayManager(Manager_Display displayManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // FileMode.Create makes the file if it is missing and truncates it if it exists, so each
        // save fully replaces the previous one.
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/displayManager.data", FileMode.Create);

        // we use a class to finish all data
        DisplayManagerData data = new DisplayManagerData(displayManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    /// <summary>
    /// Returns null when no file has been written yet, for example on first launch, so callers must
    /// handle null.
    /// </summary>
    public static DisplayManagerData LoadDisplayManager()
    {
        string path = Application.persistentDataPath + "/displayManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            // Using as instead of a cast yields null if the file holds an object of another type.
            // A corrupt stream still throws from Deserialize.
            DisplayManagerData data = binaryFormatter.Deserialize(fileStream) as DisplayManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            return null;
        }
    }

    public static void SaveLanguageManager(Manager_Language languageManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/languageManager.data", FileMode.Create);

        LanguageManagerData data = new LanguageManagerData(languageManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static LanguageManagerData LoadLanguageManager()
    {
        string path = Application.persistentDataPath + "/languageManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            LanguageManagerData data = binaryFormatter.Deserialize(fileStream) as LanguageManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            return null;
        }
    }

    public static void SaveWindowSizeManager(Manager_WindowSize windowSizeManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/windowSizeManager.data", FileMode.Create);

        // we use a class to finish all data
        WindowManagerData data = new WindowManagerData(windowSizeManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static WindowManagerData LoadWindowSizeManager()
    {
        string path = Application.persistentDataPath + "/windowSizeManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            WindowManagerData data = binaryFormatter.Deserialize(fileStream) as WindowManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            return null;
        }
    }

    public static void SaveFishManager(Manager_Fish fishManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/fishManager.data", FileMode.Create);

        // we use a class to finish all data
        FishManagerData data = new FishManagerData(fishManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static FishManagerData LoadFishManager()
    {
        string path = Application.persistentDataPath + "/fishManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            FishManagerData data = binaryFormatter.Deserialize(fileStream) as FishManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            return null;
        }
    }

    public static void SaveSoundManager(Manager_Sound soundManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/soundManager.data", FileMode.Create);

        // we use a class to finish all data
        SoundManagerData data = new SoundManagerData(soundManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static SoundManagerData LoadSoundManager()
    {
        string path = Application.persistentDataPath + "/soundManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            SoundManagerData data = binaryFormatter.Deserialize(fileStream) as SoundManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            // Besides returning null, this load logs an error when the file is missing, which also
            // happens on a normal first launch.
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }

    public static void SaveSettingManager(Manager_Setting settingManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/settingManager.data", FileMode.Create);

        // we use a class to finish all data
        SettingManagerData data = new SettingManagerData(settingManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public static SettingManagerData LoadSettingManager()
    {
        string path = Application.persistentDataPath + "/settingManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            SettingManagerData data = binaryFormatter.Deserialize(fileStream) as SettingManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }
    
        /// <summary>
        /// Called by Manager_Clock after each seconds or date toggle and on application quit. The
        /// data object captures the manager's fields at that moment.
        /// </summary>
        public static void SaveClockManager(Manager_Clock clockManager)
    {
        // we first arrange the formatter
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/clockManager.data", FileMode.Create);

        // we use a class to finish all data
        ClockManagerData data = new ClockManagerData(clockManager);

        // serialize and close the file stream
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    /// <summary>
    /// Manager_Clock.Start treats a null result as "use defaults": both flags off and style 1.
    /// </summary>
    public static ClockManagerData LoadClockManager()
    {
        string path = Application.persistentDataPath + "/clockManager.data";

        if (File.Exists(path))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = new FileStream(path, FileMode.Open);

            ClockManagerData data = binaryFormatter.Deserialize(fileStream) as ClockManagerData;
            fileStream.Close();
            return data;
        }
        else
        {
            // This is logged on every launch before the first clock save exists.
            Debug.LogError("Save file not found in " + path);
            return null;
        }
    }
}

/// <summary>
/// BinaryFormatter requires the Serializable attribute on each stored type. It records fields by
/// name, so renaming a field here changes what older save files can fill in.
/// </summary>
[System.Serializable]
public class SettingManagerData
{
    /// <summary>
    /// The only setting persisted for Manager_Setting.
    /// </summary>
    public bool needTips;

    public SettingManagerData(Manager_Setting settingManager)
    {
        needTips = settingManager.needTips;
    }
}

[System.Serializable]
public class SoundManagerData
{
    public bool isMuted;

    /// <summary>
    /// Snapshot of the mute state, copied once when the object is built.
    /// </summary>
    public SoundManagerData(Manager_Sound soundManager)
    {
        isMuted = soundManager.isMuted;
    }
}

/// <summary>
/// Stores three separate flags rather than one size value, copied as they stand from
/// Manager_WindowSize.
/// </summary>
[System.Serializable]
public class WindowManagerData
{
    public bool isSmallWindow;
    public bool isMediumWindow;
    public bool isLargeWindow;

    public WindowManagerData(Manager_WindowSize windowSizeManager)
    {
        isSmallWindow = windowSizeManager.isSmallWindow;
        isMediumWindow = windowSizeManager.isMediumWindow;
        isLargeWindow = windowSizeManager.isLargeWindow;
    }
}
