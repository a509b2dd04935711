// Stand-in for the Unity engine, written from the game scripts' calls (not Unity's code): objects with
// components, find by name and tag, the frame loop with its messages and coroutines, scene loading, time,
// input, prefs and the rest of the engine's statics. Engine is what the host (example/) drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {

        public static void Destroy(GameObject obj) {
            obj.Destroyed = true;
            GameObject.All.Remove(obj);
        }

        /// <summary>
        /// Keeps the object when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject obj) {
            obj.Kept = true;
        }
    }

    public class GameObject : Object {

        //every object of the loaded scene and every kept one
        internal static readonly List<GameObject> All = new List<GameObject>();

        public string name, tag = "Untagged";
        internal bool Kept, Destroyed;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            All.Add(this);
            AddComponent(typeof(Transform));
        }

        public Transform transform => (Transform)Components[0];

        /// <summary>
        /// Adds a component; a script gets Awake at once.
        /// </summary>
        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        //objects have no children here, so its own
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public static GameObject Find(string name) => All.Find(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => All.Find(g => g.tag == tag);
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(string type) => gameObject.Components.Find(c => c.GetType().Name == type);

        public T[] GetComponents<T>() => gameObject.Components.OfType<T>().ToArray();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {

        internal bool Started;

        /// <summary>
        /// Runs the coroutine at once up to its first yield; the frames run the rest.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Engine.Step(new Engine.Routine { Owner = this, Body = routine });
        }
    }

    public class Transform : Component {

        public Vector3 position, eulerAngles, localScale = Vector3.one;

        //no parents here, so the local position is the position
        public Vector3 localPosition { get => position; set => position = value; }

        public void Rotate(float x, float y, float z) {
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
        }

        /// <summary>
        /// Turns to face the target across the ground.
        /// </summary>
        public void LookAt(Vector3 target) {
            eulerAngles = Quaternion.LookRotation(target - position).eulerAngles;
        }

        public void Translate(Vector3 move) {
            position = position + move;
        }
    }

    public class WaitForSeconds {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute {
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// What the host drives the engine with: frames, the end of a frame, messages to scripts, and what it shows.
    /// </summary>
    public static class Engine {

        //each line the player would see or hear: texts, sounds, animations, scene loads
        public static Action<string> Output = line => { };

        //set once the game has quit
        public static bool Quitting;

        internal class Routine {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Wait;
        }

        static readonly List<Routine> Routines = new List<Routine>();

        /// <summary>
        /// Sends a message (Start, Update, OnTriggerEnter...) to a script that has it; its error is logged, as Unity does.
        /// </summary>
        public static void Send(Component script, string message, params object[] args) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e) {
                Console.Error.WriteLine(e);
            }
        }

        internal static void SendAll(string message) {
            foreach (MonoBehaviour script in Scripts()) {
                if (!script.gameObject.Destroyed) {
                    Send(script, message);
                }
            }
        }

        static List<MonoBehaviour> Scripts() => GameObject.All.SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToList();

        internal static void Step(Routine routine) {
            try {
                if (!routine.Body.MoveNext()) {
                    return;
                }
            }
            catch (Exception e) {
                Console.Error.WriteLine(e);
                return;
            }
            routine.Wait = (routine.Body.Current as WaitForSeconds)?.Seconds ?? 0;
            Routines.Add(routine);
        }

        /// <summary>
        /// One frame of the given seconds: Start on new scripts, Update on all, then the coroutines that are due.
        /// </summary>
        public static void Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            List<Routine> waiting = Routines.ToList();
            StartNew();
            SendAll("Update");
            foreach (Routine routine in waiting) {
                if (routine.Owner.gameObject.Destroyed) {
                    Routines.Remove(routine);
                }
                else if ((routine.Wait -= Time.deltaTime) <= 0.0001f) {
                    Routines.Remove(routine);
                    Step(routine);
                }
            }
            Input.Key = null;
            EndFrame();
        }

        /// <summary>
        /// The end of a frame: a scene asked for is loaded, and its scripts start.
        /// </summary>
        public static void EndFrame() {
            if (SceneManagement.SceneManager.Load()) {
                StartNew();
            }
        }

        static void StartNew() {
            foreach (MonoBehaviour script in Scripts()) {
                if (!script.Started && !script.gameObject.Destroyed) {
                    script.Started = true;
                    Send(script, "Start");
                }
            }
        }
    }

    public static class Application {

        /// <summary>
        /// Quits: every script gets OnApplicationQuit, and the host sees Engine.Quitting.
        /// </summary>
        public static void Quit() {
            Engine.SendAll("OnApplicationQuit");
            Engine.Quitting = true;
        }
    }

    public static class Time {
        public static float timeScale = 1, deltaTime;
    }

    public static class Input {

        //the key held down for the next frame
        public static string Key;

        public static bool GetKeyDown(string name) => name == Key;
    }

    public static class Debug {

        //the engine's log goes to standard error
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen {
        public static int width = 1280, height = 720;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// Kept in a plain text file, a "key=value" line each; the PLAYERPREFS environment variable points it elsewhere.
    /// </summary>
    public static class PlayerPrefs {

        static readonly string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static readonly Dictionary<string, string> Prefs = File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void DeleteAll() => Prefs.Clear();

        public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// The game's fonts are missing art: each is a blank placeholder.
    /// </summary>
    public static class Resources {

        public static Object Load(string path) => new Font();

        public static Object GetBuiltinResource(Type type, string path) => new Font();
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public static class SceneManager {

        //the host's: builds the objects of the named scene
        public static Action<string> Builder;

        static string Active, Asked;

        //loaded at the end of the frame, as in Unity
        public static void LoadScene(string name) {
            Asked = name;
        }

        public static Scene GetActiveScene() => new Scene { name = Active };

        internal static bool Load() {
            if (Asked == null) {
                return false;
            }
            Active = Asked;
            Asked = null;
            foreach (GameObject obj in GameObject.All.ToList()) {
                if (!obj.Kept) {
                    Object.Destroy(obj);
                }
            }
            Engine.Output("scene: " + Active);
            Builder(Active);
            return true;
        }
    }
}
