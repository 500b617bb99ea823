// Stand-in for the Unity engine (UnityEngine.dll), which is not on this machine: only the types and
// members that src/ calls, each doing what Unity documents where the game depends on it. Positions
// are not composed with a parent's, and a rotation is kept as its Euler angles.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity engine types that the game scripts touch, backed by a static Engine that
    /// holds every GameObject and is handed Invoke calls and coroutines; each GameObject gets its
    /// Transform when created, and scripts reach one another through GetComponent and SendMessage.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Clones the object's name and tag at the given place; a placeholder has no components to copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the name, tag and pose are copied, whereas Unity's Instantiate also clones
            // every component and child of the original.
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default;
        }

        /// <summary>
        /// A tag with no active match gives null here, while Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>Calls the method of that name, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b)
                    Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the method of that name after the given time in scaled seconds.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        /// <summary>Runs the routine to its first yield now, the rest as its WaitForSeconds come due.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers)
        {
            var e = rotation.eulerAngles + eulers;
            rotation.eulerAngles = new Vector3(e.x % 360, (e.y % 360 + 360) % 360, e.z % 360);
        }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition + position * -1;
            double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation.eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)((yaw * 180 / Math.PI + 360) % 360), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Rect
    {
        float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Time
    {
        /// <summary>Scaled seconds since the run began, and of the last frame.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>The maximum is left out.</summary>
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3((float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1, (float)rng.NextDouble() * 2 - 1);
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>The host sets the pointer's state for each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown, mouseButtonHeld;
        public static float mouseX, mouseY;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        /// <summary>
        /// Only button 0, the "Fire1" button and the two mouse axes are read; any other axis name
        /// gives 0, where Unity throws for an axis that is not set up.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && mouseButtonHeld;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Both replace the scene by its build index at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingScene = index;
        public static void LoadLevelAsync(int index) => Engine.pendingScene = index;

        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>
    /// Values live only in memory for the run, unlike Unity, which writes them to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets the flag, which stays true until Stop, whereas in Unity isPlaying turns
        /// false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        /// <summary>The transform of the object that was hit.</summary>
        public Transform transform { get; }
        public Collision(GameObject other) { transform = other.transform; }
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase
    {
    }
}
