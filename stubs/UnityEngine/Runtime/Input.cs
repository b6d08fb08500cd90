// Part of the Unity engine stand-in: input as the player's typed commands set it; nothing is pressed otherwise.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Return = 13, Escape = 27, Menu = 319 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static Touch[] _touches = new Touch[0];
        static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches => _touches;
        public static int touchCount => _touches.Length;
        public static Touch GetTouch(int index) => _touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// In this stub GetKeyDown is the same as GetKey and is true while the key is held, which
        /// lasts one frame. Unity's GetKeyDown is true only on the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        /// <summary>Holds a key for the next frame, as the player's `key` command does.</summary>
        public static void PressKey(KeyCode key) => held.Add(key);

        internal static void EndFrame()
        {
            held.Clear();
            _touches = new Touch[0];
            System.Array.Clear(mouseDown, 0, 3);
            System.Array.Clear(mouseUp, 0, 3);
        }
        internal static void Reset() { EndFrame(); mousePosition = default; acceleration = default; }
    }
}
