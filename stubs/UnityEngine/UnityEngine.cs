// A stand-in for the Unity engine (4.x API), not the engine: what the scripts and their host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // A destroyed object compares equal to null.
    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var from = original as GameObject ?? ((Component)original).gameObject;
        var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = from.transform.localScale;
        // Only the object's own components are copied, shallowly and without an Awake call; Unity
        // also clones the children and calls Awake on the copies.
        foreach (var c in from.components.Skip(1))
        {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return original is Component ? copy.components[from.components.IndexOf((Component)original)] : copy;
    }

    // Takes the object, its components and children out of the scene at once.
    public static void Destroy(GameObject obj)
    {
        // Unity defers destruction to the end of the frame, so the object would still be found
        // until then.
        foreach (var child in obj.transform.children.ToArray())
        {
            Destroy(child.gameObject);
        }
        foreach (var o in obj.components.Prepend<Object>(obj))
        {
            o.destroyed = true;
        }
        GameObject.all.Remove(obj);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToArray())
        {
            // A message that no component answers is silently dropped here, while Unity's default
            // logs an error for a message with no receiver.
            var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Collider2D collider2D => GetComponent<Collider2D>();
    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
    public Renderer renderer => GetComponent<Renderer>();
    public AudioSource audio => GetComponent<AudioSource>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    /// <summary>
    /// Positions here are all absolute: a child does not move with its parent, unlike in Unity.
    /// </summary>
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;
    public Transform parent;
    internal IEnumerable<Transform> children => GameObject.all.Select(g => g.transform).Where(t => t.parent == this);
    public Transform root => parent == null ? this : parent.root;
    public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
}

// Covers the box of its position plus and minus half of its scale.
public class Collider2D : Behaviour
{
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
}

public class Sprite : Object
{
}

public class Animator : Behaviour
{
    /// <summary>
    /// Empty here; in Unity this sets the trigger on the animation controller.
    /// </summary>
    public void SetTrigger(string name) { }
}

public class AudioSource : Behaviour
{
    public void Play() { }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Physics2D
{
    static IEnumerable<Collider2D> Colliders(int layerMask) =>
        Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask >> c.gameObject.layer & 1) == 1);

    public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask) => OverlapCircleAll(point, 0, layerMask);

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
        Colliders(layerMask).Where(c =>
        {
            Vector3 p = c.transform.position, s = c.transform.localScale;
            float dx = Math.Max(Math.Abs(point.x - p.x) - Math.Abs(s.x) / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - p.y) - Math.Abs(s.y) / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }).ToArray();

    // Whether the segment crosses a box: no axis, x, y or the segment's normal, parts them.
    public static bool Linecast(Vector2 start, Vector2 end, int layerMask) =>
        Colliders(layerMask).Any(c =>
        {
            Vector3 p = c.transform.position, s = c.transform.localScale;
            float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2, dx = end.x - start.x, dy = end.y - start.y;
            return Math.Abs(start.x + dx / 2 - p.x) <= hx + Math.Abs(dx) / 2
                && Math.Abs(start.y + dy / 2 - p.y) <= hy + Math.Abs(dy) / 2
                && Math.Abs(dx * (p.y - start.y) - dy * (p.x - start.x)) <= Math.Abs(dx) * hy + Math.Abs(dy) * hx;
        });
}

public static class LayerMask
{
    // A layer's number is its index; the host adds the level's own.
    public static List<string> names = new List<string> { "Default" };
    public static int NameToLayer(string layerName) => names.IndexOf(layerName);
}

// The host fills the sets with what went down in this frame.
public static class Input
{
    public static HashSet<string> buttonsDown = new HashSet<string>();
    public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public enum KeyCode
{
    Escape
}

// No scene files: LoadLevel only records the index.
public static class Application
{
    public static int loadedLevel;
    public static bool hasQuit;
    public static void LoadLevel(int index) => loadedLevel = index;
    public static void Quit() => hasQuit = true;
}
