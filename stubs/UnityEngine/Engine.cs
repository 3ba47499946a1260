// A plain stand-in for the Unity engine: its scenes and player loop. One call of Frame runs one
// frame; the start registers a builder for each scene, as Unity reads scene files.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine {
    public static readonly Dictionary<string, System.Action> Builders = new Dictionary<string, System.Action>();
    internal static readonly List<GameObject> Objects = new List<GameObject>();
    internal static readonly HashSet<GameObject> Doomed = new HashSet<GameObject>();
    internal static string ActiveScene, SceneToLoad;
    static readonly HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

    // Empties the scene, builds the named one and wakes it.
    public static void Load(string name)
    {
        Objects.Clear();
        Doomed.Clear();
        _touching.Clear();
        ActiveScene = name;
        SceneToLoad = null;
        Builders[name]();
        if (SceneManager.sceneLoaded != null)
            SceneManager.sceneLoaded(SceneManager.GetActiveScene());
        WakeNew();
    }

    public static void Frame()
    {
        WakeNew();
        foreach (GameObject go in Objects.ToArray())
            if (go.activeSelf)
                foreach (Component component in go._components.ToArray())
                    if (component is MonoBehaviour behaviour && behaviour.enabled && behaviour._started)
                        Call(behaviour, "Update");
        CheckTriggers();
        Objects.RemoveAll(Doomed.Contains);
        Doomed.Clear();
        if (SceneToLoad != null)
            Load(SceneToLoad);
        Input.EndFrame();
    }

    // The Awakes of all new behaviours, then their Starts.
    static void WakeNew()
    {
        List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        foreach (GameObject go in Objects)
            if (go.activeSelf)
                foreach (Component component in go._components)
                    if (component is MonoBehaviour behaviour && !behaviour._awoken)
                        fresh.Add(behaviour);
        foreach (MonoBehaviour behaviour in fresh)
        {
            behaviour._awoken = true;
            Call(behaviour, "Awake");
        }
        foreach (MonoBehaviour behaviour in fresh)
        {
            behaviour._started = true;
            Call(behaviour, "Start");
        }
    }

    // OnTriggerEnter runs on both objects when their colliders start to overlap and either is a trigger.
    static void CheckTriggers()
    {
        List<Collider> colliders = new List<Collider>();
        foreach (GameObject go in Objects)
            if (go.activeSelf && go.GetComponent<Collider>() != null)
                colliders.Add(go.GetComponent<Collider>());
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                if (!overlap || !(a.isTrigger || b.isTrigger))
                    _touching.Remove((a, b));
                else if (_touching.Add((a, b)))
                    foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                        foreach (Component component in self.gameObject._components.ToArray())
                            Call(component, "OnTriggerEnter", other);
            }
    }

    // Unity calls these methods by name, private ones too.
    static void Call(Component component, string method, params object[] args)
    {
        MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (info != null)
            info.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
