// Plain stand-in for the Unity engine: plain 2D physics, the animator and components that only hold values.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;

        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
        }

        /// <summary>
        /// The position is ignored in this stub, so no torque is added, whereas in Unity a force
        /// off the centre of mass also spins the body.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) => AddForce(force, mode);

        /// <summary>One fixed step: falls under gravity and moves, unless a joint holds it.</summary>
        internal void Step()
        {
            var joint = GetComponent<HingeJoint2D>();
            // An enabled hinge joint freezes the body entirely in this stub, while Unity lets a
            // hinged body swing about its anchor; there is also no gravity scale, drag or
            // collision here, unlike Unity.
            if (bodyType != RigidbodyType2D.Dynamic || (joint && joint.enabled)) return;
            velocity += Physics2D.gravity * Time.fixedDeltaTime;
            transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
            if (angularVelocity != 0) rotation += angularVelocity * Time.fixedDeltaTime;
        }
    }

    /// <summary>A box collider centred on its object.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                float rad = transform.eulerAngles.z * Mathf.Deg2Rad, c = Mathf.Abs(Mathf.Cos(rad)), s = Mathf.Abs(Mathf.Sin(rad));
                Vector3 scale = transform.lossyScale;
                float w = size.x * Mathf.Abs(scale.x), h = size.y * Mathf.Abs(scale.y);
                return new Bounds { center = transform.position, size = new Vector3(c * w + s * h, s * w + c * h) };
            }
        }
    }

    public struct JointAngleLimits2D { public float min, max; }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool useLimits, autoConfigureConnectedAnchor = true;
        public Vector2 anchor;
        public JointAngleLimits2D limits;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>
        /// This stub has no third argument, so a pair can't be made to collide again; Unity's
        /// overload takes an ignore flag that defaults to true.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Each new name gets the next layer, as if the project's settings listed it.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unlike Unity, which returns -1 for a name that isn't defined, this stub never fails.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    /// <summary>SetTrigger calls the method the host tied to the trigger as the clip's event.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (enabled && events.TryGetValue(name, out string method))
                Host.Send(gameObject, method);
        }
    }

    public class Camera : Behaviour { public float orthographicSize = 5; }
    public class Sprite : Object { }
    public class Renderer : Behaviour { public string sortingLayerName = "Default"; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class TrailRenderer : Renderer { public void Clear() { } }
    public class ParticleSystem : Component { }
    public class AudioClip : Object { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public int numPositions { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool playOnAwake = true, isPlaying;
        /// <summary>
        /// Play only sets a flag here and no sound runs, so isPlaying stays true until Stop,
        /// whereas Unity clears it when a clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
