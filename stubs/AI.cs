// Stand-in for the Unity engine (not Unity's code): a plain navmesh. The whole water is the mesh,
// flat at each agent's own height, less the flat (x, z) boxes of the enabled obstacles' colliders;
// an agent goes straight to its destination at its speed, or by the shortest way round the boxes'
// corners.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        // The point itself, or the nearest point outside the obstacle box that holds it.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = Block.Out(Block.All(0), sourcePosition) };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour { }

    // A flat box on x and z. The corners an agent goes round lie a small gap outside it.
    struct Block
    {
        const float gap = 0.01f;
        public float x0, z0, x1, z1;

        // The enabled obstacles' boxes, each grown by r, and those that touch joined into one.
        public static List<Block> All(float r)
        {
            List<Block> all = Engine.all.OfType<NavMeshObstacle>().Where(o => o.enabled && o.gameObject.activeInHierarchy)
                .SelectMany(o => o.gameObject.GetComponents<Collider>()).Where(c => c.enabled)
                .Select(c => c.bounds).Select(b => new Block { x0 = b.min.x - r, z0 = b.min.z - r, x1 = b.max.x + r, z1 = b.max.z + r }).ToList();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Block a = all[i], b = all[j];
                    if (a.x0 > b.x1 || b.x0 > a.x1 || a.z0 > b.z1 || b.z0 > a.z1) continue;
                    all[i] = new Block { x0 = Mathf.Min(a.x0, b.x0), z0 = Mathf.Min(a.z0, b.z0), x1 = Mathf.Max(a.x1, b.x1), z1 = Mathf.Max(a.z1, b.z1) };
                    all.RemoveAt(j);
                    j = i;
                }
            return all;
        }

        public bool Holds(Vector3 p) { return p.x > x0 && p.x < x1 && p.z > z0 && p.z < z1; }

        public static Vector3 Out(List<Block> blocks, Vector3 p)
        {
            foreach (Block b in blocks.Where(b => b.Holds(p)))
            {
                float[] d = { p.x - b.x0, b.x1 - p.x, p.z - b.z0, b.z1 - p.z };
                int side = System.Array.IndexOf(d, d.Min());
                if (side == 0) p.x = b.x0 - gap;
                else if (side == 1) p.x = b.x1 + gap;
                else if (side == 2) p.z = b.z0 - gap;
                else p.z = b.z1 + gap;
            }
            return p;
        }

        // Where along a to b (0 to 1) the segment enters the box, or -1 where it passes by.
        public float Enters(Vector3 a, Vector3 b)
        {
            float near = 0, far = 1;
            float[] o = { a.x, a.z }, v = { b.x - a.x, b.z - a.z }, lo = { x0, z0 }, hi = { x1, z1 };
            for (int i = 0; i < 2; i++)
            {
                if (Mathf.Abs(v[i]) < 1e-6f)
                {
                    if (o[i] <= lo[i] || o[i] >= hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near < far - 1e-6f ? near : -1;
        }

        public IEnumerable<Vector3> Corners(float y)
        {
            yield return new Vector3(x0 - gap, y, z0 - gap);
            yield return new Vector3(x0 - gap, y, z1 + gap);
            yield return new Vector3(x1 + gap, y, z0 - gap);
            yield return new Vector3(x1 + gap, y, z1 + gap);
        }
    }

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

        // The next point on the way: the first point of the shortest way to the destination through
        // the corners of the boxes, on legs that enter no box. The agent's own box grows the boxes.
        Vector3 Next(Vector3 p)
        {
            BoxCollider own = GetComponent<BoxCollider>();
            List<Block> blocks = Block.All(own == null ? 0 : Mathf.Max(own.size.x, own.size.z) / 2).Where(b => !b.Holds(p)).ToList();
            Vector3 target = Block.Out(blocks, new Vector3(destination.x, p.y, destination.z));
            System.Func<Vector3, Vector3, bool> clear = (a, c) => blocks.All(b => b.Enters(a, c) < 0);
            if (clear(p, target)) return target;
            // Each point's way to the target, shortest first (Dijkstra from the target).
            List<Vector3> points = blocks.SelectMany(b => b.Corners(p.y)).Where(c => !blocks.Any(b => b.Holds(c))).Prepend(target).ToList();
            float[] way = points.Select(c => float.MaxValue).ToArray();
            way[0] = 0;
            List<int> left = Enumerable.Range(0, points.Count).ToList();
            while (left.Count > 0)
            {
                int i = left.OrderBy(k => way[k]).First();
                left.Remove(i);
                foreach (int k in left.Where(k => clear(points[i], points[k])))
                    way[k] = Mathf.Min(way[k], way[i] + (points[k] - points[i]).magnitude);
            }
            return Enumerable.Range(0, points.Count).Where(k => way[k] < float.MaxValue && (points[k] - p).magnitude > 1e-3f && clear(p, points[k]))
                .OrderBy(k => (points[k] - p).magnitude + way[k]).Select(k => points[k]).DefaultIfEmpty(p).First();
        }

        internal static void Step(float dt)
        {
            foreach (NavMeshAgent a in Engine.all.OfType<NavMeshAgent>().ToList())
            {
                if (!a.enabled || !a.hasPath || !a.gameObject.activeInHierarchy) continue;
                Vector3 d = Flat(a.Next(a.transform.position) - a.transform.position);
                if (d.magnitude <= a.speed * dt) { a.transform.position += d; a.velocity = Vector3.zero; continue; }
                a.velocity = d.normalized * a.speed;
                a.transform.position += a.velocity * dt;
                a.transform.rotation = Quaternion.LookRotation(d);
            }
        }
    }
}
