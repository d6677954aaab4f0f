// Stand-in for the Unity engine: only what the scripts, the start and the tests use. Rotations are about z alone (2D),
// positions are world positions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Object
{
    public string name;

    public static implicit operator bool(Object o) => o != null;

    /// <summary>
    /// Searches inactive objects too, unlike Unity's FindObjectOfType, which by default skips them.
    /// </summary>
    public static T FindObjectOfType<T>() => SceneManager.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Copies the prefab into the scene: serialized fields are copied, into the copy where they pointed into the prefab.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original, map);
        foreach (var (o, c) in map)
        {
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
            {
                var v = f.GetValue(o);
                f.SetValue(c, v is Object x && map.TryGetValue(x, out var y) ? y : v);
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        lock (SceneManager.Objects)
            SceneManager.Objects.AddRange(map.Values.OfType<GameObject>());
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = new GameObject();
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (var component in original.components.Skip(1))
        {
            copy.components.Add((Component)(map[component] = (Component)Activator.CreateInstance(component.GetType())));
        }
        foreach (var child in original.transform.children)
        {
            Copy(child.gameObject, map).transform.SetParent(copy.transform);
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    internal List<Component> components = new();
    public Transform transform => (Transform)components[0];

    public GameObject() => AddComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Sets only this object's flag. Unlike Unity, children of a deactivated object stay active and
    /// keep running.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        lock (SceneManager.Objects)
            return SceneManager.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    internal List<Transform> children = new();

    public Vector3 up
    {
        get => rotation * new Vector3(0, 1, 0);
        set => rotation = new Quaternion(MathF.Atan2(-value.x, value.y) * 180 / MathF.PI);
    }

    /// <summary>
    /// Only adds to the new parent's child list. Unlike Unity, the child is never removed from an
    /// earlier parent and does not move with its parent afterwards.
    /// </summary>
    public void SetParent(Transform parent) => parent.children.Add(this);

    public void Translate(Vector3 translation) => position += rotation * translation;
}

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static Vector2 left => new(-1, 0);
    public static Vector2 right => new(1, 0);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static Vector2 operator /(Vector2 v, float f) => new(v.x / f, v.y / f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static float Distance(Vector3 a, Vector3 b) => new System.Numerics.Vector3(a.x - b.x, a.y - b.y, a.z - b.z).Length();
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
}

public record struct Vector3Int(int x, int y, int z);

// The angle about z, in degrees.
public record struct Quaternion(float angle)
{
    public static Quaternion identity => default;

    public static Quaternion Euler(float x, float y, float z) => new(z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        float a = q.angle * MathF.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
        return new(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public static class Mathf
{
    // Perlin noise: gradients (±1, ±1) picked by a hash at the lattice points, blended by the fade curve.
    public static float PerlinNoise(float x, float y)
    {
        int X = (int)MathF.Floor(x), Y = (int)MathF.Floor(y);
        float u = x - X, v = y - Y;
        return (Fade(Fade(Gradient(X, Y, u, v), Gradient(X + 1, Y, u - 1, v), u), Fade(Gradient(X, Y + 1, u, v - 1), Gradient(X + 1, Y + 1, u - 1, v - 1), u), v) + 1) / 2;
    }

    static float Fade(float a, float b, float t) => a + (b - a) * t * t * t * (t * (t * 6 - 15) + 10);

    static float Gradient(int X, int Y, float x, float y)
    {
        int h = (X * 73856093 ^ Y * 19349663) >> 9;
        return ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y);
    }
}

public static class Time
{
    public static float deltaTime;
}

public enum KeyCode { W, A, S, D }

// The start and the tests set the keys held and the mouse.
public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static Vector3 mousePosition;

    public static bool GetKey(KeyCode key) => held.Contains(key);
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static void SetInt(string key, int value) => ints[key] = value;

    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

// An 800 by 600 pixel screen, 100 pixels a unit, centred on the camera.
public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

    public Vector3 ScreenToWorldPoint(Vector3 p) => new((p.x - 400) / 100 + transform.position.x, (p.y - 300) / 100 + transform.position.y, 0);
}
