// Stand-in for UnityEngine.Input (touches and keys), set by the host before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Minus = 45, Equals = 61,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadMinus = 269, KeypadPlus = 270,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        PageUp = 280, PageDown = 281,
    }

    public static class Input
    {
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// For the host: sets the finger's touch for the next frame. It stays on after that frame
        /// (Began and Moved turn Stationary) until a frame has seen it Ended or Canceled.
        /// </summary>
        public static void SetTouch(Vector2 screenPosition, TouchPhase phase, int fingerId = 0)
        {
            var touch = new Touch { fingerId = fingerId, position = screenPosition, phase = phase };
            int i = touchList.FindIndex(t => t.fingerId == fingerId);
            if (i >= 0) touchList[i] = touch;
            else touchList.Add(touch);
        }

        /// <summary>For the host: lifts every finger at once, without an Ended phase.</summary>
        public static void ClearTouches() => touchList.Clear();

        /// <summary>For the host: GetKeyDown/GetKeyUp are true in the next frame only.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) held.Add(key);
            else held.Remove(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in held) if (!heldBefore.Contains(k)) down.Add(k);
            foreach (KeyCode k in heldBefore) if (!held.Contains(k)) up.Add(k);
        }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                touchList[i] = t;
            }
        }

        internal static void Clear()
        {
            touchList.Clear();
            held.Clear();
            heldBefore.Clear();
            down.Clear();
            up.Clear();
        }
    }
}
