// Engine stand-in (Unity 4's UnityEngine): the host side that the player drives. It keeps the
// scene's objects, runs a frame (FixedUpdate and physics, Start, Update, coroutines, LateUpdate,
// OnPreRender, end of frame, destruction, level loads) and finds script messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Pending = new List<KeyValuePair<Object, float>>();
        static readonly List<Tuple<MonoBehaviour, string, float>> s_Invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static float s_FixedAccum;
        static int s_Frame;
        static string s_PendingLevel;
        static AsyncOperation s_PendingAsync;

        /// <summary>Builds a scene by name; false when the host has no such scene.</summary>
        internal static Func<string, bool> LevelLoader;
        /// <summary>Messages of exceptions thrown by scripts (Unity logs them and goes on).</summary>
        internal static readonly List<string> Exceptions = new List<string>();
        internal static bool QuitRequested;

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
        }

        internal static List<T> AllComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.m_Components) if (c is T && !c.m_Destroyed) list.Add((T)c);
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            c.OnAdded();
            if (c is Collider) Physics.Add((Collider)c);
            if (c is Rigidbody) Physics.Add((Rigidbody)c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_Destroyed) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (!mb.gameObject.activeInHierarchy && active) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.enabled && mb.m_Awoken) Call(mb, "OnDisable");
                    StopCoroutines(mb, null);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) return;
            Call(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a script message if the behaviour has it; an exception is logged, not thrown.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e.GetType().Name + ": " + e.Message);
            Console.WriteLine("Exception: " + e);
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) any |= Call((MonoBehaviour)c, name, arg);
            return any;
        }

        internal static GameObject Find(string path)
        {
            bool rootOnly = path.StartsWith("/");
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in SceneObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static Type FindComponentType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            s_Types[name] = found;
            return found;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original)
        {
            if (original is Component)
            {
                GameObject go = (GameObject)Instantiate(((Component)original).gameObject);
                return go.GetComponent(original.GetType());
            }
            GameObject src = original as GameObject;
            if (src == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject dst = CloneTree(src, null, map);
            dst.name = src.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component) RemapFields((Component)o, map);
            Spawn(dst);
            return dst;
        }

        /// <summary>Puts a tree made as an asset into the scene: its objects register and its
        /// behaviours wake, after all their fields are set, as in Unity.</summary>
        internal static void Spawn(GameObject root)
        {
            var objects = new List<GameObject>();
            Collect(root, objects);
            foreach (GameObject go in objects) { go.m_IsAsset = false; Register(go); }
            foreach (GameObject go in objects)
                foreach (Component c in go.m_Components.ToArray()) ComponentAdded(c);
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.m_Children) Collect(t.gameObject, list);
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_Components.Clear();
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component copy = (Component)c.CloneShallow();
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
            }
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            if (parent != null) dst.transform.SetParent(parent, false);
            foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields whose declared type is itself an Object are remapped. Objects
                    // held in arrays or lists therefore still point at the source tree, while
                    // Unity also remaps references inside serialized arrays and lists.
                    if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    Object v = f.GetValue(c) as Object;
                    Object mapped;
                    if (!ReferenceEquals(v, null) && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
                }
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            s_Pending.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                go.transform.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            else if (comp != null)
            {
                if (comp is Transform) DestroyNow(comp.gameObject);
                else DestroyComponent(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            if (mb != null) StopCoroutines(mb, null);
            c.m_Destroyed = true;
            c.gameObject.m_Components.Remove(c);
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = s_Pending.FindAll(p => p.Value <= Time.time || p.Key.m_Destroyed);
                if (due.Count == 0) break;
                s_Pending.RemoveAll(p => p.Value <= Time.time || p.Key.m_Destroyed);
                foreach (var p in due) DestroyNow(p.Key);
            }
        }

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            Physics.Compact();
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner };
            co.m_StartFrame = s_Frame;
            Advance(co);
            if (!co.m_Done) s_Coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { co.m_Done = true; return; }
            co.m_Wait = co.m_Routine.Current;
            if (co.m_Wait is WaitForSeconds) co.m_WakeTime = Time.time + ((WaitForSeconds)co.m_Wait).m_Seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner == owner && (routine == null || co.m_Routine == routine)) co.m_Done = true;
        }

        /// <summary>phase 0 after Update, 1 after FixedUpdate, 2 at the end of the frame.</summary>
        static void ResumeCoroutines(int phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
                object w = co.m_Wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = phase == 2;
                else if (w is WaitForFixedUpdate) ready = phase == 1;
                else if (phase != 0) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.m_WakeTime;
                else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
                else if (w is Coroutine) ready = ((Coroutine)w).m_Done;
                else ready = co.m_StartFrame != s_Frame;
                if (ready) Advance(co);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay)
        {
            s_Invokes.Add(Tuple.Create(mb, name, Time.time + delay));
        }

        // ---- Levels ----

        internal static void LoadLevel(string name, AsyncOperation async)
        {
            s_PendingLevel = name;
            s_PendingAsync = async;
        }

        /// <summary>Destroys the scene's objects, but those kept by DontDestroyOnLoad, and builds
        /// the named scene through the host.</summary>
        internal static bool DoLoadLevel(string name)
        {
            UnloadScene(false);
            Application.s_LoadedLevelName = name;
            Time.s_TimeSinceLevelLoad = 0;
            return LevelLoader == null || LevelLoader(name);
        }

        /// <summary>Destroys the scene's objects (and those kept by DontDestroyOnLoad too when
        /// all is true), calling their OnDestroy.</summary>
        internal static void UnloadScene(bool all)
        {
            if (all) { s_PendingLevel = null; s_PendingAsync = null; s_Invokes.Clear(); }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && (all || !go.m_DontDestroy)) DestroyNow(go);
            ProcessDestroys();
            Compact();
        }

        // ---- Frame ----

        static void CallAll(string name, bool needsStart)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (needsStart && !mb.m_Started) continue;
                Call(mb, name);
            }
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.m_Started = true;
                Call(mb, "Start");
            }
        }

        /// <summary>Runs one frame of dt seconds (unscaled). Returns false when a level load found
        /// no scene.</summary>
        internal static bool Step(float dt)
        {
            Time.BeginFrame(dt);
            CallStarts();
            s_FixedAccum += Time.deltaTime;
            // At most 10 fixed steps run in one frame, and any time left over stays in
            // s_FixedAccum for later frames. Unity instead limits the catch-up by clamping the
            // frame's delta to Time.maximumDeltaTime.
            for (int n = 0; s_FixedAccum >= Time.fixedDeltaTime && n < 10; n++)
            {
                s_FixedAccum -= Time.fixedDeltaTime;
                Time.s_InFixed = true;
                CallAll("FixedUpdate", true);
                Physics.Step(Time.fixedDeltaTime);
                ResumeCoroutines(1);
                Time.s_InFixed = false;
            }
            CallStarts();
            CallAll("Update", true);
            ResumeCoroutines(0);
            foreach (var inv in s_Invokes.ToArray())
                if (inv.Item3 <= Time.time)
                {
                    s_Invokes.Remove(inv);
                    if (!inv.Item1.m_Destroyed) Call(inv.Item1, inv.Item2);
                }
            CallAll("LateUpdate", true);
            // OnPreRender is the only render message sent here, and nothing is drawn. In the same
            // part of the frame, Unity's rendering also sends messages such as OnPostRender and
            // OnGUI.
            foreach (Camera cam in Camera.s_All.ToArray())
                if (!cam.m_Destroyed && cam.enabled && cam.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in cam.GetComponents<MonoBehaviour>())
                        if (mb.enabled) Call(mb, "OnPreRender");
            ResumeCoroutines(2);
            ProcessDestroys();
            Compact();
            s_Frame++;
            Input.EndFrame();
            if (s_PendingAsync != null && s_PendingAsync.m_FramesLeft-- > 0) return true;
            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                AsyncOperation async = s_PendingAsync;
                s_PendingLevel = null;
                s_PendingAsync = null;
                if (async != null) async.m_Done = true;
                return DoLoadLevel(level);
            }
            return true;
        }
    }
}
