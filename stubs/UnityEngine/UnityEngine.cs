// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't run here: only the members that src/, the host example and the tests call, with Unity's
// names and meanings. PlayerLoop is the stand-in's own part: the player loop for the host to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Prints only x and y, to at most two decimals; Unity's Vector3.ToString includes z as
        /// well.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Color
    {
        public static readonly Color white = new Color(1, 1, 1, 1);
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        public string name;

        /// <summary>A copy of the object with copies of its components, in the running scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            PlayerLoop.objects.Add(this);
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the coroutine up to its first yield now, and a step each frame after.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                PlayerLoop.coroutines.Add(routine);
            }
        }
    }

    public class Camera : Component
    {
        public Rect rect = new Rect { width = 1, height = 1 };

        /// <summary>
        /// Takes the first object holding a Camera; Unity's Camera.main is the enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => PlayerLoop.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>An orthographic camera at the origin showing 5 units above and below its centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float width = rect.width * Screen.width, height = rect.height * Screen.height;
            return new Vector3(rect.x * Screen.width + width / 2 + position.x * height / 10,
                rect.y * Screen.height + height / 2 + position.y * height / 10, position.z);
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>Loads Resources/path.png that ships with the game, or null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Only checks for a .png file and returns a fresh object named after the path, with no
            // content; Unity's Resources.Load loads the asset itself, of any type.
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return found ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying is never reset here, so it stays true once Play has run; in Unity it turns
            // false when the clip ends.
            isPlaying = true;
            Console.WriteLine("Sound plays: " + gameObject.name);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable so the host and tests can set the size; Unity's Screen.width and Screen.height
        /// are read-only.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Input
    {
        /// <summary>The key the host pressed for the coming frame.</summary>
        public static KeyCode pressed;

        public static bool GetKeyDown(KeyCode key) => key == pressed;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
        static readonly Dictionary<string, string> values = File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(path);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool hasQuit;
        public static string openedURL;

        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        /// <summary>
        /// Only sets the flag that the host's loop checks; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => hasQuit = true;

        /// <summary>Stands for the device's browser.</summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Browser opens " + url);
        }
    }

    /// <summary>A real HTTP GET through the proxy that http_proxy names.</summary>
    public class WWW
    {
        readonly Task download;
        public string text, error;

        public WWW(string url)
        {
            download = Get(url, Environment.GetEnvironmentVariable("http_proxy"));
        }

        public bool isDone => download.IsCompleted;

        async Task Get(string url, string proxy)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
                using HttpResponseMessage response = await new HttpClient(handler).GetAsync(url);
                text = await response.Content.ReadAsStringAsync();
                error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    public class TouchScreenKeyboard
    {
        /// <summary>The keyboard that is open, for the host to type into.</summary>
        public static TouchScreenKeyboard opened;
        public string text;

        public static TouchScreenKeyboard Open(string text) => opened = new TouchScreenKeyboard { text = text };
    }

    /// <summary>What Unity's player loop does, for the host to drive.</summary>
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene, sceneToLoad;
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = StartNew();
            behaviours.ForEach(b => Call(b, "Update"));
            behaviours.ForEach(b => Call(b, "OnGUI"));
            foreach (IEnumerator routine in coroutines.ToList())
            {
                if (!(routine.Current is WWW www && !www.isDone) && !routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
            Input.pressed = KeyCode.None;
            if (sceneToLoad != null)
            {
                Load();
            }
            if (Application.targetFrameRate > 0)
            {
                Thread.Sleep(1000 / Application.targetFrameRate);
            }
        }

        /// <summary>Calls Start on the behaviours that have not started, and returns all of them.</summary>
        static List<MonoBehaviour> StartNew()
        {
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            behaviours.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
            return behaviours;
        }

        /// <summary>
        /// The running scene's objects and coroutines go; the asked-for scene's are built and started,
        /// so that the host's next tap, like a player's, comes after Start.
        /// </summary>
        public static void Load()
        {
            scene = sceneToLoad;
            sceneToLoad = null;
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            scenes[scene]();
            StartNew();
        }

        public static void Tap(GameObject tapped)
        {
            tapped.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnMouseDown"));
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => PlayerLoop.sceneToLoad = sceneName;

        // The scene that LoadScene builds next replaces the running one, which leaves nothing to unload.
        public static void UnloadScene(string sceneName)
        {
        }
    }
}
