// Stands in for the Unity engine, which is not here and is not rebuilt: only what src/, the example
// and the tests call. Physics is plain circle overlaps; Engine is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Timer = (float due, UnityEngine.GameObject owner, System.Action act);

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 down => new Vector3(0, -1);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
    }
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

// Only the z angle, in degrees: all that 2D needs.
public struct Quaternion { public Vector3 eulerAngles; }

public class Object
{
    public virtual string name { get; set; }

    // Copies the object and its components' fields; for a component, returns that of the copy.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject from = original as GameObject ?? (original as Component).gameObject;
        GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
        // Copies only this object's own components, shallowly. Child objects are not copied, and
        // fields pointing into the original's hierarchy still point there. Unity copies the
        // children and repoints such fields to them.
        copy.comps = from.comps.Select(c => c.copy(copy)).ToList();
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return (T)(original is GameObject ? copy : (Object)copy.comps[from.comps.IndexOf(original as Component)]);
    }
    public static void Destroy(Object obj, float t = 0)
    {
        GameObject o = (GameObject)obj;
        // Removes only the object, not its children, and a component passed in fails the cast.
        // Unity destroys the children too and can remove a single component.
        Engine.later(t, null, () => Engine.scene.Remove(o));
    }
}

public class GameObject : Object
{
    public string tag;
    internal bool active = true;
    internal List<Component> comps = new();
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.scene.Add(this);
    }
    public Transform transform => (Transform)comps[0];
    public GameObject gameObject => this;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) { active = value; }
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        comps.Add(c);
        return c;
    }

    // Active objects only; "a/b/c" names c under b under a.
    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeInHierarchy && path(o.transform).EndsWith("/" + name));
    static string path(Transform t) => (t.parent == null ? "" : path(t.parent)) + "/" + t.name;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component copy(GameObject to)
    {
        Component c = (Component)MemberwiseClone();
        c.gameObject = to;
        if (c is MonoBehaviour b) b.started = false;
        return c;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;
    public void Translate(Vector3 v)
    {
        float c = MathF.Cos(rotation.eulerAngles.z * MathF.PI / 180), s = MathF.Sin(rotation.eulerAngles.z * MathF.PI / 180);
        position += new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
    }
    public void Rotate(float xAngle, float yAngle, float zAngle) { rotation.eulerAngles.z += zAngle; }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public static void print(object message) => Console.WriteLine(message);
    public void Invoke(string methodName, float time)
    {
        Engine.later(time, gameObject, () => Engine.call(this, methodName));
    }
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Any yield other than WaitForSeconds, null included, resumes after zero delay within
            // the same frame's timers. Unity resumes a null yield on the next frame.
            Engine.later((routine.Current as WaitForSeconds)?.seconds ?? 0, gameObject, () => StartCoroutine(routine));
        }
    }
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public class Camera : Component
{
    public static Camera main => Engine.scene.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera")?.GetComponent<Camera>();

    // A fixed mapping: 100 screen pixels to a world unit, from the camera's position.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(position.x / 100, position.y / 100, position.z);
}

public class Rigidbody2D : Component { }

public class Collider2D : Component { public float radius; public bool isTrigger; }

public class Collision2D { public GameObject gameObject; }

public class AudioClip : Object { }

public static class AudioSource
{
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("♪ " + clip.name + " " + position);
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Time
{
    public static float time => Engine.frames * deltaTime;
    /// <summary>
    /// Every frame is exactly 0.02 s, whereas Unity measures each frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Input
{
    internal static bool down, held; // Fire1, the one button
    internal static string key;
    public static Vector3 mousePosition;
    public static bool GetButtonDown(string buttonName) => down;
    public static bool GetButton(string buttonName) => held;
    public static bool GetKeyDown(string name) => name == key;
}

// The host's side, for the example and the tests alone: the scene, its prefabs and its frames.
public static class Engine
{
    internal static List<GameObject> scene = new();
    internal static int frames;
    static List<Timer> timers = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static void Clear()
    {
        scene.Clear();
        timers.Clear();
        contacts.Clear();
        frames = 0;
    }

    // Keeps the object out of the scene, as Unity keeps an asset.
    public static void Prefab(GameObject o) { scene.Remove(o); }

    internal static void later(float t, GameObject owner, Action act) { timers.Add((Time.time + t, owner, act)); }

    internal static void call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }

    static void tell(Collider2D to, Collider2D other, string message)
    {
        object arg = message == "OnCollisionEnter2D" ? new Collision2D { gameObject = other.gameObject } : other;
        foreach (MonoBehaviour b in to.gameObject.comps.OfType<MonoBehaviour>()) call(b, message, arg);
    }

    // One frame with this input: Start and Update, the physics, then time and the timers now due.
    public static void Frame(bool fire1Down = false, bool fire1 = false, string key = null)
    {
        (Input.down, Input.held, Input.key) = (fire1Down, fire1, key);
        foreach (MonoBehaviour b in scene.SelectMany(o => o.comps.OfType<MonoBehaviour>()).ToList())
        {
            if (!b.gameObject.activeInHierarchy) continue;
            // Only Start and Update are called; Awake and OnEnable never are, unlike Unity.
            if (!b.started) call(b, "Start");
            b.started = true;
            call(b, "Update");
        }
        List<Collider2D> cols = scene.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<Collider2D>()).ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < cols.Count; i++)
        {
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider2D a = cols[i], b = cols[j];
                if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                bool first = !contacts.Contains((a, b));
                now.Add((a, b));
                // Contacts need no Rigidbody2D, and no Exit or collision Stay message is sent.
                // Unity needs a Rigidbody2D in the pair and sends both.
                string m = a.isTrigger || b.isTrigger ? (first ? "OnTriggerEnter2D" : "OnTriggerStay2D") : first ? "OnCollisionEnter2D" : null;
                if (m == null) continue;
                tell(a, b, m);
                tell(b, a, m);
            }
        }
        contacts = now;
        frames++;
        for (var t = due(); t.act != null; t = due())
        {
            timers.Remove(t);
            if (t.owner == null || scene.Contains(t.owner)) t.act();
        }
    }
    static Timer due() => timers.Where(t => t.due <= Time.time + 0.001f).OrderBy(t => t.due).FirstOrDefault();
}
