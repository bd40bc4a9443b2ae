// Stand-in for UnityEngine's physics, plain and without simulation: colliders that keep what is set,
// rays against enabled box colliders, and a CharacterController that stops on the box under it.
// Trigger and collision messages come only from the host.
namespace UnityEngine
{
    /// <summary>
    /// Only box colliders are tested and triggers are always skipped, where Unity also hits other
    /// collider shapes and, by default, triggers.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The distance along the ray to this box, or -1 where the ray misses it.
        internal float Intersect(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
            // Starting near at 0 makes a ray whose origin lies inside the box hit it at distance
            // 0, where Unity's Raycast does not detect a collider that contains the origin.
            float near = 0, far = maxDistance;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(ds[i]) < 1e-8f)
                {
                    if (System.Math.Abs(os[i]) > half[i]) return -1;
                    continue;
                }
                float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool isKinematic;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            Vector3 top = new Vector3(to.x, System.Math.Max(from.y, to.y) + 0.5f, to.z);
            RaycastHit hit;
            isGrounded = Physics.Raycast(top, Vector3.down, out hit, top.y - to.y) && motion.y <= 0;
            if (isGrounded) to.y = hit.point.y;
            transform.position = to;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            direction = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                float t = box.Intersect(origin, direction, maxDistance);
                if (t >= 0 && t < hitInfo.distance) hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
