// Part of the Unity engine stand-in: asset bundles (a zip of text assets, the stand-in's own form), the on-screen keyboard and Android's Java bridge; there is no device, so the last two hold nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, TextAsset> assets = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A bundle here is a zip archive whose entries are text assets, named by their file name
        /// without extension; data that isn't one gives null.</summary>
        internal static AssetBundle Read(byte[] data)
        {
            AssetBundle bundle = new AssetBundle();
            try
            {
                using ZipArchive zip = new ZipArchive(new MemoryStream(data));
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name.Length == 0) continue;
                    using Stream s = entry.Open();
                    MemoryStream text = new MemoryStream();
                    s.CopyTo(text);
                    string name = Path.GetFileNameWithoutExtension(entry.Name);
                    bundle.assets[name] = new TextAsset(name, text.ToArray());
                }
            }
            catch (InvalidDataException) { Debug.LogError("The data is not an asset bundle"); return null; }
            return bundle;
        }

        /// <summary>An asset that isn't there, or not of the type asked, gives null, as in Unity.</summary>
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type) => assets.TryGetValue(name, out TextAsset a) && type.IsInstanceOfType(a) ? a : null;
        public void Unload(bool unloadAllLoadedObjects) => assets.Clear();
    }

    public enum TouchScreenKeyboardType { Default = 0 }

    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) =>
            new TouchScreenKeyboard();
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>A Java object on the device. There is none: calls do nothing and give default values,
    /// and a Java object asked for is a blank one, so that a chain of calls does nothing too. A call
    /// that returns nothing (a request to the host, e.g. a payment) is logged.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        internal static T Default<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default;

        public void Call(string methodName, params object[] args) => Debug.Log("[Android] " + methodName + "(" + string.Join(", ", args) + ")");
        public T Call<T>(string methodName, params object[] args) => Default<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Default<T>();
        public T GetStatic<T>(string fieldName) => Default<T>();
        public void SetStatic<T>(string fieldName, T value) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
