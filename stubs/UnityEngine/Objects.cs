// Stand-in for the Unity engine (no engine runs here): objects, components, the player loop,
// physics and the camera, stepped by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => PlayerLoop.dying.Add(obj);

        public static T[] FindObjectsOfType<T>(bool includeInactive)
        {
            return GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        string _tag = "Untagged";
        int _layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, awoken = true };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public string tag
        {
            get => _tag;
            set => _tag = Tags.tags.Contains(value) ? value : throw new UnityException("Tag: " + value + " is not defined.");
        }

        public int layer
        {
            get => _layer;
            set => _layer = value >= 0 && value <= 31 ? value : throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]");
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a path of names separated by
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Activating here sends Awake to components not yet awoken but no OnEnable, and
        /// deactivating sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !SceneManagement.SceneManager.loading)
            {
                Awaken();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Inactive children are searched too here; Unity's GetComponentInChildren without
        /// arguments skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!SceneManagement.SceneManager.loading && activeInHierarchy)
            {
                c.awoken = true;
                PlayerLoop.Send(c, "Awake", null);
            }
            return c;
        }

        /// <summary>
        /// Calls the named method, private ones too, on every component that has it, as Unity does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is silently dropped here; Unity reports an error
            // for it by default.
            foreach (Component c in components.ToArray())
            {
                PlayerLoop.Send(c, methodName, value);
            }
        }

        internal void Awaken()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray().Where(c => !c.awoken))
            {
                c.awoken = true;
                PlayerLoop.Send(c, "Awake", null);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Awaken();
            }
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
            transform.parent?.children.Remove(transform);
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // There is no scale here, so world position is the parent's position plus the rotated
            // local offset; Unity also applies the parents' scale.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal int frame;

        internal void Advance()
        {
            frame = Time.frameCount;
            try
            {
                if (routine.MoveNext())
                {
                    // Only WaitForSeconds delays here, and any other yielded value, even a nested
                    // coroutine, resumes on the next frame; Unity waits for a yielded coroutine to
                    // end.
                    until = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            PlayerLoop.coroutines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// One frame of the player, as the host steps it: triggers, Start, Update, coroutines,
    /// visibility, then the objects destroyed during the frame go.
    /// </summary>
    public static class PlayerLoop
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> dying = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step()
        {
            Time.now += Time.deltaTime;
            Time.frameCount++;
            Physics.Simulate();
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>(false);
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            // No FixedUpdate or LateUpdate is sent in this loop, unlike Unity's.
            foreach (MonoBehaviour b in behaviours.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update", null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < Time.frameCount && Time.now >= c.until - 1e-4)
                {
                    c.Advance();
                }
            }
            Camera cam = Camera.main;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>(false))
            {
                Vector3 p = cam == null ? Vector3.zero : cam.WorldToScreenPoint(r.transform.position);
                // A renderer counts as seen when its object's centre is on screen and between 0.3
                // and 1000 units in front of the main camera; Unity tests the renderer's bounds
                // against every camera.
                bool seen = p.z > 0.3f && p.z < 1000 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
                if (seen != r.isVisible)
                {
                    r.isVisible = seen;
                    r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
            foreach (Object o in dying.ToArray())
            {
                if (o is GameObject g)
                {
                    g.Kill();
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            dying.Clear();
        }

        internal static void Send(Component c, string name, object value)
        {
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
            {
                m = methods[(c.GetType(), name)] = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// An axis-aligned box around its object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box ignores its object's rotation here, whereas Unity's BoxCollider turns with its
        /// transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>
        /// The nearest box within maxDistance. Boxes on layer 2 (Ignore Raycast) and boxes that
        /// hold the ray's origin are not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>(false).Where(b => b.gameObject.layer != 2))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (box.min[i] - ray.origin[i]) / ray.direction[i], t2 = (box.max[i] - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, float.IsNaN(t1) ? float.NegativeInfinity : Math.Min(t1, t2));
                    far = Math.Min(far, float.IsNaN(t1) ? float.PositiveInfinity : Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Two boxes that start to overlap, one of them a trigger, send OnTriggerEnter to both.
        /// </summary>
        internal static void Simulate()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>(false);
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // No Rigidbody is needed here, and only entering is reported, with no
                    // OnTriggerStay or OnTriggerExit; Unity needs a Rigidbody on one side and
                    // sends all three.
                    if ((a.isTrigger || b.isTrigger) && Enumerable.Range(0, 3).All(k => a.min[k] <= b.max[k] && b.min[k] <= a.max[k]))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            a.gameObject.SendMessage("OnTriggerEnter", b);
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                        }
                    }
                }
            }
            touching = now;
        }
    }

    public class Renderer : Component
    {
        public bool isVisible { get; internal set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>
    /// A perspective camera with a 60 degree vertical field of view over the fixed screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float fieldOfView = 60;

        public static Camera main => Object.FindObjectsOfType<Camera>(false).FirstOrDefault(c => c.tag == "MainCamera");

        float tan => MathF.Tan(fieldOfView * MathF.PI / 360);
        float aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 dir = new Vector3((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 pos)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (pos - transform.position);
            return new Vector3((l.x / l.z / tan / aspect + 1) * Screen.width / 2, (l.y / l.z / tan + 1) * Screen.height / 2, l.z);
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets the pointer, the left button, the mouse axes and the touches before each frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseDown;
        public static float mouseX, mouseY;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only the left button can read as held or pressed, and unknown axis names give 0 here;
        /// Unity also reports the right and middle buttons and throws for axes that are not set up.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer,
        LinuxPlayer,
        IPhonePlayer,
        Android,
        WebGLPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static bool isPlaying = true;

        /// <summary>
        /// Ignored in the editor and on WebGL; elsewhere the player ends.
        /// </summary>
        public static void Quit()
        {
            if (platform != RuntimePlatform.WindowsEditor && platform != RuntimePlatform.WebGLPlayer)
            {
                isPlaying = false;
            }
        }
    }

    /// <summary>
    /// Kept in a file in folder, so values outlive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");
        static string file => Path.Combine(folder, "prefs");

        static Dictionary<string, int> Load()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => Load().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            Directory.CreateDirectory(folder);
            // Every SetInt writes the file at once here; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// The project's tags and layers, read from ProjectSettings/TagManager.asset.
    /// </summary>
    static class Tags
    {
        internal static List<string> tags = new List<string> { "Untagged", "MainCamera" }, layers = new List<string>();

        static Tags()
        {
            List<string> list = null;
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset")))
            {
                string t = line.Trim();
                if (t.StartsWith("-"))
                {
                    list?.Add(t.TrimStart('-').Trim());
                }
                else if (t.Contains(':'))
                {
                    list = t == "tags:" ? tags : t == "layers:" ? layers : null;
                }
            }
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => Tags.layers.IndexOf(layerName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);

        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host registers one builder per build index; loading clears the scene, builds the new
    /// one and then wakes its active objects, as after a scene file is read.
    /// </summary>
    public static class SceneManager
    {
        public static List<Action> scenes = new List<Action>();
        internal static bool loading;

        public static void LoadScene(int sceneBuildIndex)
        {
            // The new scene is built at once inside this call and every object is destroyed; Unity
            // loads on the next frame and keeps objects marked DontDestroyOnLoad.
            Action build = scenes[sceneBuildIndex];
            GameObject.all.ToList().ForEach(g => g.Kill());
            loading = true;
            build();
            loading = false;
            GameObject.all.ToList().ForEach(g => g.Awaken());
        }
    }
}
