// Stand-in for the Unity engine: objects, components and behaviours, with only the members that the
// game's scripts, the replacements and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// A GameObject leaves the scene with its children; a component leaves its GameObject. The
        /// coroutines and invokes of what is destroyed stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Removal takes effect at once here, so a reference tests false in the same frame,
            // unlike Unity, which destroys after the current update loop.
            if (obj is GameObject gameObject)
            {
                foreach (var g in Engine.objects.Where(g => g.transform.IsUnder(gameObject.transform)).ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    Engine.objects.Remove(g);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            Engine.routines.RemoveAll(r => !r.owner);
            Engine.invokes.RemoveAll(i => !i.owner);
        }

        /// <summary>
        /// The components of the loaded scene's objects, in creation order.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Awake();
            }
            else
            {
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Awake does not run when a component is added here. It waits for Engine.Awake, unlike
            // Unity, which calls it during AddComponent on an active object.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// The first object with that name that is active in hierarchy, as in Unity.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public Transform parent;

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;

        internal bool IsUnder(Transform other) => this == other || parent != null && parent.IsUnder(other);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the body at once up to its first yield; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only the clip's name is printed here, and no sound plays.
        /// </summary>
        public void Play() => Console.WriteLine("sound " + clip?.name);
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound " + oneShot?.name);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        /// <summary>
        /// The getter returns the shared material itself, unlike Unity, which gives the renderer
        /// its own copy on first access.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> properties = new Dictionary<string, Vector4>();

        public Vector4 GetVector(string name) => properties.TryGetValue(name, out var value) ? value : default;
        public float GetFloat(string name) => GetVector(name).x;
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public void SetFloat(string name, float value) => properties[name] = new Vector4(value, 0, 0, 0);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
