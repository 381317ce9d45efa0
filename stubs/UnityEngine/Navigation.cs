// Stand-in for the Unity engine (NavMesh, NavMeshAgent, NavMeshHit, NavMeshPath): written from the calls in src/; there is no walkable mesh and nothing moves.
namespace UnityEngine
{
    public static class NavMesh
    {
        /// <summary>
        /// Like CalculatePath and Move below, this does none of Unity's work: it always returns
        /// false with a zeroed hit, where Unity finds the nearest mesh point within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
        {
            hit = new NavMeshHit();
            return false;
        }

        public static int GetNavMeshLayerFromName(string layerName) { return 0; }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public class NavMeshPath { }

    public class NavMeshAgent : Behaviour
    {
        bool hasDestination;
        Vector3 destinationValue;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public int walkableMask { get; set; } = -1;
        public bool isStopped { get; private set; }

        public Vector3 destination
        {
            get { return hasDestination ? destinationValue : transform.position; }
            set { destinationValue = value; hasDestination = true; isStopped = false; }
        }


        // Nothing moves, so what remains is the straight distance to the destination.
        public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, destinationValue) : 0f; } }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { return false; }
        public void Move(Vector3 offset) { }
        public void Stop() { isStopped = true; }
        public void Stop(bool stopUpdates) { isStopped = true; }
        public void Resume() { isStopped = false; }
    }
}
