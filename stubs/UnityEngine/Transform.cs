// Stand-in for the Unity engine: transforms, colliders and rigidbodies. No hierarchy and no
// physics simulation: local and world position are one.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get { return position; } set { position = value; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
    }

    public enum Space
    {
        Self
    }

    public class Collider : Component
    {
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public bool isKinematic;

        // An impulse: force / mass added to the velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            AddForce(transform.rotation * force, mode);
        }
    }
}
