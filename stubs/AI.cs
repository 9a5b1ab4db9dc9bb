// Stand-in for the Unity engine (not Unity's code): a plain navmesh. The whole water is the mesh,
// flat at each agent's own height; an agent goes straight to its destination at its speed.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour { }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity;
        bool hasPath;
        Vector3 destination;

        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return hasPath ? Flat(destination - transform.position).magnitude : 0; } }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal static void Step(float dt)
        {
            foreach (NavMeshAgent a in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<NavMeshAgent>(Engine.all)))
            {
                if (!a.enabled || !a.hasPath || !a.gameObject.activeInHierarchy) continue;
                Vector3 d = Flat(a.destination - a.transform.position);
                if (d.magnitude <= a.speed * dt) { a.transform.position += d; a.velocity = Vector3.zero; continue; }
                a.velocity = d.normalized * a.speed;
                a.transform.position += a.velocity * dt;
                a.transform.rotation = Quaternion.LookRotation(d);
            }
        }
    }
}
