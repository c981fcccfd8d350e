// Stand-in for the Unity player's loop: frames in game time, coroutines, destruction, scene loads, taps and a text view of the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static List<string> drawing = new List<string>();
    internal static string tapped;
    private static List<string> drawn = new List<string>();
    private static readonly List<Coroutine> routines = new List<Coroutine>();
    private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
    private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    private static double time;
    private static string loadingScene;
    private static AsyncOperation loading;

    public static void Frame()
    {
        // Every frame here lasts a fixed 0.02 s of game time multiplied by timeScale, whereas
        // Unity measures each real frame.
        Time.deltaTime = 0.02f * Time.timeScale;
        time += Time.deltaTime;
        if (loading != null)
        {
            var operation = loading;
            loading = null;
            objects.Where(go => go.transform.parent == null && !go.kept).ToList().ForEach(Kill);
            // The whole scene is built within this one frame here, whereas Unity spreads an
            // asynchronous load over several frames.
            Scenes[loadingScene]();
            operation.progress = 1;
            operation.isDone = true;
        }

        var live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        foreach (var behaviour in live.Where(b => b && !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        live.ForEach(b => { if (b) b.Send("Update"); });
        foreach (var routine in routines.ToArray())
            if (routine.owner == null || routine.ready() && !Step(routine)) routines.Remove(routine);
        drawing = new List<string>();
        live.ForEach(b => { if (b) b.Send("OnGUI"); });
        drawn = drawing;
        tapped = null;
        foreach (var due in doomed.Where(d => d.at <= time).ToList())
        {
            doomed.Remove(due);
            Kill(due.obj);
        }
    }

    public static void Run(double seconds)
    {
        for (var i = 0; i < Math.Round(seconds / 0.02); i++) Frame();
    }

    public static bool Tap(string name)
    {
        name = name.Trim();
        var button = objects.Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<Button>()).LastOrDefault(b => b != null && b.enabled);
        if (button != null)
            button.onClick.Invoke();
        else if (drawn.Contains(name))
            tapped = name;
        else
            return false;
        return true;
    }

    public static List<string> Screen()
    {
        var lines = new List<string>();
        foreach (var component in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components))
        {
            if (component is Text text)
                lines.Add(text.text);
            else if (component is Button)
                lines.Add("[" + component.name + "]");
            else if (component is Image image)
                lines.Add("Image " + (image.overrideSprite ?? image.sprite)?.name + (image.fillAmount < 1 ? " " + image.fillAmount : ""));
            else if (component is SpriteRenderer sprite)
                lines.Add("Sprite " + sprite.sprite?.name + " at " + sprite.transform.localPosition);
            else if (component is LineRenderer line && line.enabled)
                lines.Add("Line " + line.GetPosition(0) + " to " + line.GetPosition(1));
        }
        lines.AddRange(drawn.Select(label => "[" + label + "]"));
        return lines;
    }

    public static void Reset()
    {
        objects.Where(go => go.transform.parent == null).ToList().ForEach(Kill);
        routines.Clear();
        doomed.Clear();
        drawn.Clear();
        loading = null;
        tapped = null;
        time = 0;
        Time.timeScale = 1;
    }

    internal static void Destroy(Object obj, float t) => doomed.Add((obj, time + t));

    internal static AsyncOperation Load(string name)
    {
        if (!Scenes.ContainsKey(name))
        {
            Debug.LogError("Scene '" + name + "' is not registered");
            return null;
        }
        loadingScene = name;
        return loading = new AsyncOperation { progress = .9f };
    }

    internal static Coroutine StartCoroutine(Object owner, IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = owner, routine = routine };
        if (Step(coroutine)) routines.Add(coroutine);
        return coroutine;
    }

    private static bool Step(Coroutine coroutine)
    {
        if (!coroutine.routine.MoveNext()) return false;
        var operation = coroutine.routine.Current as AsyncOperation;
        var until = time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
        coroutine.ready = () => operation?.isDone ?? time >= until;
        return true;
    }

    internal static MethodInfo Find(Type type, string name)
    {
        if (!methods.TryGetValue((type, name), out var method))
        {
            for (var t = type; method == null && t != typeof(Component); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            methods[(type, name)] = method;
        }
        return method;
    }

    private static void Kill(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go)
        {
            go.SetActive(false);
            go.transform.children.Select(child => child.gameObject).ToList().ForEach(Kill);
            go.components.ToList().ForEach(Kill);
            go.transform.SetParent(null);
            objects.Remove(go);
        }
        else
        {
            var component = (Component)obj;
            if (component.awake && component.gameObject.activeInHierarchy) component.Activate(false);
            if (component.awake) component.Send("OnDestroy");
            component.gameObject.components.Remove(component);
        }
        obj.destroyed = true;
    }
}
