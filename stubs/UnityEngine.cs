// A stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public record WaitForSeconds(float seconds);
public struct Quaternion { public static Quaternion identity; }
public class AudioClip : Object { public float length; }
public class Collider2D : Component { }
public static class Time { public static float deltaTime, timeScale = 1; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
}

public class Object
{
    public string name;

    /// <summary>
    /// Removes only a GameObject, at once, and ignores any other object; Unity defers destruction
    /// to the end of the frame and also destroys components.
    /// </summary>
    public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);

    /// <summary>
    /// Returns nothing and copies no child objects, whereas Unity's Instantiate returns the clone
    /// with its hierarchy.
    /// </summary>
    public static void Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        foreach (Component component in original.components.Skip(1)) // all but the Transform
            copy.Add((Component)component.MemberwiseClone());
    }

    // Finds only in the active objects of the scene.
    public static T[] FindObjectsOfType<T>() =>
        Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    // A new object is in the active scene.
    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        transform = Add(new Transform());
        foreach (Type type in types)
            Add((Component)Activator.CreateInstance(type));
        Engine.scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value) =>
        components.ForEach(component => Engine.Call(component, methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

// foreach walks the children.
public class Transform : Component, IEnumerable
{
    public Vector3 position;
    List<Transform> children = new();
    /// <summary>
    /// Only adds to the parent's list; it neither records the parent nor detaches from an earlier
    /// one, as Unity's SetParent does.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);
    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine); }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1;
    double? playedAt;
    public void Play() => playedAt = Engine.realTime;
    // A clip that does not loop stops after its length, in unscaled time.
    public bool isPlaying => playedAt != null && (loop || Engine.realTime - playedAt < clip.length);

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        GameObject gameObject = new GameObject("One shot audio");
        gameObject.transform.position = position;
        // The one-shot object stays in the scene after its clip ends, whereas Unity destroys it
        // then.
        gameObject.Add(new AudioSource { clip = clip }).Play();
    }
}

// The engine's part: the scene, the clocks and the frame loop.
public static class Engine
{
    public static List<GameObject> scene = new();
    internal static Dictionary<IEnumerator, double> routines = new();
    internal static double time, realTime;

    // Start before the first Update, Update, then the coroutines that waited.
    public static void Frame(float seconds)
    {
        var waiting = routines.ToList();
        realTime += seconds;
        time += Time.deltaTime = seconds * Time.timeScale;
        Component[] live = Object.FindObjectsOfType<Component>();
        foreach (Component component in live.Where(c => !c.started))
        {
            component.started = true;
            Call(component, "Start");
        }
        foreach (Component component in live)
            Call(component, "Update");
        foreach (var (routine, resumeAt) in waiting)
            if (resumeAt <= time)
                Resume(routine);
    }

    // Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines[routine] = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        else
            routines.Remove(routine);
    }

    internal static void Call(Component component, string methodName, params object[] args) =>
        component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(component, args);
}
