// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Analytics): runs the game's
// scripts (hierarchy and activation, messages, Invoke, coroutines, the clock, Resources) and prints
// one line for each call that a device or service would show (animations, sounds, analytics events).
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is not defined in
        /// the project's tag settings.
        /// </summary>
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Refresh(activeInHierarchy);
            foreach (var child in transform.children.ToList())
                child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Refresh(activeInHierarchy);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method name that no behaviour has is ignored silently here, whereas Unity's
        /// SendMessage by default logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                gameObject.Refresh();
            }
        }

        public Vector3 position
        {
            // This position only adds up local offsets along the parents, whereas Unity's also
            // applies each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        bool awake, enabled, started;

        internal void Refresh(bool on)
        {
            if (on && !awake)
            {
                awake = true;
                Send("Awake");
            }
            if (on == enabled)
                return;
            enabled = on;
            if (!on)
                routines.RemoveAll(routine => routine.owner == this);
            Send(on ? "OnEnable" : "OnDisable");
        }

        internal void Send(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Resume(new Routine { owner = this, body = routine });
        }

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext() || !routine.owner.enabled)
                return;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routines.Add(routine);
        }

        internal static void Frame()
        {
            foreach (var behaviour in GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            foreach (var routine in routines.Where(r => r.resumeAt <= Time.time).ToList())
                if (routines.Contains(routine))
                    Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        static int frameCount;

        /// <summary>
        /// Game time moves only when the host calls Pass and equals exactly frameCount / 60 s,
        /// unlike Unity's clock, which follows real frame durations.
        /// </summary>
        public static float time => frameCount / 60f;

        // For the host: lets the given game time pass, one frame each 1/60 s.
        public static void Pass(float seconds)
        {
            for (int end = frameCount + (int)Math.Round(seconds * 60f); frameCount < end;)
            {
                frameCount++;
                MonoBehaviour.Frame();
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public static class Resources
    {
        // A Sprite named by its path, sized by the PNG at <output>/Resources/<path>.png at 100 pixels a unit.
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
                return null;
            var png = File.ReadAllBytes(file);
            var size = new Vector3(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)) / 100f, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) / 100f);
            return new Sprite { name = path, bounds = new Bounds(new Vector3(), size) } as T;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds => new Bounds(transform.position, sprite == null ? new Vector3() : sprite.bounds.size);
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
            Console.WriteLine($"[animation] {gameObject.name}: {stateName}");
        }
    }

    public class Collider2D : Component
    {
    }

    public class Camera : Component
    {
        /// <summary>
        /// aspect is a plain field starting at 1, whereas Unity's camera computes it from the
        /// screen size unless it is set.
        /// </summary>
        public float aspect = 1f;
        public float orthographicSize = 5f;

        public static Camera main => GameObject.all.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine($"[sound] {clip.name}");
        }
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : Component
    {
        float horizontal;

        public float horizontalNormalizedPosition
        {
            get => horizontal;
            set => horizontal = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // The event is only printed and nothing is returned, whereas Unity's CustomEvent sends
            // the event and returns an AnalyticsResult.
            Console.WriteLine($"[analytics] {customEventName}: " + string.Join(", ", eventData.Select(pair => $"{pair.Key}={pair.Value}")));
        }
    }
}
