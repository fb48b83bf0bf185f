// Stand-in for the Unity engine's object model (GameObject, Component, Transform, MonoBehaviour,
// coroutines): only the members the scripts and the player call. Unity itself cannot run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        private string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;
        /// <summary>
        /// Any string can be stored here, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>A RectTransform among the types becomes the object's transform, as in Unity.</summary>
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Host.objects.Add(this);
            foreach (Type type in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Awake comes at the next frame, once the host has filled the fields (rule 1).</summary>
        public Component AddComponent(Type type)
        {
            // Only attaches the component, unlike Unity, which runs Awake and OnEnable here when
            // the object is active.
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>();

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activation calls Awake (the first time) and OnEnable at once; deactivation stops
        /// the coroutines of the objects it hides.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            List<GameObject> wereActive = Subtree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            foreach (GameObject gameObject in Subtree())
            {
                if (value && gameObject.activeInHierarchy)
                {
                    Host.Wake(gameObject);
                }
                else if (!value && wereActive.Contains(gameObject))
                {
                    Host.coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
            {
                foreach (GameObject child in transform.GetChild(i).gameObject.Subtree())
                {
                    yield return child;
                }
            }
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position, parent and scale; no rotation. A child's world position is the parent's
    /// position plus its local position scaled by the parent's scale.</summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 local;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            // Only the position is kept: Unity also changes localScale so the world scale stays,
            // while this stub leaves localScale alone.
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? local : parent.position + Vector3.Scale(parent.lossyScale, local);
            set
            {
                if (parent == null)
                {
                    local = value;
                    return;
                }
                Vector3 scale = parent.lossyScale;
                Vector3 offset = value - parent.position;
                local = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>Finds a child, active or not, by name or by a path of names split by '/'.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property: Unity calls OnEnable or OnDisable when enabled changes, and this stub
        /// calls neither.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield now; the host resumes it after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // No check for an inactive object, where Unity refuses to start the coroutine.
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Host.coroutines.Remove(this);
                return;
            }
            frame = Host.frameCount;
            // Every yield but WaitForSeconds waits one frame, a yielded Coroutine too, whereas
            // Unity waits for that coroutine to finish.
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }
}
