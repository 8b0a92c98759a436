// Stands in for the Unity engine (UnityEngine, 3.x-era API): objects, components, transforms, the
// frame loop with its lifecycle, messages and coroutines (EngineHost is the handle of the start and
// the tests), math, static services, rendering/text/audio/physics data holders, and Resources with
// the reader of views (.prefab text files).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool isDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object CloneAsset()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        public static void DestroyObject(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineHost.DestroyNow(obj);
        }

        public static Object Instantiate(Object original)
        {
            return EngineHost.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Instantiate(original, position, rotation);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;
        private readonly Transform ownTransform;

        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when it is given a tag that
        /// is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            inScene = scene;
            if (scene)
            {
                EngineHost.objects.Add(this);
            }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return ownTransform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool active
        {
            get { return activeSelf; }
            set { EngineHost.SetActive(this, value); }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in EngineHost.Subtree(this))
            {
                EngineHost.SetActive(go, state);
            }
        }

        public static GameObject Find(string name)
        {
            return EngineHost.Find(name);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.isDestroyed && go.activeSelf && go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Inactive objects in the subtree are searched here too, whereas Unity returns only active
        /// components.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (GameObject go in EngineHost.Subtree(this))
            {
                T c = go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Components on inactive objects are included here, whereas Unity's overload without an
        /// includeInactive argument returns only active ones.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.Subtree(this))
            {
                foreach (Component c in go.components)
                {
                    if (c is T && !c.isDestroyed)
                    {
                        found.Add((T)c);
                    }
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = EngineHost.Attach(this, type);
            if (inScene && activeSelf && c is MonoBehaviour)
            {
                EngineHost.Awaken((MonoBehaviour)c);
            }
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            EngineHost.Send(new[] { this }, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineHost.Send(new[] { this }, methodName, value, true, options);
        }

        public void BroadcastMessage(string methodName)
        {
            EngineHost.Send(EngineHost.Subtree(this), methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            EngineHost.Send(EngineHost.Subtree(this), methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            EngineHost.Send(EngineHost.Subtree(this), methodName, parameter, true, options);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return owner == null ? null : owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner == null ? null : owner.GetComponent(type);
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in owner.components)
            {
                if (c is T && !c.isDestroyed)
                {
                    found.Add((T)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return owner.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            EngineHost.Send(new[] { owner }, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            EngineHost.Send(new[] { owner }, methodName, null, false, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                chain.Add(t.gameObject);
            }
            EngineHost.Send(chain, methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            owner.BroadcastMessage(methodName, parameter, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !mb.isDestroyed && owner != null && owner.inScene && owner.activeSelf)
                {
                    EngineHost.CallLifecycle(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError(GetType().Name + " has no method " + methodName + " to run as a coroutine");
                return null;
            }
            IEnumerator routine = m.Invoke(this, null) as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            return EngineHost.StartRoutine(this, routine, methodName);
        }

        /// <summary>
        /// This also stops coroutines started from an IEnumerator whose iterator method has this
        /// name, whereas Unity stops only the ones started through the string overload.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            EngineHost.StopRoutines(this, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.PendingInvoke { owner = this, method = methodName, due = EngineHost.time + time });
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPos;
                }
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPos = value;
                    return;
                }
                Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPos = Divide(v, parentTransform.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (value == parentTransform)
                {
                    return;
                }
                Vector3 worldPos = position;
                Quaternion worldRot = rotation;
                Vector3 worldScale = lossyScale;
                SetParentRaw(value);
                position = worldPos;
                rotation = worldRot;
                localScl = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
            }
        }

        internal void SetParentRaw(Transform newParent)
        {
            for (Transform t = newParent; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    throw new InvalidOperationException("A transform can't be made a child of its own descendant.");
                }
            }
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = ReferenceEquals(newParent, null) || newParent.isDestroyed ? null : newParent;
            if (parentTransform != null)
            {
                parentTransform.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public int GetChildCount()
        {
            return children.Count;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in current.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRot = localRot * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int readyFrame;
        internal float resumeTime;
        internal bool endOfFrame;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // The host's handle on the engine: frames, input and the scene.
    public static class EngineHost
    {
        internal sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static int frame;
        internal static float time;
        internal static float unscaledTime;
        internal static float deltaTime = 1f / 60f;
        internal static Vector3 mousePosition;
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;
        private static Vector3 nextMousePosition;
        private static bool nextMousePressed;
        private static string resourcesPath;

        public static bool QuitRequested { get; set; }

        public static string ResourcesPath
        {
            get { return resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set
            {
                resourcesPath = value;
                Resources.ClearCache();
            }
        }

        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                List<GameObject> live = new List<GameObject>();
                foreach (GameObject go in objects)
                {
                    if (!go.isDestroyed)
                    {
                        live.Add(go);
                    }
                }
                return live;
            }
        }

        public static void SetMouse(Vector3 screenPos, bool pressed)
        {
            nextMousePosition = screenPos;
            nextMousePressed = pressed;
        }

        public static void RunSeconds(float seconds)
        {
            Step((int)Math.Ceiling(seconds * 60f - 1e-4f));
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// A frame here runs Start, Update, plain coroutine resumes, due Invokes, LateUpdate,
        /// end-of-frame coroutines and then queued destroys. FixedUpdate, OnGUI and rendering never
        /// happen. Objects destroyed during the frame are still present for end-of-frame
        /// coroutines, whereas Unity removes them before rendering and so before those coroutines
        /// run.
        /// </summary>
        public static void Step()
        {
            frame++;
            // Every frame lasts exactly 1/60 s times timeScale, unlike Unity, where deltaTime
            // follows the real frame length. A timeScale of 0 freezes time, Invoke and
            // WaitForSeconds, while unscaledTime still advances.
            deltaTime = 1f / 60f * Time.timeScale;
            time += deltaTime;
            unscaledTime += 1f / 60f;

            mouseDown = nextMousePressed && !mouseHeld;
            mouseUp = !nextMousePressed && mouseHeld;
            mouseHeld = nextMousePressed;
            mousePosition = nextMousePosition;

            RunStarts();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Runs(b))
                {
                    CallLifecycle(b, "Update");
                }
            }
            ResumeCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Runs(b))
                {
                    CallLifecycle(b, "LateUpdate");
                }
            }
            ResumeCoroutines(true);
            ProcessDestroys();
        }

        public static Vector3? ScreenPointOf(GameObject go)
        {
            if (Object.IsNull(go))
            {
                return null;
            }
            BoxCollider box = go.GetComponent<BoxCollider>();
            return ScreenPointOf(box != null ? go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center) : go.transform.position);
        }

        // The screen point at which a camera sees a world point, or null where none does.
        public static Vector3? ScreenPointOf(Vector3 centre)
        {
            foreach (Camera cam in Cameras())
            {
                Vector3 cp = cam.transform.position;
                float size = cam.orthographicSize;
                float sx = ((centre.x - cp.x) / (size * cam.aspect) + 1f) / 2f * Screen.width;
                float sy = ((centre.y - cp.y) / size + 1f) / 2f * Screen.height;
                if (sx >= 0f && sx <= Screen.width && sy >= 0f && sy <= Screen.height && centre.z >= cp.z)
                {
                    return new Vector3(sx, sy, 0f);
                }
            }
            return null;
        }

        internal static IEnumerable<Camera> Cameras()
        {
            List<Camera> cams = new List<Camera>();
            Camera main = Camera.main;
            if (main != null)
            {
                cams.Add(main);
            }
            foreach (GameObject go in objects)
            {
                if (go.isDestroyed || !go.activeSelf)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Camera cam = c as Camera;
                    if (cam != null && !cam.isDestroyed && cam.enabled && cam != main)
                    {
                        cams.Add(cam);
                    }
                }
            }
            return cams;
        }

        // ---- objects ----

        private static bool Runs(MonoBehaviour b)
        {
            return !b.isDestroyed && b.isEnabled && b.owner != null && !b.owner.isDestroyed && b.owner.activeSelf && b.owner.inScene;
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray())
            {
                AddSubtree(c, list);
            }
        }

        internal static Component Attach(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.IsAbstract)
            {
                throw new ArgumentException("Can't add a component of type " + type.FullName);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                FillSerializedDefaults(mb);
            }
            if (mb != null && go.inScene)
            {
                behaviours.Add(mb);
            }
            return c;
        }

        // As the engine's serializer does, a script's public arrays, lists and serializable classes are
        // never null: empty ones and fresh instances stand where nothing was set.
        private static void FillSerializedDefaults(MonoBehaviour b)
        {
            foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if (f.IsInitOnly || f.GetValue(b) != null || typeof(Object).IsAssignableFrom(t) || t == typeof(string))
                {
                    continue;
                }
                if (t.IsArray)
                {
                    f.SetValue(b, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || (t.IsSerializable && t.IsClass && !t.IsAbstract && (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t)))
                {
                    f.SetValue(b, Activator.CreateInstance(t));
                }
            }
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                CallLifecycle(b, "Awake");
            }
            if (b.isEnabled && !b.isDestroyed && b.owner.activeSelf)
            {
                CallLifecycle(b, "OnEnable");
            }
        }

        internal static void SetActive(GameObject go, bool state)
        {
            if (go.activeSelf == state)
            {
                return;
            }
            go.activeSelf = state;
            if (!go.inScene || go.isDestroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.isDestroyed)
                {
                    continue;
                }
                if (state)
                {
                    Awaken(b);
                }
                else
                {
                    if (b.awoken && b.isEnabled)
                    {
                        CallLifecycle(b, "OnDisable");
                    }
                    StopRoutines(b, null);
                }
                if (go.activeSelf != state)
                {
                    return;
                }
            }
        }

        internal static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in objects)
                {
                    if (!go.isDestroyed && go.activeSelf && go.name == name)
                    {
                        return go;
                    }
                }
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in objects)
            {
                if (go.isDestroyed || go.transform.parent != null || go.name != rootName)
                {
                    continue;
                }
                Transform t = slash < 0 ? go.transform : go.transform.FindChild(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeSelf)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj) || pendingDestroy.Contains(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("A Transform can't be destroyed on its own; destroy its object");
                return;
            }
            pendingDestroy.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.awoken && !b.isDestroyed && b.isEnabled && g.activeSelf && g.inScene)
                        {
                            CallLifecycle(b, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.awoken && !b.isDestroyed && g.inScene)
                        {
                            CallLifecycle(b, "OnDestroy");
                        }
                    }
                }
                Transform p = go.transform.parent;
                if (!ReferenceEquals(p, null))
                {
                    p.children.Remove(go.transform);
                }
                foreach (GameObject g in tree)
                {
                    g.isDestroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.isDestroyed = true;
                        if (c is MonoBehaviour)
                        {
                            behaviours.Remove((MonoBehaviour)c);
                            StopRoutines((MonoBehaviour)c, null);
                        }
                    }
                    objects.Remove(g);
                }
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    return;
                }
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && b.awoken && comp.owner.inScene)
                {
                    if (b.isEnabled && comp.owner.activeSelf)
                    {
                        CallLifecycle(b, "OnDisable");
                    }
                    CallLifecycle(b, "OnDestroy");
                }
                comp.isDestroyed = true;
                comp.owner.components.Remove(comp);
                if (b != null)
                {
                    behaviours.Remove(b);
                    StopRoutines(b, null);
                }
            }
            else
            {
                obj.isDestroyed = true;
            }
        }

        // ---- instantiation ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("Instantiate was given null");
            }
            GameObject sourceRoot = original as GameObject;
            if (sourceRoot == null && original is Component)
            {
                sourceRoot = ((Component)original).owner;
            }
            if (sourceRoot == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> sources = Subtree(sourceRoot);
            List<GameObject> copies = new List<GameObject>();
            foreach (GameObject src in sources)
            {
                GameObject dst = new GameObject(src.name, true);
                dst.tag = src.tag;
                dst.layer = src.layer;
                dst.activeSelf = src.activeSelf;
                map[src] = dst;
                map[src.transform] = dst.transform;
                if (src != sourceRoot)
                {
                    dst.transform.SetParentRaw((Transform)map[src.transform.parent]);
                }
                dst.transform.localPosition = src.transform.localPosition;
                dst.transform.localRotation = src.transform.localRotation;
                dst.transform.localScale = src.transform.localScale;
                foreach (Component c in src.components)
                {
                    if (c is Transform || c.isDestroyed)
                    {
                        continue;
                    }
                    Component copy = Attach(dst, c.GetType());
                    map[c] = copy;
                }
                copies.Add(dst);
            }
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component src = pair.Key as Component;
                if (src != null && !(src is Transform))
                {
                    CopyComponent(src, (Component)pair.Value, map);
                }
            }
            GameObject root = (GameObject)map[sourceRoot];
            root.name = sourceRoot.name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.localPosition = position.Value;
                root.transform.localRotation = rotation.Value;
            }
            foreach (GameObject go in copies)
            {
                if (!go.activeSelf || go.isDestroyed)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.isDestroyed && go.activeSelf)
                    {
                        Awaken(b);
                    }
                }
            }
            return map[original];
        }

        private static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (sb != null)
            {
                ((Behaviour)dst).isEnabled = sb.isEnabled;
            }
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Namespace == "UnityEngine";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields of game scripts are copied only when they are public. A private field
                    // marked for serialization therefore keeps its initial value in the copy,
                    // while Unity copies it. Public fields excluded from serialization are copied
                    // here, while Unity leaves them at their initial values.
                    if (f.IsInitOnly || f.IsLiteral || (!engineType && !f.IsPublic))
                    {
                        continue;
                    }
                    object value;
                    if (TryCopyValue(f.GetValue(src), map, out value))
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        private static bool TryCopyValue(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // Null is copied as null here, whereas Unity's serializer gives a null field of a
            // serializable class a fresh instance in the clone.
            if (value == null)
            {
                return true;
            }
            Type t = value.GetType();
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string || value is decimal)
            {
                return true;
            }
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element;
                    if (!TryCopyValue(source.GetValue(i), map, out element))
                    {
                        element = null;
                    }
                    copy.SetValue(element, i);
                }
                result = copy;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in source)
                {
                    object element;
                    if (!TryCopyValue(item, map, out element))
                    {
                        element = null;
                    }
                    copy.Add(element);
                }
                result = copy;
                return true;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && t.Namespace != "System.Collections" && (t.Namespace == null || !t.Namespace.StartsWith("System.", StringComparison.Ordinal)))
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(t);
                }
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        object fv;
                        if (!f.IsInitOnly && TryCopyValue(f.GetValue(value), map, out fv))
                        {
                            f.SetValue(copy, fv);
                        }
                    }
                }
                result = copy;
                return true;
            }
            return false;
        }

        // ---- reflection calls ----

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + "|" + type.Assembly.FullName + "|" + name + "|" + paramCount;
            MethodInfo found;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            lock (methodCache)
            {
                methodCache[key] = found;
            }
            return found;
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Debug.LogError(e.ToString());
        }

        internal static object Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(target, args);
                // Any method called this way that returns an IEnumerator is run as a coroutine,
                // Update included, whereas Unity reports an error for an Update written as a
                // coroutine.
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    StartRoutine(target, routine, method.Name);
                }
                return result;
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void CallLifecycle(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m != null)
            {
                Call(b, m, null);
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.started && b.awoken && Runs(b))
                    {
                        b.started = true;
                        any = true;
                        CallLifecycle(b, "Start");
                    }
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke p in invokes.ToArray())
            {
                if (p.due > time + 1e-6f)
                {
                    continue;
                }
                invokes.Remove(p);
                if (Object.IsNull(p.owner))
                {
                    continue;
                }
                MethodInfo m = FindMethod(p.owner.GetType(), p.method, 0);
                if (m == null)
                {
                    Debug.LogError("Invoke: " + p.owner.GetType().Name + " has no method " + p.method);
                    continue;
                }
                Call(p.owner, m, null);
            }
        }

        internal static void Send(IEnumerable<GameObject> targets, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (Object.IsNull(go) || !go.activeSelf)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.isDestroyed)
                    {
                        continue;
                    }
                    MethodInfo one = FindMethod(b.GetType(), methodName, 1);
                    MethodInfo none = FindMethod(b.GetType(), methodName, 0);
                    if (one == null && none == null)
                    {
                        continue;
                    }
                    received = true;
                    if (hasValue && one != null)
                    {
                        Call(b, one, new[] { value });
                    }
                    else if (none != null)
                    {
                        Call(b, none, null);
                    }
                    else
                    {
                        Debug.LogError(b.GetType().Name + "." + methodName + " needs an argument but the message has none");
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("Nothing receives the message " + methodName);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.owner == null || !owner.owner.activeSelf || owner.isDestroyed)
            {
                Debug.LogError("No coroutine on " + owner.name + ": its object is inactive or destroyed");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.methodName = methodName;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!ReferenceEquals(co.owner, owner))
                {
                    continue;
                }
                if (methodName != null && co.methodName != methodName && !co.routine.GetType().Name.StartsWith("<" + methodName + ">d__", StringComparison.Ordinal))
                {
                    continue;
                }
                coroutines.Remove(co);
            }
        }

        private static void Advance(Coroutine co)
        {
            co.waitFor = null;
            co.waitOp = null;
            co.endOfFrame = false;
            co.resumeTime = 0f;
            co.readyFrame = frame + 1;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || !coroutines.Contains(co))
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            if (y is WaitForSeconds)
            {
                co.resumeTime = time + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.endOfFrame = true;
            }
            else if (y is Coroutine)
            {
                co.waitFor = (Coroutine)y;
            }
            else if (y is AsyncOperation)
            {
                co.waitOp = (AsyncOperation)y;
            }
            else if (y is IEnumerator)
            {
                Coroutine nested = StartRoutine(co.owner, (IEnumerator)y, null);
                co.waitFor = nested;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co))
                {
                    continue;
                }
                MonoBehaviour b = co.owner;
                if (Object.IsNull(b) || b.owner == null || b.owner.isDestroyed || !b.owner.activeSelf)
                {
                    coroutines.Remove(co);
                    continue;
                }
                bool ready;
                if (endOfFrame)
                {
                    ready = co.endOfFrame;
                }
                else if (co.endOfFrame)
                {
                    ready = false;
                }
                else if (co.waitFor != null)
                {
                    ready = co.waitFor.done;
                }
                else if (co.waitOp != null)
                {
                    ready = co.waitOp.isDone;
                }
                else
                {
                    ready = frame >= co.readyFrame && time + 1e-6f >= co.resumeTime;
                }
                if (ready)
                {
                    Advance(co);
                }
            }
        }
    }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }
        public static Vector2 right { get { return new Vector2(1f, 0f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override bool Equals(object other) { return other is Vector2 && x.Equals(((Vector2)other).x) && y.Equals(((Vector2)other).y); }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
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

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (!(other is Vector3))
            {
                return false;
            }
            Vector3 v = (Vector3)other;
            return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
        }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        // Unity applies the Euler angles in the order z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f)
            {
                return identity;
            }
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2f * (y * z - w * x);
                float ex, ey, ez;
                if (Math.Abs(m12) > 0.99999f)
                {
                    ex = m12 < 0f ? 90f : -90f;
                    float m20 = 2f * (x * z - w * y);
                    float m00 = 1f - 2f * (y * y + z * z);
                    ey = (float)Math.Atan2(-m20, m00) * Mathf.Rad2Deg;
                    ez = 0f;
                }
                else
                {
                    ex = (float)Math.Asin(-m12) * Mathf.Rad2Deg;
                    float m02 = 2f * (x * z + w * y);
                    float m22 = 1f - 2f * (x * x + y * y);
                    float m10 = 2f * (x * y + w * z);
                    float m11 = 1f - 2f * (x * x + z * z);
                    ey = (float)Math.Atan2(m02, m22) * Mathf.Rad2Deg;
                    ez = (float)Math.Atan2(m10, m11) * Mathf.Rad2Deg;
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
            set
            {
                this = Euler(value.x, value.y, value.z);
            }
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle < 0f)
            {
                angle += 360f;
            }
            return angle + 0f;
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f == Vector3.zero)
            {
                return identity;
            }
            Vector3 r = Vector3.Cross(upwards, f).normalized;
            if (r == Vector3.zero)
            {
                r = Vector3.Cross(Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward, f).normalized;
            }
            Vector3 u = Vector3.Cross(f, r);
            // Columns r, u, f make the rotation matrix.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        /// <summary>
        /// Taking the absolute value of the dot product makes q and -q, which are the same
        /// rotation, equal here; Unity compares the plain dot product and calls them unequal.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b)
        {
            return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
        }

        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion))
            {
                return false;
            }
            Quaternion q = (Quaternion)other;
            return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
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

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public static bool operator ==(Color x, Color y)
        {
            return Math.Abs(x.r - y.r) < 1e-5f && Math.Abs(x.g - y.g) < 1e-5f && Math.Abs(x.b - y.b) < 1e-5f && Math.Abs(x.a - y.a) < 1e-5f;
        }

        public static bool operator !=(Color x, Color y) { return !(x == y); }

        public override bool Equals(object other) { return other is Color && this == (Color)other; }
        public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector3 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }

        public static float Lerp(float from, float to, float t)
        {
            t = Math.Max(0f, Math.Min(1f, t));
            return from + (to - from) * t;
        }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        // A value in [0, 1], both ends included.
        public static float value { get { return (float)(source.Next(0, 16777217) / 16777216.0); } }

        // The maximum is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            return max > min ? source.Next(min, max) : min;
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        OSXWebPlayer,
        WindowsWebPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        French,
        German,
        Italian,
        Spanish
    }

    public static class Debug
    {
        /// <summary>
        /// Settable here and false until set; in Unity it is read-only and set by the build.
        /// </summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// Settable here, with WindowsPlayer as the default; in Unity it is read-only and reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Always English here, whatever the machine's language; Unity reports the operating
        /// system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The path comes from the GAME_DATA_PATH environment variable, or else a data folder under
        /// the current directory, and the folder is created on every read. It can also be set. In
        /// Unity the path is read-only and fixed by the platform and product.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    dataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? "data" : env);
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set
            {
                dataPath = value == null ? null : Path.GetFullPath(value);
            }
        }

        /// <summary>
        /// Only printed here; Unity opens the address in the system's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in EngineHost.behaviours.ToArray())
            {
                if (!b.isDestroyed && b.awoken)
                {
                    EngineHost.CallLifecycle(b, "OnApplicationQuit");
                }
            }
            // The program does not end here: OnApplicationQuit runs at once, and only
            // QuitRequested is set, for the host loop to check.
            EngineHost.QuitRequested = true;
        }

        // Nothing is rendered, so the screenshot is a blank 1x1 PNG. A path that cannot be written
        // gives no file and an error in the log, as in the engine; nothing is thrown.
        public static void CaptureScreenshot(string filename)
        {
            try
            {
                // The file is written during the call, so it exists as soon as the call returns,
                // whereas Unity writes it after the frame has rendered.
                string path = Path.GetFullPath(filename);
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                Debug.LogError("CaptureScreenshot could not write " + filename + ": " + e.Message);
            }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        /// <summary>
        /// The width and height are settable here and start at 1024 by 768; in Unity they are
        /// read-only and follow the window.
        /// </summary>
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static bool fullScreen { get; set; }

        // the desktop's resolution, larger than the game's window
        public static Resolution currentResolution
        {
            get { return new Resolution { width = 1920, height = 1080 }; }
        }

        /// <summary>
        /// The new size applies at once, whereas Unity switches resolution only when the current
        /// frame has finished.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    // Kept in PlayerPrefs.txt in the data folder: one "kind<TAB>key<TAB>value" line per key.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            string raw = Unescape(parts[2]);
                            if (parts[0] == "i")
                            {
                                values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "f")
                            {
                                values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[key] = raw;
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string raw = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            File.WriteAllText(loadedFrom, sb.ToString(), Encoding.UTF8);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : 0;
        }

        public static float GetFloat(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return EngineHost.deltaTime; } }
        /// <summary>
        /// This equals deltaTime here, since every frame has the same length; Unity smooths it over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return EngineHost.deltaTime; } }
        public static float time { get { return EngineHost.time; } }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum DeviceOrientation
    {
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight
    }

    public enum KeyCode
    {
        Return,
        F,
        LeftAlt,
        RightAlt,
        LeftApple,
        RightApple
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static Touch[] touches { get { return new Touch[0]; } }
        /// <summary>
        /// Always Portrait here; Unity reports the device's actual orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }
        public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }

        /// <summary>
        /// Only the left button, 0, exists here, and any other number reads false; Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && EngineHost.mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && EngineHost.mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && EngineHost.mouseUp;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Only box colliders are tested, and every ray is treated as running along +z, whatever
        /// its direction. A box is hit when the origin's x and y lie within its scaled extent and
        /// its near face lies ahead within the distance; rotation is ignored. For example, a ray
        /// from z -500 meets a box at z -400 with a z size of 1 at distance 99.5. Unity casts in
        /// any direction against every collider shape.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.isDestroyed || !go.activeSelf || !go.inScene || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    BoxCollider box = c as BoxCollider;
                    if (box == null || box.isDestroyed || !box.enabled)
                    {
                        continue;
                    }
                    Vector3 scale = go.transform.lossyScale;
                    Vector3 centre = go.transform.position + Vector3.Scale(scale, box.center);
                    Vector3 size = Vector3.Scale(scale, box.size);
                    Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
                    if (Math.Abs(ray.origin.x - centre.x) > half.x || Math.Abs(ray.origin.y - centre.y) > half.y)
                    {
                        continue;
                    }
                    float front = centre.z - half.z;
                    float d = front - ray.origin.z;
                    if (d < 0f || d > distance)
                    {
                        continue;
                    }
                    hits.Add(new RaycastHit { collider = box, distance = d, point = new Vector3(ray.origin.x, ray.origin.y, front) });
                }
            }
            return hits.ToArray();
        }
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 }
        };

        private static int nextLayer = 8;

        /// <summary>
        /// An unknown name is given the next free layer from 8 upward, so every new name gets its
        /// own layer; Unity returns -1 for a layer that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer))
            {
                layer = nextLayer++;
                layers[layerName] = layer;
            }
            return layer;
        }
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private bool instanced;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        // The first read makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        private Mesh meshData;
        private bool meshInstanced;

        // The first read makes this filter its own copy of the mesh; without a mesh the filter
        // holds a unit quad (four vertices).
        public Mesh mesh
        {
            get
            {
                if (!meshInstanced)
                {
                    Mesh copy = new Mesh();
                    if (meshData == null)
                    {
                        copy.vertices = new[] { new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f) };
                        copy.uv = new Vector2[4];
                    }
                    else
                    {
                        copy.name = meshData.name + " Instance";
                        copy.vertices = (Vector3[])meshData.vertices.Clone();
                        copy.uv = (Vector2[])meshData.uv.Clone();
                    }
                    meshData = copy;
                    meshInstanced = true;
                }
                return meshData;
            }
            set
            {
                meshData = value;
                meshInstanced = true;
            }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }
    }

    public sealed class Shader : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24,
        ARGB32
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // Reads the picture's size from its PNG or JPEG header; nothing else is kept.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ReadImageSize(data, out w, out h))
            {
                return false;
            }
            width = w;
            height = h;
            return true;
        }

        internal static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24)
            {
                return false;
            }
            if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
    }

    public enum FontStyle
    {
        Normal
    }

    public enum TextAlignment
    {
        Left
    }

    public enum TextAnchor
    {
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float offsetZ { get; set; }
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public struct Particle
    {
        public Vector3 position;
        public Color color;
    }

    public class ParticleEmitter : Component
    {
        public Particle[] particles { get; set; } = new Particle[0];
    }

    public enum AudioRolloffMode
    {
        Logarithmic
    }

    public enum AudioVelocityUpdateMode
    {
        Auto
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, whatever the file holds, so samples is 44100; Unity
        /// reports the clip's real length.
        /// </summary>
        public float length { get; } = 1f;
        public int samples { get { return (int)Math.Round(length * 44100f); } }
    }

    // Nothing is heard: Play marks the source as playing for the clip's length in unscaled game time.
    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private float startTime;
        private float pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float pan { get; set; }
        public float panLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// Nothing plays on its own here: a source with this flag and a clip stays silent until
        /// Play is called, whereas Unity starts it when the object becomes active.
        /// </summary>
        public bool playOnAwake { get; set; } = true;
        public bool bypassEffects { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        private float Duration
        {
            get
            {
                float p = Math.Abs(pitch);
                return clip == null ? 0f : p < 1e-6f ? float.PositiveInfinity : clip.length / p;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                if (EngineHost.unscaledTime - startTime >= Duration)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public float time
        {
            get
            {
                float elapsed = playing ? Math.Max(0f, EngineHost.unscaledTime - startTime) * Math.Abs(pitch) : pausedAt;
                return clip == null ? 0f : loop && clip.length > 0f ? elapsed % clip.length : Math.Min(elapsed, clip.length);
            }
            set
            {
                pausedAt = value;
                if (playing)
                {
                    startTime = EngineHost.unscaledTime - value / Math.Max(1e-6f, Math.Abs(pitch));
                }
            }
        }

        public int timeSamples
        {
            get { return (int)(time * 44100f); }
            set { time = value / 44100f; }
        }

        public void Play()
        {
            Play(0UL);
        }

        public void Play(ulong delay)
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            startTime = EngineHost.unscaledTime + delay / 44100f - pausedAt / Math.Max(1e-6f, Math.Abs(pitch));
            pausedAt = 0f;
        }

        public void Stop()
        {
            playing = false;
            pausedAt = 0f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                pausedAt = time;
            }
            playing = false;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float farClipPlane { get; set; } = 1000f;

        internal float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                {
                    if (go.isDestroyed || !go.activeSelf || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && !cam.isDestroyed && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        /// <summary>
        /// Every camera is treated here as orthographic and looking along +z from its position,
        /// with its rotation ignored; Unity uses the camera's projection and rotation. The mapping
        /// is linear: on a 1024×768 screen with size 384, the screen point 768,192 gives x 256 and
        /// y -192, relative to the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = transform.position;
            float x = p.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = p.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Ray(new Vector3(x, y, p.z), Vector3.forward);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float x = p.x + (position.x * 2f - 1f) * orthographicSize * aspect;
            float y = p.y + (position.y * 2f - 1f) * orthographicSize;
            return new Vector3(x, y, p.z + position.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class WWW
    {
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] extensions = { ".prefab", ".txt", ".csv", ".mat", ".shader", ".png", ".wav", ".ttf" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // Files are read from the ResourcesPath folder at call time. A path ending in one of
            // the listed extensions is also taken as given, whereas in Unity the extension must be
            // left off and such a path finds nothing.
            string root = EngineHost.ResourcesPath;
            // a path that already names its file's extension, such as "Locale/English_LocaleText.csv"
            if (Array.IndexOf(extensions, Path.GetExtension(path).ToLowerInvariant()) >= 0 && File.Exists(Path.Combine(root, path)))
            {
                return LoadFile(Path.Combine(root, path));
            }
            foreach (string ext in extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    return LoadFile(file);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path ?? "");
            if (!Directory.Exists(dir))
            {
                return found.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(extensions, Path.GetExtension(file).ToLowerInvariant()) < 0)
                {
                    continue;
                }
                Object asset = LoadFile(file);
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Here the operation is finished at once and frees nothing; in Unity it completes over
        /// later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        private static Object LoadFile(string file)
        {
            string key = Path.GetFullPath(file);
            Object asset;
            if (cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab":
                    asset = ViewReader.Build(file, name);
                    break;
                // For materials, shaders, sounds and fonts the file's contents are not read: each
                // gives a blank object of its kind named after the file, whereas Unity loads the
                // asset's real data.
                case ".mat":
                    asset = new Material();
                    break;
                case ".shader":
                    asset = new Shader();
                    break;
                case ".png":
                    Texture2D texture = new Texture2D();
                    texture.LoadImage(File.ReadAllBytes(file));
                    asset = texture;
                    break;
                case ".wav":
                    asset = new AudioClip();
                    break;
                case ".ttf":
                    asset = new Font();
                    break;
                default:
                    asset = new TextAsset { text = File.ReadAllText(file, Encoding.UTF8) };
                    break;
            }
            if (!(asset is GameObject))
            {
                asset.name = name;
            }
            cache[key] = asset;
            return asset;
        }
    }

    // Builds a view file into a GameObject tree that is not in the scene. The format is described
    // in the project's notes: one object a line, tabs for depth, " | " between segments.
    internal static class ViewReader
    {
        private sealed class Assignment
        {
            internal object target;
            internal MemberInfo member;
            internal string value;
            internal int line;
        }

        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>
        /// Prefabs here come from this line-based text format rather than from Unity's serialized
        /// prefabs. Field values are set only after every line has been read, so an @ reference may
        /// name an object defined further down the file.
        /// </summary>
        internal static GameObject Build(string file, string fileName)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            List<GameObject> stack = new List<GameObject>();
            List<Assignment> assignments = new List<Assignment>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i].TrimEnd();
                int depth = 0;
                while (depth < raw.Length && raw[depth] == '\t')
                {
                    depth++;
                }
                string body = raw.Substring(depth);
                if (body.Trim().Length == 0 || body.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (root == null ? depth != 0 : depth < 1 || depth > stack.Count)
                {
                    throw Fail(file, i + 1, "bad indentation (one root at depth 0, each child one tab deeper than its parent)");
                }
                string[] segments = body.Split(new[] { " | " }, StringSplitOptions.None);
                GameObject go = new GameObject(segments[0].Trim(), false);
                if (root == null)
                {
                    root = go;
                }
                else
                {
                    go.transform.SetParentRaw(stack[depth - 1].transform);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int s = 1; s < segments.Length; s++)
                {
                    ReadSegment(go, segments[s].Trim(), file, i + 1, assignments);
                }
            }
            if (root == null)
            {
                return new GameObject(fileName, false);
            }
            foreach (Assignment a in assignments)
            {
                try
                {
                    FieldInfo f = a.member as FieldInfo;
                    Type type = f != null ? f.FieldType : ((PropertyInfo)a.member).PropertyType;
                    object value = Convert(a.value, type, root);
                    if (f != null)
                    {
                        f.SetValue(a.target, value);
                    }
                    else
                    {
                        ((PropertyInfo)a.member).SetValue(a.target, value, null);
                    }
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null)
                    {
                        e = e.InnerException;
                    }
                    throw Fail(file, a.line, a.member.Name + "=" + a.value + ": " + e.Message);
                }
            }
            return root;
        }

        private static Exception Fail(string file, int line, string message)
        {
            return new FormatException(file + ":" + line + ": " + message);
        }

        private static void ReadSegment(GameObject go, string segment, string file, int line, List<Assignment> assignments)
        {
            int eq = segment.IndexOf('=');
            int space = segment.IndexOf(' ');
            string key = eq > 0 && (space < 0 || eq < space) ? segment.Substring(0, eq) : null;
            string value = key == null ? null : segment.Substring(eq + 1).Trim();
            try
            {
                switch (key)
                {
                    case "pos":
                        go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null);
                        return;
                    case "scale":
                        go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null);
                        return;
                    case "tag":
                        go.tag = value;
                        return;
                }
            }
            catch (FormatException e)
            {
                throw Fail(file, line, segment + ": " + e.Message);
            }
            if (key != null)
            {
                throw Fail(file, line, "unknown attribute '" + key + "'");
            }
            string typeName = space < 0 ? segment : segment.Substring(0, space);
            Type type = FindComponentType(typeName);
            if (type == null || type == typeof(Transform) || type.IsAbstract)
            {
                throw Fail(file, line, "unknown component type '" + typeName + "'");
            }
            Component component = EngineHost.Attach(go, type);
            if (space < 0)
            {
                return;
            }
            foreach (string pair in segment.Substring(space + 1).Split(new[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.IndexOf('=');
                if (at <= 0)
                {
                    throw Fail(file, line, "expected field=value, got '" + pair + "'");
                }
                string memberName = pair.Substring(0, at).Trim();
                object target = component;
                Type targetType = type;
                // "field.member" sets a member of a serializable class held in the field
                int dot = memberName.IndexOf('.');
                if (dot > 0)
                {
                    FieldInfo holder = type.GetField(memberName.Substring(0, dot), BindingFlags.Public | BindingFlags.Instance);
                    target = holder != null ? holder.GetValue(component) : null;
                    if (target == null)
                    {
                        throw Fail(file, line, "no object in field '" + memberName.Substring(0, dot) + "' on " + type.Name);
                    }
                    targetType = target.GetType();
                    memberName = memberName.Substring(dot + 1);
                }
                MemberInfo member = targetType.GetField(memberName, BindingFlags.Public | BindingFlags.Instance);
                if (member == null || ((FieldInfo)member).IsInitOnly || ((FieldInfo)member).IsLiteral)
                {
                    PropertyInfo p = targetType.GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
                    member = p != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 ? p : null;
                }
                if (member == null)
                {
                    throw Fail(file, line, "unknown field '" + memberName + "' on " + targetType.Name);
                }
                assignments.Add(new Assignment { target = target, member = member, value = pair.Substring(at + 1), line = line });
            }
        }

        private static Type FindComponentType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                typeCache[name] = found;
            }
            return found;
        }

        private static float[] Floats(string value, int min, int max)
        {
            string[] parts = value.Split(',');
            if (parts.Length < min || parts.Length > max)
            {
                throw new FormatException("expected " + min + (max > min ? " to " + max : "") + " numbers separated by ',', got '" + value + "'");
            }
            float[] result = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return result;
        }

        private static List<string> Elements(string value)
        {
            string v = value.Trim();
            if (v.Length < 2 || v[0] != '[' || v[v.Length - 1] != ']')
            {
                throw new FormatException("expected a list [a, b, c], got '" + value + "'");
            }
            List<string> list = new List<string>();
            string inner = v.Substring(1, v.Length - 2);
            if (inner.Trim().Length > 0)
            {
                list.AddRange(inner.Split(new[] { ", " }, StringSplitOptions.None));
            }
            return list;
        }

        private static object Convert(string value, Type type, GameObject root)
        {
            if (type.IsArray)
            {
                List<string> items = Elements(value);
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Convert(items[i], type.GetElementType(), root), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in Elements(value))
                {
                    list.Add(Convert(item, type.GetGenericArguments()[0], root));
                }
                return list;
            }
            if (type == typeof(string))
            {
                return value;
            }
            string v = value.Trim();
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.Length == 0 || v == "null")
                {
                    return null;
                }
                if (v[0] == '@')
                {
                    return Reference(v.Substring(1), type, root);
                }
                if (v[0] == '$')
                {
                    string path = v.Substring(1);
                    if (path.StartsWith("Resources/", StringComparison.Ordinal))
                    {
                        path = path.Substring("Resources/".Length);
                    }
                    Object asset = Resources.Load(path);
                    if (asset == null)
                    {
                        throw new FormatException("no resource '" + path + "'");
                    }
                    if (typeof(Component).IsAssignableFrom(type) && asset is GameObject)
                    {
                        asset = ((GameObject)asset).GetComponent(type);
                    }
                    if (asset == null || !type.IsInstanceOfType(asset))
                    {
                        throw new FormatException("resource '" + path + "' is not a " + type.Name);
                    }
                    return asset;
                }
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, v);
            }
            if (type == typeof(Vector2))
            {
                float[] f = Floats(v, 2, 2);
                return new Vector2(f[0], f[1]);
            }
            if (type == typeof(Vector3))
            {
                float[] f = Floats(v, 3, 3);
                return new Vector3(f[0], f[1], f[2]);
            }
            if (type == typeof(Color))
            {
                float[] f = Floats(v, 3, 4);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            }
            if (type == typeof(Rect))
            {
                float[] f = Floats(v, 4, 4);
                return new Rect(f[0], f[1], f[2], f[3]);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(v);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            }
            ConstructorInfo ctor = type.GetConstructor(new[] { typeof(string) });
            if (ctor != null)
            {
                return ctor.Invoke(new object[] { value });
            }
            // a serializable class as member:value pairs separated by spaces, such as an element of
            // an array of them: [left:Milk right:Ginger, left:Milk right:Milk]
            if (type.IsClass && type.IsSerializable && v.IndexOf(':') > 0)
            {
                object o = Activator.CreateInstance(type, true);
                foreach (string part in v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = part.IndexOf(':');
                    FieldInfo f = colon > 0 ? type.GetField(part.Substring(0, colon), BindingFlags.Public | BindingFlags.Instance) : null;
                    if (f == null)
                    {
                        throw new FormatException("expected member:value of " + type.Name + ", got '" + part + "'");
                    }
                    f.SetValue(o, Convert(part.Substring(colon + 1), f.FieldType, root));
                }
                return o;
            }
            throw new FormatException("can't read a " + type.Name + " from '" + value + "'");
        }

        private static object Reference(string path, Type type, GameObject root)
        {
            path = path.Trim();
            Transform t = path.Length == 0 ? root.transform : root.transform.FindChild(path);
            if (t == null)
            {
                throw new FormatException("no object '" + path + "' in the view");
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return t.gameObject;
            }
            if (type == typeof(Transform))
            {
                return t;
            }
            Component c = t.gameObject.GetComponent(type);
            if (c == null)
            {
                throw new FormatException("object '" + path + "' has no " + type.Name);
            }
            return c;
        }
    }
}
