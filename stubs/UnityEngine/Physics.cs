// Stand-in for the Unity engine, not Unity's code: no physics solver, only axis-aligned boxes
// (centred on the transform, sized by its localScale), rays against them, bodies that move by
// their velocity, and a character controller that stands on what it lands on.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 min => transform.position - Extents;
        internal Vector3 max => transform.position + Extents;
        Vector3 Extents => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), Math.Abs(transform.localScale.z)) / 2f;

        internal bool Moving => GetComponent<Rigidbody>() is Rigidbody body && !body.isKinematic;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public class MeshCollider : Collider { }

    public enum CollisionFlags { None = 0, Below = 4 }

    public class CharacterController : Collider
    {
        const float Eps = 1e-4f;

        /// <summary>Whether the last move ended standing on a solid collider.</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Moves; sinking into a solid collider from above stands on top of it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            float oldBottom = min.y;
            transform.position += motion;
            isGrounded = false;
            foreach (Collider c in FindObjectsOfType<Collider>())
            {
                if (c == this || c.isTrigger || !c.enabled || c.transform.IsChildOf(transform)) continue;
                Vector3 a = min, b = max, cMin = c.min, cMax = c.max;
                if (a.x >= cMax.x || b.x <= cMin.x || a.z >= cMax.z || b.z <= cMin.z || a.y > cMax.y + Eps || b.y <= cMin.y) continue;
                // Only a landing from above is resolved; sideways and upward moves pass into the
                // box, while Unity's capsule-shaped controller is stopped on every side.
                if (oldBottom >= cMax.y - Eps)
                {
                    transform.position += Vector3.up * (cMax.y - a.y);
                    isGrounded = true;
                }
                Engine.Message(gameObject, "OnControllerColliderHit", new ControllerColliderHit(c));
            }
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        /// <summary>Moves at that speed per second, with gravity.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, Physics.gravity.y, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * 0.02f;
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int value) => new LayerMask { mask = value };
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        /// <summary>Where on the face the ray hit, 0..1 each way.</summary>
        public Vector2 textureCoord;

        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        /// <summary>
        /// Fixed and read-only here, while Unity's Physics.gravity can be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest box the ray enters within the distance; boxes holding the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // The default mask of -1 takes every layer, whereas Unity's default raycast mask
                // leaves out the Ignore Raycast layer.
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min = c.min, max = c.max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int face = 0;
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f)
                    {
                        if (origin[k] <= min[k] || origin[k] >= max[k]) far = -1f;
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) (near, face) = (t1, k);
                    far = Math.Min(far, t2);
                }
                if (near > far || near < 0f || near > maxDistance) continue;
                Vector3 p = origin + d * near, size = max - min;
                int u = face == 0 ? 2 : 0, v = face == 1 ? 2 : 1;
                maxDistance = near;
                // textureCoord is worked out for every box face here, while Unity fills it only
                // for a MeshCollider and gives zero otherwise.
                hitInfo = new RaycastHit
                {
                    collider = c,
                    point = p,
                    distance = near,
                    textureCoord = new Vector2((p[u] - min[u]) / size[u], (p[v] - min[v]) / size[v])
                };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public class ControllerColliderHit : Collision
    {
        internal ControllerColliderHit(Collider other) : base(other) { }
    }
}
