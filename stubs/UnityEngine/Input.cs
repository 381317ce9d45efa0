// Stand-in for the Unity engine (Input, KeyCode, Touch): written from the calls in src/; there is no input device, so no key is down and nothing is touched.
namespace UnityEngine
{
    public enum KeyCode
    {
        None, Escape, F11, F12,
        Joystick1Button0, Joystick1Button1, Joystick1Button3,
        Joystick1Button4, Joystick1Button6, Joystick1Button7
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static string[] GetJoystickNames() { return new string[0]; }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }
}
