// Stand-in for the Unity engine, not the engine: only the members that the game's scripts in
// Assembly-CSharp/src call, and a plain frame loop (Engine) that a player program such as example/
// drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. The player program hands in its scene table, loads the first scene and runs
    /// frames; every GameObject made meanwhile belongs to the scene that is loaded.
    /// </summary>
    public static class Engine
    {
        public static Action<string> SceneTable;
        public static string Scene { get; private set; }
        public static readonly List<GameObject> Objects = new List<GameObject>();

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static DateTime lastFrame = DateTime.Now;
        internal static string nextScene;

        public static void LoadScene(string sceneName)
        {
            Objects.Clear();
            coroutines.Clear();
            nextScene = null;
            Scene = sceneName;
            SceneTable(sceneName);
        }

        /// <summary>
        /// One frame: Start for each new behaviour, Update for each, the coroutines whose wait is
        /// over, the objects whose Destroy is due, then the scene change that was asked for. Says
        /// whether the scene changed.
        /// </summary>
        public static bool Frame()
        {
            DateTime now = DateTime.Now;
            Time.time += (float)(now - lastFrame).TotalSeconds * Time.timeScale;
            lastFrame = now;

            // Only Start and Update are called, found by name through reflection; Awake, OnEnable
            // and LateUpdate never run, unlike in Unity.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.wake <= Time.time && coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            Objects.RemoveAll(o => o.destroyAt <= Time.time);
            // Coroutines stop here only when their object is destroyed; Unity also stops them when
            // the object is deactivated.
            coroutines.RemoveAll(c => !Objects.Contains(c.owner.gameObject));
            if (nextScene == null)
            {
                return false;
            }
            LoadScene(nextScene);
            return true;
        }

        /// <summary>Runs frames, about sixty a second, for the given seconds of the clock.</summary>
        public static void Run(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            do
            {
                Frame();
                Thread.Sleep(15);
            } while (DateTime.Now < end);
        }

        /// <summary>Runs a piece of script code; what it throws is printed, as the engine logs it.</summary>
        public static void Safely(Action script)
        {
            try
            {
                script();
            }
            catch (Exception e)
            {
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            // Only an object's own active flag counts here, so a child under an inactive parent
            // still runs; Unity runs only behaviours that are active in the hierarchy.
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null && Objects.Contains(b.gameObject))
            {
                Safely(() => m.Invoke(b, null));
            }
        }

        internal static void Step(Coroutine c)
        {
            bool more = false;
            Safely(() => more = c.body.MoveNext());
            coroutines.Remove(c);
            if (more)
            {
                // Only WaitForSeconds delays a resume; any other yielded value, a nested coroutine
                // included, resumes next frame, whereas Unity waits for a yielded coroutine to
                // finish.
                c.wake = c.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
                coroutines.Add(c);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal float wake;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies a GameObject with copies of its components and of its children, under the parent given.</summary>
        public static T Instantiate<T>(T template, Transform parent = null) where T : Object
        {
            // Only a GameObject template is handled here; Unity also accepts a component as
            // template and returns the matching component of the copy.
            var original = template as GameObject;
            var children = Engine.Objects.Where(o => o.transform.parent == original.transform).ToList();
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.parent = parent;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (GameObject child in children)
            {
                Instantiate(child, copy.transform);
            }
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Destroying a component marks its whole GameObject here, unlike Unity, which removes
            // just that component.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.destroyAt = Time.time + t;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal float? destroyAt;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>The new object joins the loaded scene, under a name no other object there has.</summary>
        public GameObject(string name)
        {
            string unique = name;
            // Unity lets objects share a name; this stub appends a number instead, so each object
            // has a name of its own.
            for (int n = 1; Engine.Objects.Any(o => o.name == unique); n++)
            {
                unique = name + " (" + n + ")";
            }
            this.name = unique;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.Objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeSelf);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A behaviour's public fields of an engine object type that are still null get a new object,
        /// as the scene would hand it in: named after the field (after this object and the field when
        /// that name is taken), holding the component that the field's type names.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    bool engineObject = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    // Unity leaves such a field null when the scene assigns nothing.
                    if (engineObject && f.GetValue(c) == null)
                    {
                        var go = new GameObject(Engine.Objects.Any(o => o.name == f.Name) ? name + "." + f.Name : f.Name);
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
                    }
                }
            }
            return c;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Gives the object the component when it lacks it, as the scene's object would have it.</summary>
        public T GetComponent<T>() where T : Component
        {
            // Unity returns null when the component is missing; here that case never gives null.
            return components.OfType<T>().FirstOrDefault() ?? AddComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject copy)
        {
            // This is a shallow copy: fields that point at other objects keep pointing at the
            // originals, while Unity remaps references inside the cloned hierarchy to the clones.
            var c = (Component)MemberwiseClone();
            c.gameObject = copy;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Transform parent { get; set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, and the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, body = routine };
            Engine.Step(c);
            return c;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0f, 0f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true for good, as no clip length is tracked; in Unity it turns false
            // when the clip ends.
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        /// <summary>
        /// This is always one second, whatever duration the system has in Unity.
        /// </summary>
        public MainModule main => new MainModule { duration = 1f };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Application
    {
        /// <summary>A setting here: the player program points it at the folder that holds info.json.</summary>
        public static string persistentDataPath { get; set; } = ".";
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Reads the art that Assembly-CSharp/Resources puts beside the build.</summary>
    public static class Resources
    {
        static string Folder(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Folder(path);
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Any();
            return found ? new T { name = Path.GetFileName(path) } : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Folder(path + "/");
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).OrderBy(f => f).Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    /// <summary>Achievements go to the platform that is active; with none, they are printed.</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Active != null)
            {
                Active.ReportProgress(achievementID, progress, callback);
            }
            else
            {
                Console.WriteLine("achievement " + achievementID + " " + progress);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame, as in the engine.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void RemoveListener(UnityAction call)
        {
            listeners -= call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
        public Graphic targetGraphic => image;
    }

    public class InputField : Component
    {
        public string text { get; set; } = "";
    }

    /// <summary>The value stays between 0 and maxValue, as the engine's slider keeps it.</summary>
    public class Slider : Component
    {
        float current;
        float max = 1f;

        public float value
        {
            get { return current; }
            set { current = Math.Max(0f, Math.Min(max, value)); }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }
    }
}
