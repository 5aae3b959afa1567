// Stand-in for UnityEngine.Input: the touches and keys that the host sets (Engine.Touch,
// Engine.Release, Engine.SetKey).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Answers touch and key queries from lists the engine fills.
    /// </summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
        Menu = 319
    }
}
