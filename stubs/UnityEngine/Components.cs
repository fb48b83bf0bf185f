// Stand-in for the Unity engine's components that the scripts use (Animator, Renderer,
// SpriteRenderer, ParticleSystem, AnimationCurve, Material, and URP's Light2D): called members only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays playing until Stop, unlike Unity, where a non-looping system stops by itself after
        /// its duration.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Straight lines between the keys, held at the first and last key's value outside.</summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys.OrderBy(k => k.time).ToArray();

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                {
                    Keyframe from = keys[i - 1];
                    // Linear, unlike Unity, where keys made by Keyframe(time, value) have zero
                    // tangents and ease smoothly between values.
                    return Mathf.Lerp(from.value, keys[i].value, (time - from.time) / (keys[i].time - from.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class Material
    {
        private readonly HashSet<string> keywords = new HashSet<string>();
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}

// Named only in using lines of the scripts.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Scripting { }
