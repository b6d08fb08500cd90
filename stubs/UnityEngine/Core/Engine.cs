// Part of the Unity engine stand-in: the frame loop, script messages, Invoke, coroutines and
// Destroy. The player and the tests drive it through Engine.Boot and Engine.Frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public float due; public Action action; }
        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int building;   // while a scene or a copy is being built, scripts wait for Awake
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool quit;

        /// <summary>True once a script has called Application.Quit.</summary>
        public static bool HasQuit => quit;

        /// <summary>Starts the engine afresh on the given scene, as the player does when it opens.</summary>
        public static void Boot(string scene)
        {
            foreach (GameObject go in objects.ToArray()) go.keep = false;
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); destroyQueue.Clear(); timers.Clear(); invokes.Clear(); coroutines.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Resources.cache.Clear(); Random.Reset();
            quit = false;
            SceneManager.Reset();
            SceneManager.LoadScene(scene);
            SceneManager.LoadPending();
        }

        public static void Frames(int count) { for (int i = 0; i < count && !quit; i++) Frame(); }

        /// <summary>Android sends the app to the background (true) or brings it back (false): every
        /// active behaviour hears OnApplicationPause, then a frame runs.</summary>
        public static void Pause(bool paused)
        {
            SendToActive("OnApplicationPause", paused);
            Frame();
        }

        /// <summary>The app closes: OnApplicationQuit to every active behaviour, then the live objects are
        /// disabled and destroyed (OnDisable, OnDestroy), as Unity does.</summary>
        public static void End()
        {
            SendToActive("OnApplicationQuit", null);
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            quit = true;
        }

        static void SendToActive(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awoken && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, message, arg);
        }

        public static void Frame()
        {
            SceneManager.LoadPending();
            Time.Advance();
            AwakePending();
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && mb.enabled && mb.go.activeInHierarchy && !mb.destroyed)
                {
                    mb.started = true;
                    object r = Invoke(mb, "Start", null, out _);
                    if (r is IEnumerator e) StartCoroutine(mb, e, "Start");
                }
            // Each frame runs FixedUpdate, the wheel roll and the trigger checks exactly once,
            // with no fixed time step, while Unity runs the fixed step zero or more times per
            // frame as elapsed time requires.
            Run("FixedUpdate");
            Physics.RollWheels();
            Physics.CheckTriggers();
            Run("Update");
            foreach (InvokeEntry inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.repeat >= 0f) inv.due += Math.Max(inv.repeat, 0.0001f); else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                Call(inv.owner, inv.method, null);
            }
            foreach (Timer t in timers.ToArray()) if (t.due <= Time.time) { timers.Remove(t); t.action(); }
            Resume(false);
            Run("LateUpdate");
            Resume(true);
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();

        static void Run(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, message, null);
        }

        internal static bool IsAwake(MonoBehaviour mb) => mb.awoken;

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && building == 0 && !c.go.isTemplate && c.go.activeInHierarchy && objects.Contains(c.go)) Wake(mb);
        }

        internal static void AwakePending()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        static IEnumerable<GameObject> Affected(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.selfActive)
                    foreach (GameObject g in Affected(child.gameObject)) yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (building > 0 || go.isTemplate || !objects.Contains(go)) return;
            foreach (GameObject g in Affected(go).ToArray())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.destroyed) continue;
                    if (active)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Call(mb, "OnEnable", null);
                    }
                    else if (mb.awoken)
                    {
                        if (mb.enabled) Call(mb, "OnDisable", null);
                        coroutines.FindAll(c => c.owner == mb).ForEach(c => c.done = true);
                    }
                }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        internal static object Invoke(Component target, string name, object arg, out bool found)
        {
            MethodInfo m = Find(target.GetType(), name);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, target); }
            catch (ArgumentException e) { LogException(e, target); }
            return null;
        }

        internal static void LogException(Exception e, Object context) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + context?.GetType().Name + " on " + (ReferenceEquals(context, null) ? "" : context.name) + ")\n" + e.StackTrace);

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            try { return System.Convert.ChangeType(arg, type); } catch { return arg; }
        }

        /// <summary>Calls a script's method by name, private ones too; coroutines are started. False if it has none.</summary>
        internal static bool Call(Component target, string name, object arg)
        {
            object r = Invoke(target, name, arg, out bool found);
            if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            return found;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (Find(owner.GetType(), method) == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e, c.owner); c.done = true; return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waiting = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.waitUntil;
            if (w is Coroutine other) return other.done;
            if (w is WWW www) { www.Wait(); return true; }
            if (w is AsyncOperation op) return op.isDone;
            // Any other yield, WaitForFixedUpdate included, resumes in the pass after Update of a
            // later frame; Unity resumes a WaitForFixedUpdate after the next fixed-step physics
            // instead.
            return c.frame < Time.frameCount;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy and copy ----

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform._parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable", null);
                Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        static readonly HashSet<string> bookkeeping = new HashSet<string> { "go", "destroyed", "awoken", "started", "_parent", "children" };

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c) return CloneTree(c.go, parent).components[c.go.components.IndexOf(c)];
            return original.Copy();
        }

        static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyObject(original, map);
                copy.name = original.name + "(Clone)";
                // A copy of a prefab loaded through Resources.Load is always made active here,
                // even when the prefab's root is inactive, while Unity gives such a copy the
                // prefab's inactive state.
                copy.selfActive = original.isTemplate || original.selfActive;
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { building--; }
            if (copy.activeInHierarchy) foreach (GameObject g in Affected(copy).ToArray()) foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) if (!mb.awoken && !mb.destroyed) Wake(mb);
            return copy;
        }

        static GameObject CopyObject(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, selfActive = original.selfActive };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                if (c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                GameObject cc = CopyObject(child.gameObject, map);
                cc.transform._parent = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!bookkeeping.Contains(f.Name) && !f.IsInitOnly) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, private and non-serialized ones too, and reference
            // values other than mapped Objects, Object arrays and generic lists are shared with
            // the original; Unity's Instantiate copies only serialized fields and gives the copy
            // its own values of them.
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = f.GetValue(from);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) na.SetValue(m, i);
                    v = na;
                }
                else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
                {
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                    v = nl;
                }
                f.SetValue(to, v);
            }
        }

        // ---- what the player's `show` prints ----

        /// <summary>The active scene and its active objects, with the text that each one shows.</summary>
        public static string Describe()
        {
            var sb = new System.Text.StringBuilder("scene: " + SceneManager.GetActiveScene().name
                + (Time.timeScale == 1f ? "" : " (time scale " + Time.timeScale + ")") + "\n");
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent != null || !go.activeInHierarchy) continue;
                foreach (GameObject g in go.Descendants(false))
                {
                    string path = g.name;
                    for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
                    sb.Append(path);
                    foreach (Component c in g.components)
                    {
                        PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
                        if (p != null && p.GetMethod != null && !(c is Transform)) sb.Append(" \"" + p.GetValue(c) + "\"");
                    }
                    sb.Append('\n');
                }
            }
            return sb.ToString();
        }
    }
}
