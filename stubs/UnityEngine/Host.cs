// Stand-in for the Unity engine's player loop: the calls a host (the player in example/, the tests)
// makes to drive the scripts: run one frame, feed the mouse and keys, resize the window from
// outside, and clear the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount;
        internal static bool quitRequested;
        private static float fixedTime;

        /// <summary>Every object made since the last Reset, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>True once Application.Quit has ended a frame: the loop is over.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Clears the scene and the engine's state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            frameCount = 0;
            fixedTime = 0f;
            quitRequested = false;
            HasQuit = false;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.EndFrame();
            Input.mousePosition = new Vector3(0f, 0f, 0f);
            Screen.SetResolution(960, 540, FullScreenMode.Windowed);
            AudioListener.pause = false;
            Screen.sleepTimeout = -2;
            SetDevice(RuntimePlatform.LinuxPlayer, "PC");
        }

        public static void SetDevice(RuntimePlatform platform, string deviceModel)
        {
            Application.platform = platform;
            SystemInfo.deviceModel = deviceModel;
        }

        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0f);

        /// <summary>A press of the left button at a screen pixel, seen by the next frame.</summary>
        public static void PressMouse(float x, float y)
        {
            MoveMouse(x, y);
            Input.mouseDown = true;
        }

        /// <summary>A key pressed for the next frame and released after it.</summary>
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>The window resized from outside, keeping its mode.</summary>
        public static void Resize(int width, int height) => Screen.SetResolution(width, height, Screen.fullScreenMode);

        /// <summary>One frame: Awake and OnEnable of what the host just made, Start, FixedUpdate at
        /// the fixed step, Update, coroutines, then OnApplicationQuit if Quit was called.</summary>
        public static void Frame(float deltaTime)
        {
            if (HasQuit)
            {
                return;
            }
            frameCount++;
            Time.time += deltaTime;
            foreach (GameObject gameObject in objects.ToList().Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in gameObject.Behaviours.Where(b => !b.awoken).ToList())
                {
                    Awaken(behaviour);
                }
            }

            List<MonoBehaviour> pending;
            while ((pending = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending.Where(b => b.isActiveAndEnabled && !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }

            fixedTime += deltaTime;
            while (fixedTime >= FixedStep)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            Each("Update");

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount && Time.time >= coroutine.resumeAt)
                {
                    coroutine.Step();
                }
            }
            Input.EndFrame();

            if (quitRequested)
            {
                foreach (MonoBehaviour behaviour in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours).ToList())
                {
                    Send(behaviour, "OnApplicationQuit");
                }
                HasQuit = true;
            }
        }

        /// <summary>Called when an object becomes active after the first frame has begun.</summary>
        internal static void Wake(GameObject gameObject)
        {
            if (frameCount == 0)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.Behaviours.ToList())
            {
                if (!behaviour.awoken)
                {
                    Awaken(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
        }

        private static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            if (behaviour.enabled)
            {
                Send(behaviour, "OnEnable");
            }
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours).Where(b => b.enabled && b.awoken);

        private static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started).ToList())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>Calls the script's method of that name, as the engine does; an exception is
        /// logged and the frame goes on.</summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
        }
    }
}
