// Stand-in for the Unity engine (not Unity's code): objects, components, the transform tree,
// messages by name, coroutines, Invoke and Instantiate, as plain C# that the game's scripts run on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string m_Name;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_Name : m_Name; }
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null && !Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // For a child object, this stub marks the whole root hierarchy as kept. Unity works
            // only on root objects and logs a warning for any other object.
            Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool m_Active = true, lastActive, keep;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            m_Name = name;
            Transform t = new Transform();
            t.m_GameObject = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeSelf; } }

        public void SetActive(bool value)
        {
            m_Active = value;
            Engine.Refresh(transform);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in r.types)
                    if (GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            if (c is Transform nt)
            {
                // A RectTransform takes the place of the plain Transform.
                Transform old = transform;
                nt.m_LocalPosition = old.m_LocalPosition; nt.m_LocalRotation = old.m_LocalRotation; nt.m_LocalScale = old.m_LocalScale;
                nt.m_Parent = old.m_Parent;
                if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
                foreach (Transform ch in old.m_Children) { ch.m_Parent = nt; nt.m_Children.Add(ch); }
                components[0] = nt;
                return nt;
            }
            components.Add(c);
            Engine.all.Add(c);
            Engine.Refresh(transform);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        // Looks at this object and its parents, active or not.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform ch in t.m_Children) Collect(ch, includeInactive, found);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// Scales are multiplied per axis here, and any parent rotation is ignored. Unity's
        /// lossyScale takes rotation into account, so the two differ under rotated parents with
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        // Keeps the world pose, as Unity does.
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            position = pos;
            rotation = rot;
            m_LocalScale = p == null ? scale : Engine.Divide(scale, p.lossyScale);
            Engine.Refresh(this);
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Engine.Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition - position != Vector3.zero) rotation = Quaternion.LookRotation(worldPosition - position);
        }
        public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; if (this is MonoBehaviour) Engine.Refresh(transform); }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string name;
        internal object wait;
        internal float wakeTime;
        internal int stepFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enabledSent, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Find(GetType(), methodName);
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.Start(this, (IEnumerator)r, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.name == methodName).ToList()) Engine.Stop(c);
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) Engine.Stop(c); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
        }
    }

    // The engine's side: the lists, the frame loop and the rules of Unity's object life.
    internal static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> all = new List<Component>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static int deferred, frame;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // The most-derived declaration of a method, public or private.
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }

        // Sends a message to every script on the object, as SendMessage does.
        internal static void Send(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Call(mb, message, arg);
        }

        // Brings the objects under t in line with their activation: Awake the first time an object
        // is active, OnEnable and OnDisable on each change. Nothing runs while a scene or a clone
        // is still being built.
        internal static void Refresh(Transform t)
        {
            if (deferred > 0) return;
            Sync(t.gameObject);
            foreach (Transform ch in t.m_Children.ToList()) Refresh(ch);
        }

        static void Sync(GameObject go)
        {
            if (go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (!now && !go.lastActive) return;
            go.lastActive = now;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                bool on = now && mb.m_Enabled && go.activeInHierarchy;
                // Here Awake runs only when the script is enabled as well as its object being
                // active, so a disabled script waits until it is first enabled. Unity calls Awake
                // for a disabled script on an active object.
                if (on && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); on = mb.m_Enabled && go.activeInHierarchy; }
                if (on && !mb.enabledSent) { mb.enabledSent = true; Call(mb, "OnEnable"); }
                else if (!on && mb.enabledSent)
                {
                    mb.enabledSent = false;
                    if (!go.activeInHierarchy) mb.StopAllCoroutines();
                    Call(mb, "OnDisable");
                }
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner, name = name };
            owner.coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            c.stepFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { Stop(c); return; }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.wakeTime = Time.time + w.seconds;
        }

        static void Resume(bool fixedStep)
        {
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (c.done || c.stepFrame == frame) continue;
                    // Any yield other than WaitForSeconds or WaitForFixedUpdate resumes on the
                    // next frame in this stub, and that includes a yielded Coroutine. Unity waits
                    // for a yielded Coroutine to finish.
                    bool due = fixedStep ? c.wait is WaitForFixedUpdate
                        : c.wait is WaitForSeconds ? Time.time >= c.wakeTime - 1e-5f : !(c.wait is WaitForFixedUpdate);
                    if (due) Step(c);
                }
        }

        static List<MonoBehaviour> Behaviours() { return all.OfType<MonoBehaviour>().ToList(); }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.started && mb.m_Enabled && mb.gameObject.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb)) Call(mb, message);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.destroyed && !mb.started && mb.awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy && !Pending(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        // An object destroyed before its first frame never gets Start.
        static bool Pending(MonoBehaviour mb)
        {
            if (pendingDestroy.Contains(mb)) return true;
            for (Transform t = mb.transform; t != null; t = t.parent)
                if (pendingDestroy.Contains(t.gameObject)) return true;
            return false;
        }

        internal static void Frame()
        {
            frame++;
            // Every frame here lasts a fixed 0.02 seconds of scaled time and runs exactly one
            // fixed step. In Unity, frame length varies and a frame may run zero or several
            // FixedUpdates.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                AI.NavMeshAgent.Step(Time.deltaTime);
                Physics.Simulate(Time.deltaTime);
                Resume(true);
            }
            RunStarts();
            Broadcast("Update");
            Resume(false);
            foreach (var inv in invokes.Where(i => i.Value.Value <= Time.time + 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.Key.destroyed) Call(inv.Key, inv.Value.Key);
            }
            GUI.labels.Clear();
            // OnGUI is sent once per frame here. Unity may call it several times a frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                // Destroying an object here sends OnDisable through Refresh but never OnDestroy. A
                // component destroyed on its own gets neither message, while Unity sends OnDisable
                // and then OnDestroy to the scripts it destroys.
                if (o is GameObject go) Kill(go.transform);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); all.Remove(c); }
                else o.destroyed = true;
            }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                Load(s);
            }
        }

        static void Kill(Transform t)
        {
            GameObject go = t.gameObject;
            if (go.destroyed) return;
            go.m_Active = false;
            if (t.m_Parent != null && !t.m_Parent.gameObject.destroyed) t.m_Parent.m_Children.Remove(t);
            Refresh(t);
            foreach (Transform ch in t.m_Children.ToList()) Kill(ch);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            all.RemoveAll(c => c.m_GameObject == go);
            invokes.RemoveAll(i => i.Key.m_GameObject == go);
        }

        // Drops the old scene's objects, but those kept by DontDestroyOnLoad, and builds the new
        // one. Every new object is awoken in the order it was made, once the whole scene stands.
        internal static void Load(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.m_Parent == null && !o.keep).ToList()) Kill(go.transform);
            int first = objects.Count;
            deferred++;
            try { scenes[name](); }
            finally { deferred--; }
            foreach (GameObject go in objects.Skip(first).ToList()) Sync(go);
        }

        // Instantiate by Unity's rules: the whole hierarchy, new components whose public and
        // [SerializeField] fields are copied, references into the clone pointing at the clone.
        internal static Object Clone(Object original)
        {
            GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            deferred++;
            GameObject copy;
            try
            {
                copy = CloneTree(src.transform, null, map);
                foreach (var kv in map.ToList())
                    if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
            }
            finally { deferred--; }
            copy.name = src.name + "(Clone)";
            copy.transform.m_LocalPosition = src.transform.position;
            copy.transform.m_LocalRotation = src.transform.rotation;
            Refresh(copy.transform);
            return map[original];
        }

        static GameObject CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject src = t.gameObject, go = new GameObject(src.m_Name) { tag = src.tag, layer = src.layer, m_Active = src.m_Active };
            if (t is RectTransform rt) go.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
            Transform nt = go.transform;
            nt.m_LocalPosition = t.m_LocalPosition; nt.m_LocalRotation = t.m_LocalRotation; nt.m_LocalScale = t.m_LocalScale;
            nt.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(nt);
            map[src] = go;
            map[t] = nt;
            foreach (Component c in src.components.Skip(1).ToList())
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.components.Add(n);
                all.Add(n);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
            }
            foreach (Transform ch in t.m_Children.ToList()) CloneTree(ch, nt, map);
            return go;
        }

        static readonly object Skip = new object();

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // This stub also copies readonly fields. Unity does not serialize readonly
                    // fields, so its clones keep the values their constructor sets.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    object v = CopyValue(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Delegate fields are copied and rebound to the clone here. Unity does not serialize
            // plain C# delegates, so in its clones such fields keep the value a new instance
            // starts with.
            if (v is Delegate d)
                return Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object t && map.ContainsKey(t) ? Delegate.CreateDelegate(x.GetType(), map[t], x.Method) : x).ToArray());
            Type type = v.GetType();
            if (type.IsValueType) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map));
                return r;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
