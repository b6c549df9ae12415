// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's scripts
// call. Engine, at the bottom, is this stand-in's own: it runs the frames on a simulated clock, loads
// the scenes that the Host builds, and plays the game from commands on standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // as in Unity, a destroyed object equals null
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Plain reference equality, so a destroyed object does not Equals null here, while Unity's
        /// Equals treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destroys a whole GameObject at once and throws for a component. Unity delays destruction
        /// to the end of the frame and can remove a single component.
        /// </summary>
        public static void Destroy(Object o) { Engine.Destroy((GameObject)o); }
        /// <summary>
        /// The cast throws for a component, which Unity accepts by keeping that component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

        /// <summary>
        /// The AwakePending call wakes every active behaviour not yet awoken, not only the copy's,
        /// where Unity calls Awake just for the instantiated object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Engine.Clone(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            foreach (var c in map.Values.OfType<Component>()) Engine.Remap(c, map);
            Engine.AwakePending();
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) Attach((Component)Activator.CreateInstance(t));
            Engine.objects.Add(this);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Transform transform { get; internal set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only sets the flag. No OnEnable or OnDisable runs, and Awake of a newly active object
        /// waits for the next AwakePending, while Unity calls these during SetActive.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// The new component's Awake runs at the next frame, Instantiate or scene load, not inside
        /// AddComponent as in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        // calls the method on every MonoBehaviour of the object, the argument converted to its parameter
        public void SendMessage(string methodName, object value = null)
        {
            var args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x =>
                    x.Name == methodName && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
                if (m == null) continue;
                received = true;
                m.Invoke(b, m.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray());
            }
            // A missing receiver is only printed to standard output here, where Unity logs an
            // error.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
        // what the console's show prints for it
        internal virtual string Describe() { return ""; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Yielding this resumes the coroutine on the next Frame, not at the end of the current one as
    /// in Unity: Step sets until to now, and Frame only steps routines last stepped in an earlier
    /// frame.
    /// </summary>
    public class WaitForEndOfFrame { }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting a parent leaves localPosition, scale and angles unchanged, while Unity's
            // parent setter keeps the world position and adjusts the local values.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal override string Describe() { return localPosition.Equals(default(Vector3)) ? "" : " @" + localPosition; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        internal override string Describe() { return base.Describe() + (anchoredPosition.Equals(default(Vector2)) ? "" : " @" + anchoredPosition); }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }

    // the files of the Resources folder: .png a Sprite, .wav an AudioClip, .mat a Material, .json a data asset
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static IEnumerable<Object> Assets(string folder, string only, Type type)
        {
            var dir = Path.Combine(root, folder);
            if (!Directory.Exists(dir)) yield break;
            foreach (var file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                var name = Path.GetFileNameWithoutExtension(file);
                if (only != null && name != only) continue;
                var ext = Path.GetExtension(file);
                var asset = ext == ".png" ? new Sprite() : ext == ".wav" ? new AudioClip() : ext == ".mat" ? new Material()
                    : (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), type);
                asset.name = name;
                yield return asset;
            }
        }

        public static Object Load(string path) { return Load<Object>(path); }
        public static T Load<T>(string path) where T : Object { return Assets(Path.GetDirectoryName(path), Path.GetFileName(path), typeof(T)).OfType<T>().FirstOrDefault(); }
        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }
        public static T[] LoadAll<T>(string path) where T : Object { return Assets(path, null, typeof(T)).OfType<T>().ToArray(); }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// playOnAwake is never read here, so nothing starts playing on Awake as it does in Unity.
        /// </summary>
        public bool mute, loop, playOnAwake = true;
        /// <summary>
        /// Stays true until Stop, even after a non-looping clip would have ended in Unity.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Sound(clip, volume); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { Sound(c, volume * volumeScale); }

        void Sound(AudioClip c, float v)
        {
            if (!mute) Debug.Log("♪ " + (c == null ? "(no clip)" : c.name) + " (" + v.ToString("0.##", CultureInfo.InvariantCulture) + ")");
        }

        internal override string Describe() { return isPlaying && !mute ? " ♪" + clip.name + " (" + volume.ToString("0.##", CultureInfo.InvariantCulture) + ")" : ""; }
    }

    // each trigger plays a clip of the given length, which ends with an animation event: a method called on the object
    public class Animator : Component
    {
        public Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();

        public void SetTrigger(string trigger)
        {
            KeyValuePair<float, string> clip;
            if (clips.TryGetValue(trigger, out clip)) Engine.StartCoroutine(this, Play(clip.Key, clip.Value));
        }

        IEnumerator Play(float length, string animationEvent)
        {
            yield return new WaitForSeconds(length);
            gameObject.SendMessage(animationEvent);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        internal override string Describe() { return " (alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")"; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        /// <summary>
        /// Taken from the SOUL_DATA environment variable or the user's application data folder, not
        /// Unity's fixed per-platform location, and writable here.
        /// </summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("SOUL_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOUL");

        /// <summary>
        /// Loading advances only as frames run: Frame adds 0.9 × 1/30 to progress per frame, capped
        /// at 0.9. That is 0.03 a frame, so 0.9 is reached after 30 frames (one simulated second),
        /// and the scene loads on the following frame if activation is allowed.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.loading = new AsyncOperation { scene = name }; }
    }

    public static class Time
    {
        /// <summary>
        /// Both values advance by exactly Engine.FrameTime, 1/30 s, on each Engine.Frame, unlike
        /// Unity's measured frame times.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int seed { set { random = new System.Random(value); } }
        /// <summary>
        /// NextDouble never gives 1, so value lies in [0, 1) and the float Range excludes max,
        /// while Unity's Random.value and float Range can return their upper bound.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + value * (max - min); }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t)); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t)); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with carriage returns removed, rather than to Unity's console
        /// and log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message?.ToString().Replace("\r", "")); }
    }

    public static class Engine
    {
        public const float FrameTime = 1 / 30f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static event Action Ticked;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static AsyncOperation loading;
        static readonly List<Routine> routines = new List<Routine>();
        static double now;
        static int frame;

        class Routine
        {
            public Component owner;
            public IEnumerator it;
            public double until;
            public int frame;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
        }

        static void Call(MonoBehaviour b, string method)
        {
            if (!b.destroyed) b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
        }

        // Unity calls Awake once the object is active, before anything else of it
        internal static void AwakePending()
        {
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
        }

        public static void Frame()
        {
            frame++;
            now += FrameTime;
            Time.deltaTime = FrameTime;
            Time.time = (float)now;
            AwakePending();
            foreach (var b in Behaviours().Where(b => b.awoken && !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.started)) Call(b, "Update");
            Ticked?.Invoke();
            foreach (var r in routines.ToList().Where(r => r.frame < frame && now >= r.until)) Step(r);
            if (loading == null) return;
            if (loading.allowSceneActivation && loading.progress >= 0.9f) { var scene = loading.scene; loading = null; LoadScene(scene); }
            else loading.progress = Math.Min(0.9f, loading.progress + FrameTime * 0.9f);
        }

        // a prefab: an asset outside the scene, which only Instantiate copies into it
        public static GameObject Prefab(GameObject o)
        {
            objects.Remove(o);
            foreach (var child in o.transform.children) Prefab(child.gameObject);
            return o;
        }

        public static void Wait(float seconds)
        {
            for (var end = now + seconds - 1e-6; now < end;) Frame();
        }

        internal static void StartCoroutine(Component owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            if (r.owner == null || !r.owner.gameObject.activeInHierarchy || !r.it.MoveNext()) { routines.Remove(r); return; }
            var wait = r.it.Current as WaitForSeconds;
            r.until = wait == null ? now : now + wait.seconds - 1e-4;
        }

        public static void LoadScene(string name)
        {
            foreach (var o in objects.ToList().Where(o => o.transform.parent is null && !o.kept)) Destroy(o);
            RenderSettings.skybox = null;
            Debug.Log("[scene " + name + "]");
            scenes[name]();
            AwakePending();
        }

        // every object gone, as at the start of the program
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Destroy(o);
            routines.Clear();
            loading = null;
        }

        internal static void Destroy(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (var c in o.components) c.destroyed = true;
            foreach (var child in o.transform.children.ToList()) Destroy(child.gameObject);
            o.transform.parent = null;
        }

        internal static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            map[source] = copy;
            foreach (var c in source.components)
            {
                var cc = copy.Attach(c.Copy());
                map[c] = cc;
                if (cc is MonoBehaviour b) b.awoken = b.started = false;
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform.children = new List<Transform>();
            foreach (var child in source.transform.children) Clone(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // the copy's references into its prefab point at the copy instead, listeners included
        internal static void Remap(Component c, Dictionary<object, object> map)
        {
            for (var type = c.GetType(); type != typeof(Component) && type != typeof(Transform); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    object mapped;
                    if (value is Object && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
                    else if (value is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var item in list) copy.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
                        f.SetValue(c, copy);
                    }
                    else if (value is Events.UnityEvent e)
                    {
                        var copy = (Events.UnityEvent)Activator.CreateInstance(e.GetType());
                        foreach (var l in e.listeners)
                            copy.AddListener(l.Target != null && map.TryGetValue(l.Target, out mapped) ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), mapped, l.Method) : l);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        static GameObject Find(string name)
        {
            var o = objects.FirstOrDefault(x => x.name == name && x.activeInHierarchy);
            if (o == null) throw new ArgumentException("no active object " + name);
            return o;
        }

        public static void Show()
        {
            if (RenderSettings.skybox != null) Console.WriteLine("skybox: " + RenderSettings.skybox.name);
            foreach (var o in objects.Where(o => o.transform.parent is null)) Show(o, "");
        }

        static void Show(GameObject o, string indent)
        {
            if (!o.activeSelf) return;
            Console.WriteLine((indent + o.name + string.Concat(o.components.Select(c => c.Describe()))).Replace("\r", "").Replace("\n", " | "));
            foreach (var child in o.transform.children) Show(child.gameObject, indent + "  ");
        }

        // the console: wait SECONDS, click NAME, type NAME TEXT, send NAME METHOD [ARG], move NAME X Y Z, scene NAME, show
        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                var a = line.Trim().Split(' ', 3);
                if (a[0] == "") continue;
                Console.WriteLine("> " + line.Trim());
                try
                {
                    switch (a[0])
                    {
                        case "wait": Wait(float.Parse(a[1], CultureInfo.InvariantCulture)); continue;
                        case "show": Show(); continue;
                        case "click":
                            var button = Find(a[1]).GetComponent<UI.Button>();
                            if (button.interactable) button.onClick.Invoke();
                            break;
                        case "type": Find(a[1]).GetComponent<UI.InputField>().text = a.Length > 2 ? a[2] : ""; break;
                        case "send": Find(a[1]).SendMessage(a[2].Split(' ')[0], a[2].Contains(' ') ? a[2].Substring(a[2].IndexOf(' ') + 1) : null); break;
                        case "move":
                            var v = a[2].Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                            Find(a[1]).transform.localPosition = new Vector3(v[0], v[1], v[2]);
                            break;
                        case "scene": LoadScene(a[1]); break;
                        default: Console.WriteLine("unknown command: " + a[0]); continue;
                    }
                    Frame();
                }
                catch (Exception e)
                {
                    Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).Message);
                }
            }
        }

        public static void Quit()
        {
            foreach (var b in Behaviours()) Call(b, "OnApplicationQuit");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

namespace UnityEngine.EventSystems { }
