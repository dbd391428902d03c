// Stand-in for the Unity engine, not the engine itself: only the members that src/ and example/
// call. It runs the scripts in game time (60 frames a second) with a 1280x720 orthographic camera
// (100 pixels a world unit, rays along +z) and prints what a user would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: scenes, frames and input, as small as the example needs.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static List<GameObject> Objects = new List<GameObject>();
        public static Action[] Scenes;
        public static bool Quitting;
        public static int m_Frame;
        public static Vector3 MousePosition;
        public static bool MouseHeld, MouseDown, MouseUp, EscapeDown;
        internal static int m_LoadLevel = -1;
        internal static List<GameObject> ml_Doomed = new List<GameObject>();
        private static List<Routine> ml_Routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;
            public int frame;
        }

        /// <summary>
        /// A fresh start of the program: scene 0, time 0, sound on.
        /// </summary>
        public static void Boot(Action[] _scenes)
        {
            Scenes = _scenes;
            Objects.Clear();
            ml_Routines.Clear();
            m_Frame = 0;
            Quitting = false;
            AudioListener.volume = 1;
            Scenes[0]();
        }

        /// <summary>
        /// One frame: Awake, Start, Update, then coroutines; destroyed objects and a level load last.
        /// </summary>
        public static void Frame(bool _down = false, bool _up = false, bool _escape = false)
        {
            MouseDown = _down;
            MouseUp = _up;
            EscapeDown = _escape;
            m_Frame++;
            // Awake runs here, on the first frame after the object is made, while Unity calls
            // Awake as soon as an active object is created or its component is added.
            foreach (MonoBehaviour _b in f_Behaviours().Where(b => !b.m_Awoken))
            {
                _b.m_Awoken = true;
                Call(_b, "Awake");
            }
            foreach (MonoBehaviour _b in f_Behaviours().Where(b => b.enabled && !b.m_Started))
            {
                _b.m_Started = true;
                Call(_b, "Start");
            }
            foreach (MonoBehaviour _b in f_Behaviours().Where(b => b.enabled && b.m_Started))
            {
                Call(_b, "Update");
            }
            foreach (Routine _r in ml_Routines.ToArray())
            {
                if (!f_Alive(_r.owner.gameObject))
                {
                    ml_Routines.Remove(_r);
                }
                else if (_r.frame < m_Frame && Time.time >= _r.wake - 0.0001f)
                {
                    f_Step(_r);
                }
            }
            foreach (GameObject _o in ml_Doomed)
            {
                Objects.Remove(_o);
            }
            ml_Doomed.Clear();
            if (m_LoadLevel >= 0)
            {
                Objects.RemoveAll(o => !o.m_Keep);
                int _level = m_LoadLevel;
                m_LoadLevel = -1;
                Scenes[_level]();
            }
            MouseDown = MouseUp = EscapeDown = false;
        }

        private static List<MonoBehaviour> f_Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.ml_Components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool f_Alive(GameObject _o)
        {
            return Objects.Contains(_o) && _o.activeInHierarchy;
        }

        internal static void StartRoutine(MonoBehaviour _owner, IEnumerator _body)
        {
            Routine _r = new Routine { owner = _owner, body = _body };
            ml_Routines.Add(_r);
            f_Step(_r);
        }

        private static void f_Step(Routine _r)
        {
            if (!_r.body.MoveNext())
            {
                ml_Routines.Remove(_r);
                return;
            }
            _r.frame = m_Frame;
            WaitForSeconds _wait = _r.body.Current as WaitForSeconds;
            _r.wake = _wait == null ? 0 : Time.time + _wait.m_Seconds;
        }

        /// <summary>
        /// Calls a method of the behaviour by name, private ones too; a missing one is skipped.
        /// </summary>
        internal static object Call(MonoBehaviour _b, string _name)
        {
            MethodInfo _m = _b.GetType().GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return _m == null ? null : _m.Invoke(_b, null);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only whole GameObjects can be destroyed here, and they leave Engine.Objects at the end
        /// of the frame; Unity's Destroy also accepts components and other objects.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.ml_Doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Component target)
        {
            target.gameObject.m_Keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> ml_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Keep;

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_Active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T _c = new T();
            _c.gameObject = this;
            ml_Components.Add(_c);
            return _c;
        }

        public T GetComponent<T>() where T : Component
        {
            return ml_Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            // Any string is compared as given, while Unity throws for a tag that is not defined in
            // the project.
            return gameObject.tag == tag;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A child's position follows its parent's; rotation and parent scale are left out.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public static void print(object message)
        {
            Engine.Out.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(c_Invoke(methodName, time));
        }

        private IEnumerator c_Invoke(string _name, float _time)
        {
            yield return new WaitForSeconds(_time);
            Engine.Call(this, _name);
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public void Play()
        {
            // Only prints the object's name and emits no particles, unlike Unity's Play.
            MonoBehaviour.print("Play " + gameObject.name);
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Takes the first active object that has a Camera and ignores the MainCamera tag,
            // which Unity's Camera.main looks for.
            get { return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 640) / 100, (position.y - 360) / 100, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = ScreenToWorldPoint(position) };
        }
    }

    /// <summary>
    /// A ray from the camera, along +z.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled BoxCollider of an active object that the ray (along +z) meets.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float _best = maxDistance;
            foreach (GameObject _o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider _c in _o.ml_Components.OfType<BoxCollider>().Where(c => c.enabled))
                {
                    Vector3 _p = _c.transform.position;
                    Vector3 _s = _c.transform.localScale;
                    float _dist = _p.z - Math.Abs(_c.size.z * _s.z) / 2 - ray.origin.z;
                    if (Math.Abs(ray.origin.x - _p.x) <= Math.Abs(_c.size.x * _s.x) / 2
                        && Math.Abs(ray.origin.y - _p.y) <= Math.Abs(_c.size.y * _s.y) / 2
                        && _dist >= 0 && _dist < _best)
                    {
                        _best = _dist;
                        hitInfo.collider = _c;
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 _d = a - b;
            return (float)Math.Sqrt(_d.x * _d.x + _d.y * _d.y + _d.z * _d.z);
        }

        /// <summary>
        /// Lands exactly on target once it is within maxDistanceDelta.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float _dist = Distance(current, target);
            return _dist <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / _dist);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F2") + ", " + g.ToString("F2") + ", " + b.ToString("F2") + ", " + a.ToString("F2") + ")";
        }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        private static System.Random m_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return m_Random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time { get { return Engine.m_Frame / 60f; } }
        public static float deltaTime { get { return 1 / 60f; } }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// Mouse button 0 and Escape, as the host feeds them.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        /// <summary>
        /// The button and key arguments are ignored: every button reports the host's one mouse
        /// button and every key reports Escape, unlike Unity, which reads the button or key asked
        /// for.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return Engine.MouseDown; }
        public static bool GetMouseButton(int button) { return Engine.MouseHeld; }
        public static bool GetMouseButtonUp(int button) { return Engine.MouseUp; }
        public static bool GetKeyDown(KeyCode key) { return Engine.EscapeDown; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Prints only while volume is above zero, while Unity still plays a clip at zero
            // volume, just silently.
            if (AudioListener.volume > 0)
            {
                MonoBehaviour.print("PlayClipAtPoint " + clip.name);
            }
        }
    }

    public enum SystemLanguage
    {
        English, German, French, Polish, Portuguese, Russian, Ukrainian, Belarusian, Spanish, Italian, Greek, Chinese, Czech, Danish, Unknown
    }

    public static class Application
    {
        private const string k_Codes = "endefrplptruukbeesitelzhcsda";

        /// <summary>
        /// From LANG: its language code in the order of SystemLanguage; English where it names none
        /// (C, POSIX, unset), Unknown for a language left out here.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string _code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
                int _i = k_Codes.IndexOf(_code);
                if (_code.Length != 2)
                {
                    return SystemLanguage.English;
                }
                return _i % 2 == 0 ? (SystemLanguage)(_i / 2) : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Builds the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            MonoBehaviour.print("LoadLevel " + index);
            Engine.m_LoadLevel = index;
        }

        public static void Quit()
        {
            // Only prints and sets Engine.Quitting, so nothing closes and later frames still run
            // if the host calls them, unlike Unity, which ends the player.
            MonoBehaviour.print("Quit");
            Engine.Quitting = true;
        }

        public static void OpenURL(string url)
        {
            // Prints the address instead of opening it, unlike Unity.
            MonoBehaviour.print("OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept as key=value lines in PlayerPrefs.txt in the current folder, so they last between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string k_File = "PlayerPrefs.txt";

        private static Dictionary<string, string> f_Read()
        {
            return File.Exists(k_File) ? File.ReadAllLines(k_File).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return f_Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string _value;
            return f_Read().TryGetValue(key, out _value) ? int.Parse(_value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> _prefs = f_Read();
            _prefs[key] = value.ToString();
            // Each SetInt rewrites the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            File.WriteAllLines(k_File, _prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
