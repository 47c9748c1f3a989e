// Stands in for the Unity engine (namespace UnityEngine), which is not on these machines: a plain
// in-process stand-in with only the members that the project's code calls. Coroutines run to their
// end inside StartCoroutine, on the stand-in's own clock (Time). WWW has no network: it reads
// file:// URLs and hands Facebook's video host to the Facebook stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        bool _destroyed;

        public string name { get; set; }

        /// <summary>Copies a GameObject with its children and components, naming it "name(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow() { _destroyed = true; }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> _components = new List<Component>();

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)_components[0]; } }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }

        /// <summary>The object's own components first, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(_components.OfType<T>());
            foreach (var child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        internal T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }
        internal void Remove(Component component) { _components.Remove(component); }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name);
            copy.transform.position = transform.position;
            copy.transform.parent = parent;
            foreach (var component in _components.Skip(1))
            {
                var componentCopy = (Component)component.Clone();
                componentCopy.gameObject = copy;
                copy._components.Add(componentCopy);
            }
            foreach (var child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            foreach (var child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            transform.parent = null;
            foreach (var component in _components.ToArray())
                component.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.Remove(this);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// A stored world position that never follows the parent. In Unity a child's position moves
        /// with its parent.
        /// </summary>
        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its end, or until this behaviour is destroyed: a yield of null
        /// takes one frame, WaitForSeconds its seconds (one frame at least), a yielded
        /// IEnumerator runs in place.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (this != null && routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                    StartCoroutine(nested);
                else
                    Time.time += Math.Max((routine.Current as WaitForSeconds)?.seconds ?? 0, Time.deltaTime);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// This value is fixed at one sixtieth of a second, unlike Unity's, which is measured anew
        /// each frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
    }

    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }

    /// <summary>An orthographic camera at its transform's position, looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            return new Vector3(offset.x * pixelsPerUnit + Screen.width / 2f, offset.y * pixelsPerUnit + Screen.height / 2f, offset.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays 1024 by 768 until SetResolution is called. Unity reports the real window
        /// size, and a SetResolution call there takes effect only on a later frame.
        /// </summary>
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        /// <summary>
        /// This stub uses C#'s default float format, giving "(0.5, 0, 0)". Unity prints each part
        /// with a fixed number of decimals.
        /// </summary>
        public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size / 2;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2; } }

        public void Encapsulate(Bounds bounds)
        {
            Vector3 min = center - extents, otherMin = bounds.center - bounds.extents;
            Vector3 max = center + extents, otherMax = bounds.center + bounds.extents;
            min = new Vector3(Math.Min(min.x, otherMin.x), Math.Min(min.y, otherMin.y), Math.Min(min.z, otherMin.z));
            max = new Vector3(Math.Max(max.x, otherMax.x), Math.Max(max.y, otherMax.y), Math.Max(max.z, otherMax.z));
            center = (min + max) / 2;
            extents = (max - min) / 2;
        }
    }

    public struct Rect
    {
        float _xMin, _yMin, _width, _height;

        public Rect(float x, float y, float width, float height)
        {
            _xMin = x;
            _yMin = y;
            _width = width;
            _height = height;
        }

        // Setting a min keeps the max where it is, as in Unity.
        public float xMin { get { return _xMin; } set { var max = xMax; _xMin = value; _width = max - value; } }
        public float xMax { get { return _xMin + _width; } set { _width = value - _xMin; } }
        public float yMin { get { return _yMin; } set { var max = yMax; _yMin = value; _height = max - value; } }
        public float yMax { get { return _yMin + _height; } set { _height = value - _yMin; } }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Texture2D : Object
    {
        readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public void SetPixel(int x, int y, Color color) { _pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return _pixels[y * width + x]; }
        /// <summary>Unity uploads the pixels to the GPU here; there is none to upload to.</summary>
        public void Apply() { }
    }

    public static class Resources
    {
        /// <summary>Art is not rebuilt: a blank placeholder named after the path's last part.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = Activator.CreateInstance<T>();
            asset.name = path.Split('/').Last();
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context is ignored here; Unity's editor uses it to highlight the object that logged.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { LogError(exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        // A test may set another platform.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        internal readonly Dictionary<string, Tuple<string, byte[]>> files = new Dictionary<string, Tuple<string, byte[]>>();

        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files[fieldName] = Tuple.Create(fileName, contents); }
    }

    /// <summary>Done as soon as it is made.</summary>
    public class WWW : IDisposable
    {
        readonly byte[] _bytes;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
            {
                try { _bytes = File.ReadAllBytes(uri.LocalPath); }
                catch (IOException e) { error = e.Message; }
            }
            else if (uri.Host == "graph-video.facebook.com")
                _bytes = Encoding.UTF8.GetBytes(Facebook.FB.VideoHost(uri, form));
            else
                error = "Could not resolve host " + uri.Host + ": there is no network";
        }

        public string text { get { return _bytes == null ? "" : Encoding.UTF8.GetString(_bytes); } }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        /// <summary>
        /// Always 1, as the request finishes inside the constructor.
        /// </summary>
        public float uploadProgress { get { return 1; } }
        /// <summary>A blank texture of the size in the PNG's header.</summary>
        public Texture2D texture { get { return new Texture2D(BigEndian(16), BigEndian(20)); } }

        int BigEndian(int offset) { return _bytes[offset] << 24 | _bytes[offset + 1] << 16 | _bytes[offset + 2] << 8 | _bytes[offset + 3]; }

        public void Dispose() { }
    }
}
