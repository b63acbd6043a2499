// Stands in for Unity's Collider, BoxCollider and Rigidbody: axis-aligned boxes (rotation ignored) and a body
// that Physics.Simulate moves by its velocity, gravity and forces.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // World box: position + center * lossyScale, size * |lossyScale|.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 abs = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, abs));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        Vector3 acceleration;

        // Force and Acceleration act over the next step (F*dt/mass); Impulse and VelocityChange change velocity now.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Acceleration: acceleration += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic || !gameObject.activeInHierarchy) { acceleration = Vector3.zero; return; }
            velocity += (acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            acceleration = Vector3.zero;
            transform.position += velocity * dt;
        }
    }
}
