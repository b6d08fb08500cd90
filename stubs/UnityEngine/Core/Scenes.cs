// Part of the Unity engine stand-in: scenes and prefabs, built from the text files
// src/Scenes/<name>.txt and src/Resources/<path>.prefab (one object a line, see design.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> order = new List<string>();
        static Scene active;
        static string pending;
        static AsyncOperation pendingOp;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The index is looked up among the scenes loaded so far, in order of first load, not in
        /// Unity's build settings, so an index not loaded yet throws here.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(order[sceneBuildIndex]);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!File.Exists(SceneBuilder.ScenePath(sceneName)))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // An additive load builds at once here and wakes no scripts, while Unity loads an
            // additive scene at the next frame, as it does a single one.
            if (mode == LoadSceneMode.Additive) { SceneBuilder.Build(sceneName, false); return; }
            pending = sceneName;
            pendingOp = null;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            LoadScene(sceneName);
            if (pending == sceneName) pendingOp = op;
            return op;
        }

        internal static void Reset() { active = default; pending = null; pendingOp = null; }

        /// <summary>Runs the load that LoadScene asked for: it takes effect at the start of the next frame.</summary>
        internal static void LoadPending()
        {
            if (pending == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null; pendingOp = null;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
            if (!order.Contains(name)) order.Add(name);
            active = new Scene { name = name, buildIndex = order.IndexOf(name) };
            Time.LevelLoaded();
            Debug.Log("Loaded scene " + name);
            SceneBuilder.Build(name, true);
            if (op != null) op.isDone = true;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.destroyed) Engine.Call(mb, "OnLevelWasLoaded", active.buildIndex);
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress takes only the values 0, 0.9 and 1 here, while Unity's rises during the load
        /// and waits at 0.9 while activation is held.
        /// </summary>
        public float progress => isDone ? 1f : allowSceneActivation ? 0f : 0.9f;
    }

    internal static class SceneBuilder
    {
        internal static string ScenePath(string name) => Path.Combine(Application.dataPath, "Scenes", name + ".txt");

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Assembly[] assemblies;

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            if (assemblies == null)
            {
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
                assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1).ToArray();
            }
            foreach (Assembly a in assemblies)
            {
                t = a.GetType(name, false) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            return types[name] = t;
        }

        // The game's own scripts; 2D Toolkit's parts (text meshes, sprites, buttons) are many to a scene.
        static bool IsGameScript(Type t) => t.Assembly.GetName().Name == "Assembly-CSharp" && !t.Name.StartsWith("tk2d");

        /// <summary>Builds the active scene from its file; its scripts wake when it is done.</summary>
        internal static List<GameObject> Build(string scene, bool wake)
        {
            List<GameObject> built = Parse(File.ReadAllLines(ScenePath(scene)), false, scene);
            if (wake) Engine.AwakePending();
            return built;
        }

        /// <summary>A prefab template: inactive, unseen by Find, its scripts asleep until it is instantiated.</summary>
        internal static GameObject BuildPrefab(string file) => Parse(File.ReadAllLines(file), true, file)[0];

        static List<GameObject> Parse(string[] lines, bool template, string source)
        {
            var built = new List<GameObject>();
            var byPath = new Dictionary<string, GameObject>();
            var values = new List<(string target, string value)>();
            var empty = new HashSet<(Component, string)>();   // fields the file leaves empty with `= null`
            Engine.building++;
            try
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int eq = line.IndexOf('=');
                    if (eq > 0) { values.Add((line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim())); continue; }
                    int colon = line.EndsWith(":") ? line.Length - 1 : line.IndexOf(": ");   // a name may hold a colon (mixamorig:Head)
                    string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                    GameObject go = ObjectAt(path, byPath, built, template);
                    if (colon < 0) continue;
                    foreach (string name in line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        Type type = FindType(name);
                        if (type == null || !typeof(Component).IsAssignableFrom(type))
                            Debug.LogWarning("The referenced script (" + name + ") on " + path + " is missing from the build; skipped.");
                        else if (type != typeof(Transform)) go.AddComponent(type);
                    }
                }
                foreach (var (target, value) in values) Assign(target, value, built, source, empty);
                foreach (GameObject go in built.ToArray())
                    foreach (Component c in go.components.ToArray()) Fill(c, built, 0, empty);
            }
            finally { Engine.building--; }
            return built;
        }

        static GameObject ObjectAt(string path, Dictionary<string, GameObject> byPath, List<GameObject> built, bool template)
        {
            if (byPath.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            GameObject parent = slash < 0 ? null : ObjectAt(path.Substring(0, slash), byPath, built, template);
            go = new GameObject(path.Substring(slash + 1), !template) { isTemplate = template };
            if (parent != null) { go.transform._parent = parent.transform; parent.transform.children.Add(go.transform); }
            byPath[path] = go;
            built.Add(go);
            return go;
        }

        static GameObject Named(string name, List<GameObject> built) =>
            built.FirstOrDefault(g => g.name == name) ?? (built.Count > 0 && built[0].isTemplate ? null : GameObject.Find(name));

        // `Object.Component.field = value`; the component `GameObject` sets active, tag or layer.
        static void Assign(string target, string value, List<GameObject> built, string source, HashSet<(Component, string)> empty)
        {
            string[] parts = target.Split('.');
            if (parts.Length < 3) { Debug.LogError(source + ": can't read '" + target + "'"); return; }
            string field = parts[parts.Length - 1], comp = parts[parts.Length - 2];
            string objPath = string.Join(".", parts.Take(parts.Length - 2));
            GameObject go = built.FirstOrDefault(g => PathOf(g) == objPath) ?? built.FirstOrDefault(g => g.name == objPath);
            if (go == null) { Debug.LogError(source + ": no object " + objPath); return; }
            if (comp == "GameObject")
            {
                if (field == "active") go.selfActive = bool.Parse(value);
                else if (field == "tag") go.tag = value;
                else if (field == "layer") go.layer = int.Parse(value);
                return;
            }
            Component c = go.components.FirstOrDefault(x => x.GetType().Name == comp);
            if (c == null) { Debug.LogWarning(source + ": " + objPath + " has no " + comp + "; " + field + " not set."); return; }
            FieldInfo f = Engine.Fields(c.GetType()).FirstOrDefault(x => x.Name == field);
            PropertyInfo p = f == null ? c.GetType().GetProperty(field) : null;
            Type type = f?.FieldType ?? p?.PropertyType;
            if (type == null) { Debug.LogError(source + ": " + comp + " has no " + field); return; }
            if (value == "null") { empty.Add((c, field)); return; }
            object v = Parse(value, type, field, c, built);
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
        }

        static string PathOf(GameObject g)
        {
            string path = g.name;
            for (Transform t = g.transform._parent; t != null; t = t._parent) path = t.name + "/" + path;
            return path;
        }

        static object Parse(string value, Type type, string field, Component owner, List<GameObject> built)
        {
            if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\"")) value = value.Substring(1, value.Length - 2);
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type == typeof(Vector3))
            {
                float[] n = value.Trim('(', ')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(n[0], n[1], n[2]);
            }
            if (type.IsArray && value.StartsWith("["))
            {
                string inner = value.Substring(1, value.Length - 2).Trim();
                Type element = type.GetElementType();
                if (int.TryParse(inner, out int size))
                {
                    Array a = Array.CreateInstance(element, size);
                    if (typeof(Object).IsAssignableFrom(element))
                        for (int i = 0; i < size; i++) a.SetValue(Resolve(field, element, owner, built, 0), i);
                    return a;
                }
                string[] items = inner.Length == 0 ? new string[0] : inner.Split(',').Select(s => s.Trim()).ToArray();
                Array list = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) list.SetValue(Parse(items[i], element, field, owner, built), i);
                return list;
            }
            if (IsList(type) && value.StartsWith("["))
                return Activator.CreateInstance(type, Parse(value, type.GetGenericArguments()[0].MakeArrayType(), field, owner, built));
            // `null` leaves a reference empty, as an unset inspector slot (also an array's item)
            if (value == "null" && typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(LayerMask)) return (LayerMask)int.Parse(value, CultureInfo.InvariantCulture);
            // a prefab of Resources, as an inspector field holds a prefab asset
            if (typeof(Object).IsAssignableFrom(type) && File.Exists(Path.Combine(Application.dataPath, "Resources", value + ".prefab")))
            {
                var prefab = (GameObject)Resources.Load(value, typeof(GameObject));
                return type == typeof(GameObject) ? prefab : type == typeof(Transform) ? prefab.transform : prefab.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Resolve(value, type, owner, built, 0);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }


        static IEnumerable<FieldInfo> Serialized(Type type) =>
            Engine.Fields(type).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized);

        // The placeholder rule: an empty field of an engine type gets the scene's object of that name,
        // else (for the game's own scripts) the scene's one component of that type, else a blank object.
        static void Fill(Component c, List<GameObject> built, int depth, HashSet<(Component, string)> empty = null)
        {
            // Unity leaves an unassigned reference field null after loading, but here Resolve
            // fills it, and the fields of each placeholder it adds are filled in turn until depth
            // passes 2.
            if (c is Transform || depth > 2) return;
            foreach (FieldInfo f in Serialized(c.GetType()))
                if (empty != null && empty.Contains((c, f.Name))) continue;
                else if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is not Object { destroyed: false })
                    f.SetValue(c, Resolve(f.Name, f.FieldType, c, built, depth));
                else if ((f.FieldType.IsArray || IsList(f.FieldType)) && f.GetValue(c) == null)   // serialized as empty, as Unity does
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        static Object Resolve(string name, Type type, Component owner, List<GameObject> built, int depth)
        {
            // the owner's own child of that name first, as each copy of a repeated button has its own
            GameObject named = owner.go.Descendants(true).FirstOrDefault(g => g.name == name && built.Contains(g)) ?? Named(name, built);
            if (named != null)
            {
                if (type == typeof(GameObject)) return named;
                if (type == typeof(Transform)) return named.transform;
                if (typeof(Component).IsAssignableFrom(type))
                    return named.GetComponent(type) ?? (type.IsAbstract ? null : named.AddComponent(type));
            }
            if (IsGameScript(type) && typeof(Component).IsAssignableFrom(type))
            {
                Component[] existing = built.Where(g => !g.placeholder).Select(g => g.GetComponent(type)).Where(x => x != null).ToArray();
                if (existing.Length == 1) return existing[0];
            }
            if (type.IsAbstract) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // Where Unity would keep null, a new child named for the field and marked
                // placeholder is made under the owner, holding a new component of the field's
                // type.
                GameObject go = new GameObject(name, !owner.go.isTemplate) { isTemplate = owner.go.isTemplate, placeholder = true };
                go.transform._parent = owner.transform;
                owner.transform.children.Add(go.transform);
                built.Add(go);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform)) return go.transform;
                Component added = go.AddComponent(type);
                Fill(added, built, depth + 1);
                return added;
            }
            // Any other Object type gets a fresh instance named for the field, where Unity would
            // leave the field null.
            try { var o = (Object)Activator.CreateInstance(type, true); o.name = name; return o; }
            catch (Exception) { return null; }
        }
    }
}
