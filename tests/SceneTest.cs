using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player's own scene on a fresh save folder, in an English locale, runs its
/// frames and types the player's commands as a user would.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    private readonly string folder = Directory.CreateTempSubdirectory("tank").FullName;
    private (string Device, bool ScreenSaver, bool OldCrab) started;
    protected readonly StringWriter Output = new StringWriter();
    private Player player;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
    }

    protected void Start(string device = "pc", bool screenSaver = false, bool oldCrab = false)
    {
        started = (device, screenSaver, oldCrab);
        Scene.Build(device, screenSaver, oldCrab);
        player = new Player(Output);
        Host.Frame(0.02f);
    }

    /// <summary>Quits as closing the window does, then starts again on the same folder.</summary>
    protected void Restart()
    {
        Application.Quit();
        Host.Frame(0.02f);
        Start(started.Device, started.ScreenSaver, started.OldCrab);
    }

    /// <summary>Each command, then the frame that applies it.</summary>
    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            player.Execute(command);
            Host.Frame(0.02f);
        }
    }

    protected static void Run(float seconds)
    {
        for (float time = 0f; time < seconds; time += 0.02f)
        {
            Host.Frame(0.02f);
        }
    }

    /// <summary>An object by its name, or by a root's name and a path below it.</summary>
    protected static GameObject Obj(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = Host.Objects.First(g => g.name == parts[0]);
        return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
    }

    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();
    protected static string Text(string path) => Get<TMP_Text>(path).text;
    protected static bool Shown(string path) => Obj(path).activeInHierarchy;
    protected static bool Lit(string icon) => Get<Image>(icon).enabled;

    /// <summary>A field of an object, or a static field of a type.</summary>
    protected static T Field<T>(object target, string name) =>
        (T)(target as Type ?? target.GetType()).GetField(name, Members).GetValue(target is Type ? null : target);

    protected static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, Members).SetValue(target, value);

    protected static void Call(object target, string name, params object[] arguments) =>
        target.GetType().GetMethod(name, Members).Invoke(target, arguments);

    /// <summary>The tap command at a world point, through the main camera's view.</summary>
    protected static string TapAt(Vector3 world) => string.Format(CultureInfo.InvariantCulture, "tap {0} {1}",
        (world.x / (5f * Screen.width / Screen.height) + 1f) / 2f * Screen.width, (world.y / 5f + 1f) / 2f * Screen.height);

    /// <summary>Runs frames until the text shows the clock read after the frame (a minute may turn
    /// in between), then checks it.</summary>
    protected static void AssertNow(string format, Func<string> shown)
    {
        string expected = null;
        for (int i = 0; i < 3 && shown() != expected; i++)
        {
            Host.Frame(0.02f);
            expected = DateTime.Now.ToString(format, CultureInfo.InvariantCulture);
        }
        Assert.Equal(expected, shown());
    }

    public void Dispose() => Directory.Delete(folder, true);
}
