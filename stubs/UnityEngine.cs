// Stands in for the Unity engine (UnityEngine, 3.x-era API): objects, components, transforms,
// the frame loop, coroutines, messages and the host control (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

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
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = m.Invoke(this, null) as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            return EngineHost.StartRoutine(this, routine, methodName);
        }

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

    // The host's handle on the engine: frames, input, the scene and its reset.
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

        public static void Step()
        {
            frame++;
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
            Vector3 centre = box != null ? go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center) : go.transform.position;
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

        public static void Reset()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.isDestroyed && go.transform.parent == null)
                {
                    roots.Add(go);
                }
            }
            foreach (GameObject go in roots)
            {
                DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            frame = 0;
            time = 0f;
            unscaledTime = 0f;
            Time.timeScale = 1f;
            deltaTime = 1f / 60f;
            mouseHeld = mouseDown = mouseUp = false;
            nextMousePressed = false;
            mousePosition = nextMousePosition = Vector3.zero;
            QuitRequested = false;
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
                Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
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
                throw new ArgumentException("The Object you want to instantiate is null.");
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
                    Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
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
                        Debug.LogError("Failed to call function " + methodName + " of class " + b.GetType().Name + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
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
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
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
