// Stand-in for the Unity engine (Network): only the message queue switch that scripts set.
namespace UnityEngine
{
    public static class Network
    {
        public static bool isMessageQueueRunning { get; set; } = true;
    }
}
