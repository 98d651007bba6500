// A plain stand-in for the Unity engine: only what the scripts in src/ call and what a host needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    /// <summary>
    /// Destroy only sets a flag, at once: a destroyed component is skipped by GetComponent,
    /// SendMessage and Frame, but a destroyed GameObject still runs its scripts; Unity removes the
    /// object with all its components after the current frame's updates.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var c in original.live.Where(c => c is not Transform))
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour b) { b.started = false; b.routines = new(); }
            copy.components.Add(clone);
        }
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    public GameObject gameObject => this;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    internal IEnumerable<Component> live => components.Where(c => !c.destroyed);
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => live.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public void SendMessage(string methodName, object value)
    {
        foreach (var c in live.ToList()) c.Call(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal void Call(string method, params object[] args)
    {
        if (!destroyed)
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal List<IEnumerator> routines = new();

    public void StartCoroutine(IEnumerator routine) => routines.Add(routine);
}

public class Collider : Component { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
}

/// <summary>
/// Nothing here moves a body by its velocity or applies gravity, as Unity's physics does each fixed
/// step.
/// </summary>
public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public bool freezeRotation;

    public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * Time.deltaTime;
}

public record struct Vector3(float x, float y, float z)
{
    Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 n => new(x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
    public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
    public static Vector3 operator *(Quaternion q, Vector3 v) => new(N.Vector3.Transform(v.n, q.q));
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : new(current.n + (target.n - current.n) * (maxDistanceDelta / distance));
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal N.Quaternion q;

    public static Quaternion identity => new() { q = N.Quaternion.Identity };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new() { q = a.q * b.q };

    // Degrees, applied about z, then x, then y.
    internal static Quaternion Euler(float x, float y, float z) =>
        new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg) };
    const float Deg = MathF.PI / 180;
}

public enum KeyCode { Space, Escape }

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> keysDown = new();

    /// <summary>
    /// An axis never set reads 0 here, while Unity throws for an axis not defined in its input
    /// settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

/// <summary>
/// Fixed at 0.02 for Update as for FixedUpdate; Unity measures deltaTime per frame outside
/// FixedUpdate.
/// </summary>
public static class Time { public static readonly float deltaTime = 0.02f; }

public static class Application
{
    public static bool isPlaying { get; internal set; } = true;
    public static void Quit() => isPlaying = false;
}

public static class Cursor { public static bool visible = true; }

// What the host calls.
public static class Engine
{
    public static readonly List<GameObject> scene = new();

    public static void Frame(int fixedSteps = 1)
    {
        var scripts = scene.Where(o => o.activeSelf).SelectMany(o => o.live).OfType<MonoBehaviour>().ToList();
        foreach (var b in scripts.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
        for (int i = 0; i < fixedSteps; i++) foreach (var b in scripts) b.Call("FixedUpdate");
        foreach (var b in scripts) b.Call("Update");
        foreach (var b in scripts.Where(b => !b.destroyed)) b.routines.RemoveAll(r => !r.MoveNext());
        Input.keysDown.Clear();
    }

    public static void Reset()
    {
        scene.Clear();
        Application.isPlaying = true;
        Cursor.visible = true;
        SceneManagement.SceneManager.requested = null;
    }
}
