// Stand-in for the Unity engine's Input: the pointer and keys as the host delivered them for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static bool hostPressed, wentDown, wentUp;
        private static Vector3 hostPosition;
        private static bool down, held, up;
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) can ever be pressed here. Unity also reports buttons 1 and
            // 2.
            return button == 0 && down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void SetMouse(bool pressed, Vector3 position)
        {
            if (pressed && !hostPressed) wentDown = true;
            if (!pressed && hostPressed) wentUp = true;
            hostPressed = pressed;
            hostPosition = position;
        }

        internal static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        // The state scripts read during this frame: edges since the last frame, keys pressed since then.
        internal static void BeginFrame()
        {
            down = wentDown;
            up = wentUp;
            held = hostPressed;
            mousePosition = hostPosition;
            wentDown = wentUp = false;
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            hostPressed = wentDown = wentUp = down = held = up = false;
            hostPosition = mousePosition = Vector3.zero;
            pendingKeys.Clear();
            keysDown.Clear();
        }
    }
}
