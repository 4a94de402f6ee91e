// Stand-in for UnityEngine's built-in components: 2D physics (colliders, bodies, joints, raycast),
// sprites, camera, audio, animator and UI image. Each keeps its values; the Engine moves and overlaps them.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public abstract Bounds bounds { get; }

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box ignores the object's rotation: Unity's bounds grow to enclose a rotated
                // collider, while here a tilted box keeps its unrotated width and height.
                return new Bounds(transform.transformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public Vector2 relativeVelocity;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    // Its motor turns the object it sits on, motorSpeed degrees a second.
    public class HingeJoint2D : Behaviour
    {
        public JointMotor2D motor;
    }

    // Sits on the sliding part; the translation is its height above its parent, the anchor. A body of another object
    // resting on the part presses it down onto the anchor.
    public class SliderJoint2D : Behaviour
    {
        public float jointTranslation => Engine.pressed(GetComponent<Collider2D>()) ? 0 : transform.localPosition.y;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored and only the origin goes to Engine.raycast; Unity casts along
        /// the direction and returns the first collider met.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Engine.raycast(origin) };
    }

    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
        public Bounds bounds => new Bounds(Vector3.zero, size);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite?.size ?? Vector2.zero;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.findObjectOfType<Camera>();
        private float unitsPerPixel => orthographicSize * 2 / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - Screen.width / 2f) * unitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * unitsPerPixel, transform.position.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) / unitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / unitsPerPixel + Screen.height / 2f, 0);
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1)
        {
            this.name = name;
            this.length = length;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Plays for its clip's length, or until stopped when it loops.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        private float startedAt = -1;
        public void Play() => startedAt = clip == null ? -1 : Engine.clock;
        public void Stop() => startedAt = -1;
        public bool isPlaying => startedAt >= 0 && (loop || Engine.clock - startedAt < clip.length);
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetTrigger does nothing here, so no animation state changes, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string trigger) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
