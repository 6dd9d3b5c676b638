// Stand-in for the Unity engine, written for this project: the loaded scene, its frame loop and physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene that the game loads, run one frame at a time by its caller.
    /// </summary>
    public static class Scene
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<GameObject> _destroyed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Objects => _objects;

        /// <summary>
        /// Replaces the scene with these objects, then sends Awake to each.
        /// </summary>
        public static void Load(IEnumerable<GameObject> objects)
        {
            _objects.Clear();
            _destroyed.Clear();
            _objects.AddRange(objects);
            Physics.Touching.Clear();
            foreach (var o in _objects.ToList())
            {
                Send(o, "Awake");
            }
        }

        /// <summary>
        /// Start for behaviours that have not started, then Update, FixedUpdate, the physics step and
        /// LateUpdate for enabled behaviours. Destroyed objects leave the scene last.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            var behaviours = _objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => b.enabled && !b.Started))
            {
                behaviour.Started = true;
                Call(behaviour, "Start");
            }

            Run(behaviours, "Update");
            Run(behaviours, "FixedUpdate");
            Physics.Step(deltaTime);
            Run(behaviours, "LateUpdate");
            _objects.RemoveAll(_destroyed.Contains);
            _destroyed.Clear();
        }

        internal static bool Contains(GameObject gameObject) => _objects.Contains(gameObject);

        internal static void Add(GameObject gameObject)
        {
            _objects.Add(gameObject);
            Send(gameObject, "Awake");
        }

        internal static void Destroy(GameObject gameObject) => _destroyed.Add(gameObject);

        /// <summary>
        /// Calls the message on each MonoBehaviour of the object that declares it.
        /// </summary>
        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, args);
            }
        }

        private static void Run(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var behaviour in behaviours.Where(b => b.enabled))
            {
                Call(behaviour, message);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (!_messages.TryGetValue((behaviour.GetType(), message), out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }

                _messages[(behaviour.GetType(), message)] = method;
            }

            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    /// <summary>
    /// Colliders are spheres. There is no gravity: bodies keep their height.
    /// </summary>
    public static class Physics
    {
        private const float Drag = 2f;

        internal static HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<SphereCollider>().Where(c => Touches(c, position, radius)).ToArray<Collider>();

        /// <summary>
        /// Moves bodies by their velocity, slows them by drag, then sends OnCollisionEnter to both
        /// objects of each pair that starts to touch, when one of them has a Rigidbody.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                if ((body.constraints & RigidbodyConstraints.FreezePosition) == 0)
                {
                    body.transform.position += body.velocity * deltaTime;
                }

                body.velocity = body.velocity.sqrMagnitude < 0.01f ? Vector3.zero : body.velocity * Math.Max(0, 1 - Drag * deltaTime);
            }

            var colliders = Object.FindObjectsOfType<SphereCollider>();
            var touching = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Length; i++)
            {
                for (var k = i + 1; k < colliders.Length; k++)
                {
                    var (a, b) = (colliders[i], colliders[k]);
                    if (a.gameObject == b.gameObject || !Touches(a, b.transform.position, b.radius) ||
                        a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                    {
                        continue;
                    }

                    touching.Add((a, b));
                    if (!Touching.Contains((a, b)))
                    {
                        Scene.Send(a.gameObject, "OnCollisionEnter", new Collision { transform = b.transform });
                        Scene.Send(b.gameObject, "OnCollisionEnter", new Collision { transform = a.transform });
                    }
                }
            }

            Touching = touching;
        }

        private static bool Touches(SphereCollider collider, Vector3 position, float radius) =>
            (collider.transform.position - position).magnitude <= collider.radius + radius;
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Transform transform;
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        public void MovePosition(Vector3 position) => transform.position = position;

        /// <summary>
        /// An impulse away from the centre, weaker with distance and none beyond the radius. With no
        /// gravity here, upwardsModifier is left out.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier, ForceMode mode)
        {
            var away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
            {
                velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius));
            }
        }
    }
}
