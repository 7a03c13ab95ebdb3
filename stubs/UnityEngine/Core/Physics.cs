// Stand-in for Unity's physics types (UnityEngine): colliders, collisions, rigidbodies; contacts come from Player.Contact, raycasts hit nothing.
namespace UnityEngine
{
    public class Collider : Component
    {
        /// The object's collider; one is added when it has none (Player.Contact's objects touch as if they had one).
        internal static Collider Of(GameObject go) => go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
    }

    public class Collider2D : Behaviour
    {
        internal static Collider2D Of(GameObject go) => go.GetComponent<Collider2D>() ?? go.AddComponent<BoxCollider2D>();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public sealed class Rigidbody : Component
    {
        /// <summary>
        /// A set velocity moves nothing here, whereas Unity's physics step integrates it into the
        /// position.
        /// </summary>
        public Vector3 velocity { get; set; }
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
    }

    public static class Physics
    {
        /// There is no 3D world to hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }
}
