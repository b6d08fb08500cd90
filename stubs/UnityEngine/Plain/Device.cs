// Part of the Unity engine stand-in: asset bundles, the on-screen keyboard and Android's Java bridge; there is no device, so they hold nothing.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>Nothing is in a bundle here: an asset that isn't there gives null, as in Unity.</summary>
        public Object LoadAsset(string name) => null;
        public Object LoadAsset(string name, Type type) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public enum TouchScreenKeyboardType { Default = 0 }

    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) =>
            new TouchScreenKeyboard();
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>A Java object on the device. There is none: calls do nothing and give default values,
    /// and a Java object asked for is a blank one, so that a chain of calls does nothing too.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        internal static T Default<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default;

        public void Call(string methodName, params object[] args) { }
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
