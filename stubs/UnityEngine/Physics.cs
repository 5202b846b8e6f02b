// Stand-in for Unity's camera and physics: a screen pixel is a world unit from the camera,
// rays hit BoxColliders, and 2D bodies move by their velocity and touch as circles (no gravity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float far = 1000;

        /// <summary>
        /// This gives the Camera on the first live tagged object, even if that Camera is disabled,
        /// unlike Unity, which picks an enabled camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return transform.position + screen;
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            return new Ray { origin = ScreenToWorldPoint(screen), direction = Vector3.forward };
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, distance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        // Hits the enabled BoxColliders of active objects whose box holds the ray's x and y.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            // The direction and distance are ignored, unlike Unity, which casts only along the
            // direction and up to the distance.
            return Engine.objects.Where(go => go.Live).SelectMany(go => go.components.OfType<BoxCollider>())
                .Where(box => box.enabled && Math.Abs(box.transform.position.x - origin.x) <= box.size.x / 2
                    && Math.Abs(box.transform.position.y - origin.y) <= box.size.y / 2)
                .Select(box => new RaycastHit { transform = box.transform }).ToArray();
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class DistanceJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            Engine.ignored.Add(Tuple.Create(a, b));
            Engine.ignored.Add(Tuple.Create(b, a));
        }

        internal static void Simulate()
        {
            List<GameObject> live = Engine.objects.Where(go => go.Live).ToList();
            foreach (Rigidbody2D body in live.Select(go => go.rigidbody2D).Where(body => body != null && !body.isKinematic))
            {
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            Engine.Contacts(live.SelectMany(go => go.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList());
        }
    }
}
