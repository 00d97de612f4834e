// Stand-in of the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode): input that the host sets before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    /// <summary>
    /// Holds only six of the many key codes that Unity's KeyCode defines.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool mouseDown;
        static bool mouseHeld;
        static bool mouseUp;
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// Only button 0 is ever pressed here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static void SetMouse(Vector3 position, bool down, bool held, bool up)
        {
            mousePosition = position;
            mouseDown = down;
            mouseHeld = held;
            mouseUp = up;
        }

        public static void SetTouches(params Touch[] current)
        {
            touches = current ?? new Touch[0];
        }

        public static void SetKeysUp(KeyCode[] up)
        {
            Fill(keysUp, up);
        }

        public static void ResetFrame()
        {
            SetMouse(mousePosition, false, false, false);
            SetTouches();
            SetKeysUp(null);
        }

        static void Fill(HashSet<KeyCode> set, KeyCode[] keys)
        {
            set.Clear();
            if (keys != null)
            {
                set.UnionWith(keys);
            }
        }
    }
}
