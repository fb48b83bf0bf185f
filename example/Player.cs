/*
 * Drives the built scene from a text console. Main builds the scene for the device picked by the
 * flags, then Run loops about every 20 ms: it takes at most one queued command, advances Host by
 * the real elapsed time, and sleeps. A background thread reads lines into a concurrent queue and
 * adds null at end of input, which the loop turns into Application.Quit. Execute maps each command
 * onto a Host input call, a click on a named button or toggle, a wait that holds back later
 * commands until Time.time reaches WaitUntil, or a look that prints the active object tree through
 * Print.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// The host's part at run time: runs the frames in real time, takes typed commands as the user's
/// clicks and keys, and prints what the screen shows.
/// </summary>
public class Player
{
    /// <summary>
    /// Receives both the look dumps and the usage message for bad commands.
    /// </summary>
    private readonly TextWriter output;

    /// <summary>Engine time before which no further command is taken ("wait").</summary>
    public float WaitUntil { get; private set; }

    public Player(TextWriter output) => this.output = output;

    /// <summary>dotnet run --project example -- [--device pc|windows|mac|iphone|ipad|android]
    /// [--screensaver] [--old-crab]</summary>
    public static void Main(string[] args)
    {
        // If --device is the last argument and has no value, the device falls back to "pc"; for
        // "--device mac --old-crab" the index is 0, so "mac" is used.
        int device = Array.IndexOf(args, "--device");
        Scene.Build(device >= 0 && device + 1 < args.Length ? args[device + 1] : "pc",
            args.Contains("--screensaver"), args.Contains("--old-crab"));
        new Player(Console.Out).Run(Console.In);
    }

    /// <summary>About 50 frames a second, one command a frame, until Application.Quit; the end of
    /// the input quits as closing the window does.</summary>
    public void Run(TextReader input)
    {
        var commands = new ConcurrentQueue<string>();
        // ReadLine blocks, so it runs on its own thread and the frames keep going while no input
        // arrives. IsBackground lets the process end while the thread is still blocked.
        var reader = new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                commands.Enqueue(line);
            }
            // Null marks the end of input. The loop cannot mistake it for a command, because
            // ReadLine never yields null for a real line.
            commands.Enqueue(null);
        }) { IsBackground = true };
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!Host.HasQuit)
        {
            string command = null;
            // While waiting, the queue is not touched at all, so held commands keep their order.
            // For example, "wait 2" at Time.time 1.0 holds everything until 3.0, which is about
            // 100 frames.
            bool taken = Time.time >= WaitUntil && commands.TryDequeue(out command);
            if (taken && command == null)
            {
                // The loop keeps running this frame, so Host.Frame still runs and ends it.
                Application.Quit();
            }
            // A look shows the frame that follows the commands before it.
            bool look = command?.Trim() == "look";
            // Command is null when nothing was taken this frame.
            if (command != null && !look)
            {
                Execute(command);
            }
            double now = clock.Elapsed.TotalSeconds;
            // The delta is the real wall time since the last frame, including the sleep and
            // command work, so Time.time follows the clock rather than the frame count.
            Host.Frame((float)(now - last));
            last = now;
            if (look)
            {
                Execute(command);
            }
            Thread.Sleep(20);
        }
    }

    /// <summary>Applies one typed command; its effect comes with the next frame.</summary>
    public void Execute(string command)
    {
        // RemoveEmptyEntries tolerates repeated spaces. A blank line gives no words, so
        // FirstOrDefault is null and nothing happens.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A non-numeric argument throws FormatException, which lands in the catch below and prints
        // the usage. The invariant culture makes "." the decimal point on every machine.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        try
        {
            // The when guards check the word count; a known verb with the wrong count falls to
            // default and prints the usage.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "click" when words.Length == 2:
                    Click(words[1]);
                    break;
                case "tap" when words.Length == 3:
                    Host.PressMouse(Number(1), Number(2));
                    break;
                case "move" when words.Length == 3:
                    Host.MoveMouse(Number(1), Number(2));
                    break;
                case "key" when words.Length == 2 && words[1] == "esc":
                    Host.PressKey(KeyCode.Escape);
                    break;
                case "key" when words.Length == 2 && words[1] == "space":
                    Host.PressKey(KeyCode.Space);
                    break;
                case "resize" when words.Length == 3:
                    // The cast truncates: "resize 800.9 600" gives 800 x 600.
                    Host.Resize((int)Number(1), (int)Number(2));
                    break;
                case "wait" when words.Length == 2:
                    WaitUntil = Time.time + Number(1);
                    break;
                // There is no length guard here, so extra words after "look" are ignored. Only a
                // bare "look" is deferred until after the frame in Run.
                case "look":
                    output.Write(Look());
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (FormatException)
        {
            output.WriteLine("unknown command: " + command + " (click NAME, tap X Y, move X Y, key esc|space, resize W H, wait S, look)");
        }
    }

    /// <summary>The active button or toggle of that name, as a click on it.</summary>
    private void Click(string name)
    {
        // Objects come in creation order. The first same-named active object with an enabled
        // Button or Toggle wins; matches without either are skipped.
        foreach (GameObject target in Host.Objects.Where(g => g.name == name && g.activeInHierarchy))
        {
            if (target.GetComponent<Button>() is Button button && button.enabled)
            {
                // Calls the listeners directly, as a click would, with no pointer event.
                button.onClick.Invoke();
                return;
            }
            if (target.GetComponent<Toggle>() is Toggle toggle && toggle.enabled)
            {
                toggle.isOn = !toggle.isOn;
                return;
            }
        }
        output.WriteLine(name + " is not on screen");
    }

    /// <summary>The window, the sound, then each active object with what it shows; disabled
    /// images (the unlit icons) are left out.</summary>
    public string Look()
    {
        var text = new StringBuilder();
        text.AppendLine($"window {Screen.width} x {Screen.height} {Screen.fullScreenMode}, sound {(AudioListener.pause ? "paused" : "on")}");
        // Only root objects start a walk; Print reaches the children by recursion.
        foreach (GameObject root in Host.Objects.Where(g => g.transform.parent == null))
        {
            // Objects under Canvas are interface objects, so they print without size and world
            // position.
            Print(root, 0, root.name != "Canvas", text);
        }
        return text.ToString();
    }

    private static void Print(GameObject gameObject, int depth, bool world, StringBuilder text)
    {
        // Returning here prunes the whole subtree. Children of an inactive object, or of an object
        // with a disabled Image, are never printed, even though they are checked only by
        // activeSelf.
        if (!gameObject.activeSelf || gameObject.GetComponent<Image>() is Image image && !image.enabled)
        {
            return;
        }
        text.Append(' ', depth * 2).Append(gameObject.name);
        TMP_Text label = gameObject.GetComponent<TMP_Text>();
        if (label != null)
        {
            // Newlines are escaped so that each object stays on one output line.
            text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            text.Append(label.font != null ? " " + label.font.name : "");
            text.Append(label.fontMaterial.IsKeywordEnabled("GLOW_ON") ? " glow" : "");
            text.Append(world ? " size " + F(label.fontSize) : "");
            if (gameObject.transform is RectTransform box)
            {
                text.Append($" {label.alignment} box {F(box.sizeDelta.x)} x {F(box.sizeDelta.y)}");
            }
        }
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        text.Append(sprite != null ? " colour " + sprite.color : "");
        text.Append(gameObject.GetComponent<Light2D>() is Light2D light ? " light " + F(light.intensity) : "");
        text.Append(gameObject.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? " on" : " off") : "");
        text.Append(gameObject.GetComponent<ParticleSystem>() is ParticleSystem bubbles ? (bubbles.isPlaying ? " playing" : " stopped") : "");
        // A world position is printed only for world objects that show text or a sprite.
        if (world && (label != null || sprite != null))
        {
            Vector3 position = gameObject.transform.position;
            text.Append($" at ({F(position.x)}, {F(position.y)})");
        }
        text.AppendLine();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Print(gameObject.transform.GetChild(i).gameObject, depth + 1, world, text);
        }
    }

    /// <summary>
    /// Keeps at most two decimals and drops trailing zeros: 2.5f gives "2.5", 3f gives "3", 1.234f
    /// gives "1.23".
    /// </summary>
    private static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
