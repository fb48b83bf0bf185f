// Stand-in for Unity's UI package (Image, Button, Toggle, UnityEvent), TextMesh Pro (TMPro) and
// the AOT attribute: called members only.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates the event, button, toggle and TextMesh Pro members the scripts use; Invoke runs a
    /// copy of the listener list, so a listener added during a call first runs at the next Invoke.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => Array.ForEach(listeners.ToArray(), call => call());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => Array.ForEach(listeners.ToArray(), call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        private bool on;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>Calls onValueChanged only when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public enum TextAlignmentOptions { TopLeft, Center }

    public class TMP_FontAsset : Object { }

    public class TMP_Text : Behaviour
    {
        private Material material;
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TMP_FontAsset font { get; set; }

        /// <summary>The text's own instance of its material.</summary>
        public Material fontMaterial => material ??= new Material();
    }

    public class TextMeshPro : TMP_Text { }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
