// Stand-in for the Unity engine's UnityEngine namespace: the members that the game's scripts and
// the example use, and Engine, the frame loop that the Unity player would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>Copies the object and its components' fields, keeping its active state.</summary>
    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components = original.components.Select(c => c.Copy(copy)).ToList();
        copy.transform = (Transform)copy.components[0];
        copy.SetActive(original.activeSelf);
        Engine.Wake(copy);
        return copy;
    }

    /// <summary>
    /// Takes the object out of the scene at once, unlike Unity, which destroys it after the current
    /// frame's updates; no OnDestroy is sent here, while Unity sends one.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Engine.Sleep(obj);
        obj.destroyed = true;
        Engine.scene.Remove(obj);
    }

    public static T FindObjectOfType<T>() where T : Component
    {
        return Engine.scene.Where(obj => obj.activeSelf).Select(obj => obj.GetComponent<T>()).FirstOrDefault(c => c != null);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal bool destroyed;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public void SetActive(bool value)
    {
        if (value != activeSelf)
        {
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.Sleep(this);
            }
        }
    }

    /// <summary>
    /// Only adds the component, unlike Unity, which calls Awake and OnEnable at once on a script
    /// added to an active object; here they wait for Engine.Wake.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.scene.Find(obj => obj.activeSelf && obj.name == name);

    public static GameObject FindWithTag(string tag) => Engine.scene.Find(obj => obj.activeSelf && obj.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal Component Copy(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        if (copy is MonoBehaviour script)
        {
            script.awoken = script.enabled = script.started = false;
        }
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
}

public class Collider : Component
{
}

public class CanvasGroup : Component
{
    float value = 1;
    public float alpha { get => value; set => this.value = Math.Clamp(value, 0f, 1f); }
}

public class Sprite : Object
{
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => PlayOneShot(clip);

    public void PlayOneShot(AudioClip clip)
    {
        if (AudioListener.volume != 0)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }
}

public static class AudioListener
{
    public static float volume = 1;
}

public class MonoBehaviour : Component
{
    internal bool awoken, enabled, started;

    public static void print(object message) => Console.WriteLine(message);

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

    /// <summary>Counts down in scaled time, so it stops while Time.timeScale is 0.</summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        float left = time;
        Engine.Add(this, methodName, () =>
        {
            left -= Time.deltaTime;
            if (left > 0)
            {
                return true;
            }
            Engine.Call(this, methodName);
            left += repeatRate;
            return repeatRate > 0;
        });
    }

    public void CancelInvoke(string methodName) => Engine.jobs.ForEach(job => job.dead |= job.owner == this && job.name == methodName);

    /// <summary>Runs to the first yield at once, then one step a frame.</summary>
    public void StartCoroutine(IEnumerator routine)
    {
        // Yielded values are ignored and each later step waits exactly one frame, unlike Unity,
        // which honors waits such as WaitForSeconds; nothing is returned, where Unity returns a
        // Coroutine.
        if (routine.MoveNext())
        {
            Engine.Add(this, null, routine.MoveNext);
        }
    }
}

public struct Vector3
{
    public float x, y, z;
    public static Vector3 one = new Vector3(1, 1, 1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public struct Quaternion
{
    public float x, y, z, w;
    public static Quaternion identity = new Quaternion { w = 1 };
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class AsyncOperation
{
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime;
}

public static class Debug
{
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Holds the ints in memory for this process only, unlike Unity, which saves them between runs.
    /// </summary>
    static Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) => ints[key] = value;

    public static void DeleteAll() => ints.Clear();
}

/// <summary>
/// What the Unity player does: loads the scenes that the example registers and runs the frames.
/// </summary>
public static class Engine
{
    const float frame = 1 / 64f;
    static Dictionary<int, Action> builders = new Dictionary<int, Action>();
    internal static List<GameObject> scene = new List<GameObject>();
    internal static List<Job> jobs = new List<Job>();
    static bool building;
    internal static int nextScene = -1;

    public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

    /// <summary>Runs frames for the given seconds, at least one.</summary>
    public static void Run(float seconds)
    {
        for (int i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0; i--)
        {
            if (nextScene >= 0)
            {
                Load();
            }
            // Every frame lasts a fixed 1/64 s scaled by timeScale, unlike Unity, which measures
            // real frame time.
            Time.deltaTime = frame * Time.timeScale;
            foreach (Job job in jobs.ToArray())
            {
                job.dead |= job.owner.gameObject.destroyed || !job.step();
            }
            jobs.RemoveAll(job => job.dead);
            List<MonoBehaviour> scripts = scene.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(script => script.enabled && !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(script => script.enabled && script.started))
            {
                Call(script, "Update");
            }
        }
    }

    static void Load()
    {
        int index = nextScene;
        nextScene = -1;
        scene.ToList().ForEach(Object.Destroy);
        if (!builders.ContainsKey(index))
        {
            Debug.LogError("Scene " + index + " is not in the build");
            return;
        }
        // Awake and OnEnable wait until the whole scene is built and wired.
        building = true;
        builders[index]();
        building = false;
        scene.ToList().ForEach(Wake);
    }

    internal static void Wake(GameObject obj)
    {
        foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
        {
            if (building || !obj.activeSelf || obj.destroyed)
            {
                return;
            }
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            if (!script.enabled)
            {
                script.enabled = true;
                Call(script, "OnEnable");
            }
        }
    }

    internal static void Sleep(GameObject obj)
    {
        foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().Where(script => script.enabled && !obj.destroyed).ToList())
        {
            script.enabled = false;
            Call(script, "OnDisable");
        }
    }

    internal static void Call(MonoBehaviour script, string methodName, params object[] args)
    {
        MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal static void Add(Component owner, string name, Func<bool> step) => jobs.Add(new Job { owner = owner, name = name, step = step });

    internal class Job
    {
        public Component owner;
        public string name;
        public Func<bool> step;
        public bool dead;
    }
}
