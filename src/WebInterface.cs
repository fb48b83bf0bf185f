using AOT; // Ahead-of-time Compilation

// C# class explicitly provides an exported C interface for callings from host JS.

public class HostNativeAPI
{
    public delegate void StringCallback(string value);

    /// <summary>
    /// "__Internal" binds to functions linked into the app binary itself, not to a separate
    /// library.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void sendStringToHost(string value);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void setStringCallback(StringCallback cb);
}
// This C# class is just used to export functions outside of Unity engine.
public class UnityNativeAPI
{
    /// <summary>
    /// Lets AOT builds pass this static method to native code as a callback.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(HostNativeAPI.StringCallback))]
    public static void stringCallback(string value)
    {
    }
}
