// Stand-in for Unity (not Unity's code): sphere colliders, rigidbodies, the phone's camera, renderers, sound and animation flags.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A sphere of half its largest world scale.
    public class Collider : Component
    {
        internal float radius
        {
            get
            {
                var scale = transform.lossyScale;
                return System.Math.Max(scale.x, System.Math.Max(scale.y, scale.z)) / 2;
            }
        }
    }

    // Forces change its velocity and the physics step moves it, unless kinematic; no world gravity.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity += force / mass * Time.deltaTime;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest active collider that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                var to = collider.transform.position - ray.origin;
                float along = to.x * ray.direction.x + to.y * ray.direction.y + to.z * ray.direction.z;
                if (along >= 0 && along < nearest && (to - ray.direction * along).magnitude <= collider.radius)
                {
                    nearest = along;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
                body.position += body.velocity * Time.deltaTime;

            var colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Any two overlapping colliders get trigger messages here, whereas Unity sends
                    // them only when one collider is a trigger and one of the pair has a
                    // Rigidbody.
                    if ((colliders[i].transform.position - colliders[j].transform.position).magnitude < colliders[i].radius + colliders[j].radius)
                        now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Except(now).ToArray())
                Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            foreach (var script in pair.a.gameObject.GetComponents<MonoBehaviour>())
                Engine.Call(script, message, pair.b);
            foreach (var script in pair.b.gameObject.GetComponents<MonoBehaviour>())
                Engine.Call(script, message, pair.a);
        }
    }

    // The phone: it stands where it is put and looks along +z; the crosshair is the screen centre.
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>
        /// The pos argument is ignored, unlike Unity, which casts the ray through that screen point
        /// and along the camera's rotation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, new Vector3(0, 0, 1));
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// Here isPlaying stays true once set, for sound and animation alike; in Unity it turns
        /// false when playback ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Canvas : Behaviour { }
}
