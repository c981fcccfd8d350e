// Stand-in for the Unity engine: the objects, components and services that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    private string objectName;

    public string name
    {
        get { return this is Component c ? c.gameObject.name : objectName; }
        // Set on a component, the name goes to a field that the getter never reads, whereas Unity
        // renames the component's GameObject.
        set { objectName = value; }
    }

    public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);
    private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
}

public class GameObject : Object
{
    internal bool kept;
    internal readonly List<Component> components = new List<Component>();
    private bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        var all = GetComponentsInChildren<Component>();
        var before = all.Select(c => c.gameObject.activeInHierarchy).ToArray();
        active = value;
        for (int i = 0; i < all.Length; i++)
            if (all[i].gameObject.activeInHierarchy != before[i]) all[i].Activate(value);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    private Component AddComponent(Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (activeInHierarchy) component.Activate(true);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() =>
        components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
}

public class Component : Object
{
    internal bool awake, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

    internal void Activate(bool on)
    {
        if (on && !awake)
        {
            awake = true;
            Send("Awake");
        }
        if (awake && (this as Behaviour)?.enabled == true) Send(on ? "OnEnable" : "OnDisable");
    }

    internal void Send(string message) => Engine.Find(GetType(), message)?.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null);
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Transform parent { get; private set; }

    /// <summary>
    /// Positions here are local only, so reparenting leaves localPosition as it was. Unity's
    /// one-argument SetParent keeps the world position and adjusts localPosition.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public class Behaviour : Component
{
    private bool on = true;

    public bool enabled
    {
        get { return on; }
        set
        {
            var changed = on != value;
            on = value;
            if (changed && awake && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    private IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        for (var wait = time; ; wait = repeatRate)
        {
            yield return new WaitForSeconds(wait);
            Send(methodName);
        }
    }
}

public class Coroutine
{
    internal Object owner;
    internal IEnumerator routine;
    internal Func<bool> ready;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class AsyncOperation
{
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
}

public class ExecuteInEditMode : Attribute
{
}

public class RequireComponent : Attribute
{
    public readonly Type type;

    public RequireComponent(Type type)
    {
        this.type = type;
    }
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime;
}

public static class PlayerPrefs
{
    private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
    private static readonly Dictionary<string, string> prefs =
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

    /// <summary>
    /// Ints are stored as strings here, so GetInt parses the key's string. Unity keeps each type
    /// apart and gives the default on a type mismatch.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString()));
    public static void SetInt(string key, int value) => SetString(key, value.ToString());
    public static string GetString(string key, string defaultValue = "") => prefs.GetValueOrDefault(key, defaultValue);

    public static void SetString(string key, string value)
    {
        prefs[key] = value;
        // Every change is written to the file at once, whereas Unity keeps changes in memory until
        // PlayerPrefs.Save or a normal quit.
        File.WriteAllText(file, JsonSerializer.Serialize(prefs));
    }

    public static void DeleteAll()
    {
        prefs.Clear();
        File.WriteAllText(file, JsonSerializer.Serialize(prefs));
    }
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Application.Log(message.ToString(), "");
    public static void LogError(object message) => Application.Log(message.ToString(), "Error: ");
}

public enum RuntimePlatform { Android, IPhonePlayer }

public enum SystemLanguage { English, Unknown }

public enum DeviceType { Desktop }

public static class Application
{
    /// <summary>
    /// Taken from the UNITY_PLATFORM environment variable, else Android, whereas Unity reports the
    /// platform it runs on.
    /// </summary>
    public static RuntimePlatform platform =
        Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform set) ? set : RuntimePlatform.Android;

    public static event Action<string> logMessageReceived;

    /// <summary>
    /// Only English is recognized here and any other culture gives Unknown, whereas Unity reports
    /// many languages.
    /// </summary>
    public static SystemLanguage systemLanguage =>
        Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

    public static AsyncOperation LoadLevelAsync(string name) => Engine.Load(name);

    internal static void Log(string message, string prefix)
    {
        Console.WriteLine(prefix + message);
        logMessageReceived?.Invoke(message);
    }
}

public static class SystemInfo
{
    public static string deviceModel => RuntimeInformation.OSArchitecture + " computer";
    public static string deviceName => Environment.MachineName;
    public static DeviceType deviceType => DeviceType.Desktop;
    public static string operatingSystem => RuntimeInformation.OSDescription;
    public static int processorCount => Environment.ProcessorCount;
    public static int graphicsMemorySize => 0;
    public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
}

public static class Screen
{
    /// <summary>
    /// Always 480 x 800 here, whereas Unity reports the display's resolution.
    /// </summary>
    public static Resolution currentResolution => new Resolution { width = 480, height = 800 };
}

public struct Resolution
{
    public int width, height;

    public override string ToString() => width + " x " + height;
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

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Rect
{
    /// <summary>
    /// The arguments are dropped, so a Rect here holds no position or size, whereas Unity's Rect
    /// keeps them.
    /// </summary>
    public Rect(float x, float y, float width, float height)
    {
    }
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class LineRenderer : Behaviour
{
    private Vector3[] positions = new Vector3[2];

    public void SetWidth(float start, float end)
    {
    }

    public void SetVertexCount(int count) => positions = new Vector3[count];
    public void SetPosition(int index, Vector3 position) => positions[index] = position;
    public Vector3 GetPosition(int index) => positions[index];
}

public class CanvasGroup : Component
{
    public bool interactable = true;
}

public static class GUI
{
    public static bool Button(Rect position, string text)
    {
        Engine.drawing.Add(text.Trim());
        return text.Trim() == Engine.tapped;
    }
}
