// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members that the
// app's scripts in src/ and the player example call, with no rendering. The player loop that calls
// the scripts in Unity's order is in PlayerLoop.cs beside this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones a GameObject with its children and components; see PlayerLoop.Clone.</summary>
        public static Object Instantiate(Object original) => PlayerLoop.Clone((GameObject)original);

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.Destroy((GameObject)obj);

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        // Where the player loop has got with this component.
        internal bool awake, enabled, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)PlayerLoop.Call(this, methodName));

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);

        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            activeSelf = value;
            PlayerLoop.Refresh(this);
        }

        /// <summary>Adds a component; on an object active in the hierarchy it wakes at once, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            PlayerLoop.Refresh(this);
            return component;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        /// <summary>The components of the given type on this object and below it, in tree order.</summary>
        public Component[] GetComponentsInChildren(Type type) => Tree().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();

        public void SendMessage(string methodName) => PlayerLoop.SendMessage(this, methodName);

        /// <summary>An active object by its name.</summary>
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                PlayerLoop.Refresh(gameObject);
            }
        }

        /// <summary>Turns by the given degrees; localEulerAngles keeps all that it has turned.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + xAngle, localEulerAngles.y + yAngle, localEulerAngles.z + zAngle);
        }

        /// <summary>The children as they are now, so a caller may destroy them while it goes through them.</summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black => new Color { a = 1 };
    }

    /// <summary>The player's stored settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>
    /// A download: a real GET through HttpClient, which takes its proxy from http_proxy. A coroutine
    /// that yields it waits until it is done.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        readonly Task download;

        public WWW(string url)
        {
            this.url = url;
            download = Download();
        }

        async Task Download()
        {
            try
            {
                using var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                text = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool isDone => download.IsCompleted;
        public string error { get; private set; }
        public string text { get; private set; }
        public Texture2D texture => new Texture2D { name = url };
    }

    public class Texture : Object
    {
    }

    /// <summary>No pixels: a texture is known by the name of the URL it came from.</summary>
    public class Texture2D : Texture
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }

    public enum FullScreenMovieControlMode { Full }

    public enum FullScreenMovieScalingMode { AspectFit }

    /// <summary>The phone's video player: says what it was asked to play.</summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("Handheld.PlayFullScreenMovie " + path);
        }
    }

    /// <summary>The phone's browser and app store: says what it was asked to open.</summary>
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }
}
