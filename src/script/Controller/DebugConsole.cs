using UnityEngine;

// The in-game message console: whether it is shown, and the messages written to it.
public static class DebugConsole
{
    public static bool IsOpen = false;

    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
