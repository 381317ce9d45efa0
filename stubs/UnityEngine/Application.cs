// Stand-in for the Unity engine (Application): a desktop player whose level loads are the host's scene changes.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }

        // The level is changed by the host at the end of the frame.
        public static void LoadLevel(string name) { Host.RequestLevel(name, false); }
        public static void LoadLevel(int index) { Host.RequestLevel(Host.SceneName(index), false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLevel(name, false); }
        public static void LoadLevelAdditive(string name) { Host.RequestLevel(name, true); }
        public static float GetStreamProgressForLevel(string name) { return 1f; }

        public static void Quit() { Host.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}
