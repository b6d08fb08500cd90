// Part of the Unity engine stand-in: Resources, read from src/Resources. Text assets come from
// <path>.txt or .bytes, prefabs from <path>.prefab; art that isn't there is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] _bytes = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes; }
        public byte[] bytes => _bytes;
        public string text => System.Text.Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root => Path.Combine(Application.dataPath, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (cache.TryGetValue(key, out Object found) && found) return found;
            return cache[key] = Find(path, type);
        }

        static Object Find(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in new[] { ".txt", ".bytes", ".json", ".xml", ".csv" })
                    if (File.Exists(file + ext)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file + ext));
            if (type == typeof(TextAsset)) return null;
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                if (File.Exists(file + ".prefab")) return SceneBuilder.BuildPrefab(file + ".prefab");
                // Where no file exists, a GameObject request gets an empty template, and other
                // non-component types get a blank instance named after the path. Unity's
                // Resources.Load returns null for a path with no asset.
                if (type == typeof(Object) || type == typeof(GameObject))
                    return new GameObject(Path.GetFileName(path), false) { isTemplate = true };
            }
            if (type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

    }
}
