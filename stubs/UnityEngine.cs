// A plain stand-in for Unity and TextMeshPro, with no drawing and no sound. "Host side" marks what only the example and tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object { public string name; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
    }

    public class GameObject : Object
    {
        public List<Component> components = new();
        public Transform transform;
        public bool activeSelf = true;

        // Host side: the new object joins the scene being built.
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.building.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Looks only at the direct children and includes inactive ones; Unity searches the whole
        /// hierarchy below and skips inactive children by default.
        /// </summary>
        public T GetComponentInChildren<T>() => components.Concat(transform.children.SelectMany(t => t.gameObject.components)).OfType<T>().FirstOrDefault();

        // Host side.
        public T AddComponent<T>() where T : Component, new() {
            T component = new() { gameObject = this };
            components.Add(component);
            return component;
        }

        // Host side: calls the method, private or public, on each MonoBehaviour.
        public void SendMessage(string methodName) {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>()) {
                behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
        }

        // Host side.
        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal List<Transform> children = new();
        // Host side.
        public void SetParent(Transform parent) { parent.children.Add(this); }
    }

    public class Coroutine { internal IEnumerator routine; }

    public class MonoBehaviour : Component
    {
        internal List<Coroutine> coroutines = new();

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new() { routine = routine };
            routine.MoveNext();
            coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) { coroutines.Remove(coroutine); }
    }

    /// <summary>
    /// Found by the object name Main Camera; Unity's Camera.main finds the camera tagged
    /// MainCamera.
    /// </summary>
    public class Camera : Component { public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>(); }

    public class Animator : Component
    {
        // Host side: what the screen shows.
        public Dictionary<string, object> values = new();
        public void SetTrigger(string name) { values[name] = "set"; }
        public void SetFloat(string name, float value) { values[name] = value; }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool enabled = true;
        public float volume = 1f;
        public void PlayOneShot(AudioClip clip) { if (enabled) { Console.WriteLine(gameObject.name + " plays " + clip.name); } }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new();

        public static int GetInt(string key) => int.Parse(values.GetValueOrDefault(key, "0"));
        public static float GetFloat(string key) => float.Parse(values.GetValueOrDefault(key, "0"));
        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(); }
        public static void Save() { File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value)); }
        // Host side, for the tests.
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Input
    {
        // Host side: set by the host, the key for one frame.
        public static Vector3 acceleration;
        public static string keyDown;
        public static bool GetKeyDown(string key) => key == keyDown;
    }

    /// <summary>
    /// A fixed 0.02 seconds, so timings depend only on frame counts; in Unity deltaTime is the
    /// measured length of the last frame.
    /// </summary>
    public static class Time { public const float deltaTime = 0.02f; }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
}

namespace UnityEngine.UI
{
    public class Graphic : Component { public Color color = new Color(1f, 1f, 1f); }

    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : Component
    {
        // Host side: the listener wired by the scene.
        public Action onValueChanged;
    }

    public class Toggle : Selectable
    {
        bool on;
        public bool isOn { get => on; set { if (value != on) { on = value; onValueChanged?.Invoke(); } } }
    }

    public class Slider : Selectable
    {
        float current;
        /// <summary>
        /// Any value is kept, where a Unity Slider clamps it to its minimum and maximum.
        /// </summary>
        public float value { get => current; set { if (value != current) { current = value; onValueChanged?.Invoke(); } } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host side: the scene builders, the open scene and the one being built.
        public static Dictionary<string, Action> builders = new();
        public static List<GameObject> objects = new();
        internal static List<GameObject> building = new();

        public static void LoadScene(string sceneName) {
            if (!builders.ContainsKey(sceneName)) { Debug.Log("Scene '" + sceneName + "' couldn't be loaded"); return; }
            Close();
            builders[sceneName]();
            objects = building;
            building = new();
            Send("Awake");
            Send("Start");
        }

        // Host side: OnDisable to the open scene, then it is closed.
        public static void Close() { Send("OnDisable"); objects = new(); }

        // Host side: one frame.
        public static void Frame() {
            // No Update is sent here, and FixedUpdate runs once per frame; Unity calls Update
            // every frame and runs FixedUpdate on its own fixed-time schedule.
            Send("FixedUpdate");
            foreach (MonoBehaviour behaviour in objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>())) {
                behaviour.coroutines.RemoveAll(coroutine => !coroutine.routine.MoveNext());
            }
            Send("LateUpdate");
            Input.keyDown = null;
        }

        static void Send(string methodName) { foreach (GameObject o in objects.Where(o => o.activeSelf)) { o.SendMessage(methodName); } }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { public string text = ""; }
}
